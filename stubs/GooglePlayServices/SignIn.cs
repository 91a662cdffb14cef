// Stand-in for Google Play services' sign-in binding (Android.Gms.Auth, Android.Gms.Common): no
// network. The sign-in screen answers with the account that its caller handed it, or as cancelled
// when none was.
using Android.App;
using Android.Content;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common;
using Android.OS;

namespace Android.Gms.Common {
    public class ConnectionResult : Java.Lang.Object {
    }
}

namespace Android.Gms.Common.Apis {
    public class Api : Java.Lang.Object {
    }

    public class GoogleApiClient : Java.Lang.Object {
        private IConnectionCallbacks _connectionCallbacks;
        private IOnConnectionFailedListener _connectionFailedListener;

        /// <summary>
        /// When set, the next Connect fails with it, as on a device whose Play services can't be
        /// reached.
        /// </summary>
        public static ConnectionResult NextConnectionFailure { get; set; }

        public Context Context { get; private set; }

        public bool IsConnected { get; private set; }

        public void Connect() {
            var failure = NextConnectionFailure;
            NextConnectionFailure = null;
            if (failure != null) {
                _connectionFailedListener?.OnConnectionFailed(failure);
                return;
            }
            IsConnected = true;
            // Connects at once and calls OnConnected with a null hint before Connect returns; the
            // real client connects asynchronously and reports later.
            _connectionCallbacks?.OnConnected(null);
        }

        public void Disconnect() {
            IsConnected = false;
        }

        public interface IConnectionCallbacks {
            void OnConnected(Bundle connectionHint);

            void OnConnectionSuspended(int cause);
        }

        public interface IOnConnectionFailedListener {
            void OnConnectionFailed(ConnectionResult result);
        }

        public class Builder {
            private readonly GoogleApiClient _client = new GoogleApiClient();

            public Builder(Context context) {
                _client.Context = context;
            }

            public Builder AddConnectionCallbacks(IConnectionCallbacks listener) {
                _client._connectionCallbacks = listener;
                return this;
            }

            public Builder AddOnConnectionFailedListener(IOnConnectionFailedListener listener) {
                _client._connectionFailedListener = listener;
                return this;
            }

            /// <summary>
            /// Ignores the API and the options, which the real builder adds to the client.
            /// </summary>
            public Builder AddApi(Api api, GoogleSignInOptions options) => this;

            public GoogleApiClient Build() => _client;
        }
    }
}

namespace Android.Gms.Auth.Api {
    public static class Auth {
        public static Common.Apis.Api GOOGLE_SIGN_IN_API { get; } = new Common.Apis.Api();

        public static GoogleSignInApi GoogleSignInApi { get; } = new GoogleSignInApi();
    }
}

namespace Android.Gms.Auth.Api.SignIn {
    public class GoogleSignInOptions : Java.Lang.Object {
        public static GoogleSignInOptions DefaultSignIn { get; } = new GoogleSignInOptions();

        public class Builder {
            public Builder(GoogleSignInOptions options) {
            }

            public Builder RequestEmail() => this;

            public Builder RequestServerAuthCode(string serverClientId) => this;

            /// <summary>
            /// RequestEmail and RequestServerAuthCode are ignored, and Build gives blank options,
            /// unlike the real builder.
            /// </summary>
            public GoogleSignInOptions Build() => new GoogleSignInOptions();
        }
    }

    public class GoogleSignInAccount : Java.Lang.Object {
        public GoogleSignInAccount(string email, string serverAuthCode) {
            Email = email;
            ServerAuthCode = serverAuthCode;
        }

        public string Email { get; }

        public string ServerAuthCode { get; }
    }

    public class GoogleSignInResult : Java.Lang.Object {
        /// <summary>
        /// Success here rests only on an account being present; the real result reads its status.
        /// </summary>
        public bool IsSuccess => SignInAccount != null;

        public GoogleSignInAccount SignInAccount { get; internal set; }
    }

    public class GoogleSignInApi {
        public Intent GetSignInIntent(Common.Apis.GoogleApiClient client) => new Intent(client.Context, typeof(SignInHubActivity));

        public GoogleSignInResult GetSignInResultFromIntent(Intent data) {
            var email = data?.GetStringExtra("email");
            return new GoogleSignInResult { SignInAccount = email == null ? null : new GoogleSignInAccount(email, data.GetStringExtra("serverAuthCode")) };
        }
    }

    /// <summary>
    /// The account picker: answers with Account, the one that a person would pick, or as
    /// cancelled when it is null.
    /// </summary>
    public class SignInHubActivity : Activity {
        public static GoogleSignInAccount Account { get; set; }

        protected internal override void OnCreate(Bundle savedInstanceState) {
            if (Account != null)
                SetResult(Result.Ok, new Intent().PutExtra("email", Account.Email).PutExtra("serverAuthCode", Account.ServerAuthCode));
            Finish();
        }
    }
}
