// Stand-in for the Facebook SDK binding (Xamarin.Facebook): no network. The login button starts the
// login screen for a result; that screen answers with the token of the account that its caller
// handed it, or as cancelled when none was, and the answer reaches the registered callback through
// the callback manager.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Facebook.Login;

namespace Xamarin.Facebook {
    public class FacebookException : System.Exception {
    }

    public class AccessToken : Java.Lang.Object {
        public AccessToken(string token) {
            Token = token;
        }

        /// <summary>
        /// The token of the session that is logged in; null when none is.
        /// </summary>
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string Token { get; }
    }

    public interface IFacebookCallback {
        void OnSuccess(Java.Lang.Object result);

        void OnCancel();

        void OnError(FacebookException error);
    }

    public interface ICallbackManager {
        bool OnActivityResult(int requestCode, int resultCode, Intent data);
    }

    public static class CallbackManagerFactory {
        public static ICallbackManager Create() => new CallbackManager();
    }

    class CallbackManager : Java.Lang.Object, ICallbackManager {
        internal Dictionary<int, IFacebookCallback> Callbacks { get; } = new Dictionary<int, IFacebookCallback>();

        public bool OnActivityResult(int requestCode, int resultCode, Intent data) {
            if (!Callbacks.TryGetValue(requestCode, out var callback))
                return false;
            LoginManager.Instance.OnActivityResult((Result)resultCode, data, callback);
            return true;
        }
    }

    /// <summary>
    /// The login screen. Token is the token of the account that a person would log in with.
    /// </summary>
    public class FacebookActivity : Activity {
        public static string Token { get; set; }

        protected internal override void OnCreate(Bundle savedInstanceState) {
            if (Token != null)
                SetResult(Result.Ok, new Intent().PutExtra("access_token", Token));
            Finish();
        }
    }
}

namespace Xamarin.Facebook.Login {
    public class LoginResult : Java.Lang.Object {
        public LoginResult(AccessToken accessToken) {
            AccessToken = accessToken;
        }

        public AccessToken AccessToken { get; }
    }

    public class LoginManager {
        internal const int RequestCode = 0xface;

        public static LoginManager Instance { get; } = new LoginManager();

        public void LogOut() {
            AccessToken.CurrentAccessToken = null;
        }

        internal void OnActivityResult(Result resultCode, Intent data, IFacebookCallback callback) {
            if (resultCode != Result.Ok) {
                callback.OnCancel();
                return;
            }
            AccessToken.CurrentAccessToken = new AccessToken(data.GetStringExtra("access_token"));
            callback.OnSuccess(new LoginResult(AccessToken.CurrentAccessToken));
        }
    }
}

namespace Xamarin.Facebook.Login.Widget {
    public class LoginButton : Android.Widget.Button {
        public LoginButton(Context context) : base(context) {
            Click += (sender, e) => ((Activity)Context).StartActivityForResult(new Intent(Context, typeof(FacebookActivity)), LoginManager.RequestCode);
        }

        public IList<string> ReadPermissions { get; private set; }

        public void SetReadPermissions(params string[] permissions) {
            ReadPermissions = permissions;
        }

        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback) {
            ((CallbackManager)callbackManager).Callbacks[LoginManager.RequestCode] = callback;
        }
    }
}
