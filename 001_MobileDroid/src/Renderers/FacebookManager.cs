/*
 * Logs the user out of Facebook through the SDK's shared LoginManager.
 */
using Mobile.Interfaces;
using Xamarin.Facebook.Login;

[assembly: Xamarin.Forms.Dependency(typeof(Mobile.Droid.Renderers.FacebookManager))]

namespace Mobile.Droid.Renderers
{
    public class FacebookManager: IFacebookManager
    {
        public void Logout()
        {
            LoginManager.Instance.LogOut();
        }
    }
}
