namespace Mobile
{
    public static class Const
    {
        /// <summary>
        /// The default frames bundled with the app, by resource name.
        /// </summary>
        public static readonly string[] Frames = { "Demo_Day" };
    }
}
