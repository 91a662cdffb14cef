// Resource ids as Debian's aapt assigned them from Resources/ (R.java), with the file names'
// case kept as Xamarin.Android keeps it.
[assembly: Android.Runtime.ResourceDesigner("Mobile.Droid.Resource", IsApplication = true)]

namespace Mobile.Droid
{
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int Demo_Day = 2130837504; // 0x7f020000
            public const int ic_map_black = 2130837505; // 0x7f020001
            public const int icon_launch = 2130837506; // 0x7f020002
        }

        public partial class Raw
        {
            public const int messaging_smsreceived_tone = 2130903040; // 0x7f030000
        }

        public partial class String
        {
            public const int app_name = 2130968576; // 0x7f040000
            public const int server_client_id = 2130968577; // 0x7f040001
        }

        public partial class Style
        {
            public const int SplashTheme = 2131034112; // 0x7f050000
        }
    }
}
