namespace Mobile.Models
{
    public class FacebookLoginModel
    {
        public string Token { get; set; }

        public bool IsSuccess { get; set; }
    }

    public class GoogleLoginModel
    {
        /// <summary>
        /// The server auth code, for the app's server to redeem.
        /// </summary>
        public string Token { get; set; }

        public string Email { get; set; }

        public bool IsSuccess { get; set; }
    }
}
