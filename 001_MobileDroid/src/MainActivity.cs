/*
 * Hosts the Xamarin.Forms app on Android and wires up sign-in. OnCreate sets up Forms and the
 * current-activity plugin and creates the Facebook callback manager. It then builds and connects a
 * Google API client whose sign-in asks for the email and a server auth code. Both clients sit in
 * static fields, so other classes reach them without this instance. OnActivityResult passes every
 * result to the Facebook manager, and for request code 9001 to GoogleManager as well. OnCreate
 * must have run before any result arrives, since callbackManager is set there.
 */
using Android.App;
using Android.Content;
using Android.Gms.Auth.Api;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common.Apis;
using Android.OS;
using Mobile.Droid.Renderers;
using Plugin.CurrentActivity;
using Xamarin.Facebook;
using Xamarin.Forms.Platform.Android;

namespace Mobile.Droid
{
    [Activity(Label = "@string/app_name", Icon = "@drawable/icon_launch")]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Hands the Facebook login results on to the callbacks that the login buttons register.
        /// </summary>
        public static ICallbackManager callbackManager;

        public static GoogleApiClient _googleClient;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            CrossCurrentActivity.Current.Init(this, savedInstanceState);

            callbackManager = CallbackManagerFactory.Create();

            // The server client id read from the string resources makes Google issue an auth code
            // meant for that server.
            var signInOptions = new GoogleSignInOptions.Builder(GoogleSignInOptions.DefaultSignIn)
                .RequestEmail()
                .RequestServerAuthCode(GetString(Resource.String.server_client_id))
                .Build();
            _googleClient = new GoogleApiClient.Builder(this)
                .AddConnectionCallbacks(GoogleManager.Instance)
                .AddOnConnectionFailedListener(GoogleManager.Instance)
                .AddApi(Auth.GOOGLE_SIGN_IN_API, signInOptions)
                .Build();
            _googleClient.Connect();
        }

        public void SetToolbarTitle(string title)
        {
            // Setting the activity's Title changes the text that the action bar shows.
            Title = title;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            callbackManager.OnActivityResult(requestCode, (int)resultCode, data);

            // 9001 is the request code that GoogleManager.Login starts the sign-in with.
            if (requestCode == 9001)
                GoogleManager.Instance.OnAuthCompleted(Auth.GoogleSignInApi.GetSignInResultFromIntent(data));
        }
    }
}
