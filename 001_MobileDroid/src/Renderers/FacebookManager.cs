using Mobile.Interfaces;
using Xamarin.Facebook.Login;

namespace Mobile.Droid.Renderers
{
    public class FacebookManager: IFacebookManager
    {
        /// <summary>
        /// Ends the Facebook session held by the SDK's LoginManager.
        /// </summary>
        public void Logout()
        {
            LoginManager.Instance.LogOut();
        }
    }
}
