/*
 * Replaces the platform button behind a FacebookButton with the Facebook SDK's native LoginButton.
 * The login button gets the element's read permissions and reports results through a
 * FacebookLoginCallback that is registered on MainActivity's callback manager.
 */
using Android.Content;
using Android.Widget;
using Mobile.Controls;
using Mobile.Droid;
using Mobile.Droid.Renderers;
using Xamarin.Facebook.Login.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Button = Xamarin.Forms.Button;

[assembly: ExportRenderer(typeof(FacebookButton), typeof(FacebookButtonRenderer))]

namespace Mobile.Droid.Renderers
{
    public class FacebookButtonRenderer : ButtonRenderer
    {
        private LoginButton _facebookLoginButton;

        public FacebookButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);

            // The native button is only built when no control or login button exists yet, so a
            // later element change reuses the existing one.
            if (Control == null || _facebookLoginButton == null)
            {
                var button = e.NewElement as FacebookButton;

                _facebookLoginButton = new LoginButton(Context);
                // Sets padding of 5 horizontally and 15 vertically on the Forms element.
                button.Padding = new Thickness(5,15,5,15);

                _facebookLoginButton.SetReadPermissions(button.Permissions);
                // Registering on MainActivity.callbackManager ties the login result to that shared
                // manager.
                _facebookLoginButton.RegisterCallback(MainActivity.callbackManager, new FacebookLoginCallback(Element as FacebookButton));

                SetNativeControl(_facebookLoginButton);
            }
        }
    }
}
