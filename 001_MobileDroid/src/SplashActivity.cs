/*
 * Launcher activity that shows the splash theme, starts MainActivity and finishes at once.
 * NoHistory also keeps it out of the back stack.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;

namespace Mobile.Droid
{
    [Activity(Label = "@string/app_name", Icon = "@drawable/icon_launch", Theme = "@style/SplashTheme", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            StartActivity(new Intent(this, typeof(MainActivity)));
            Finish();
        }
    }
}
