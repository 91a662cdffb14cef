/*
 * Google sign-in for Android, exposed through the Dependency attribute and also through a lazily
 * created Instance. Login stores the caller's callback in a static field and starts the sign-in
 * activity on MainActivity's shared client. OnAuthCompleted and OnConnectionFailed later report
 * through that same callback. Because the field is static, any GoogleManager object can deliver
 * the result of a Login started by another.
 */
using System;
using Android.Content;
using Android.Gms.Auth.Api;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.OS;
using Android.Runtime;
using Mobile.Droid;
using Mobile.Interfaces;
using Mobile.Models;
using Plugin.CurrentActivity;

[assembly: Xamarin.Forms.Dependency(typeof(Mobile.Droid.Renderers.GoogleManager))]

namespace Mobile.Droid.Renderers
{
    public class GoogleManager : Java.Lang.Object, IGoogleManager, GoogleApiClient.IConnectionCallbacks, GoogleApiClient.IOnConnectionFailedListener
    {
        /// <summary>
        /// Static so the callback is shared by every instance. Each Login call overwrites the
        /// previous callback.
        /// </summary>
        static Action<GoogleLoginModel> _loginCompleted;

        private static GoogleManager _instance;
        public static GoogleManager Instance
        {
            get
            {
                // Created on first access and then reused for all later reads.
                if (_instance == null)
                {
                    _instance = new GoogleManager();
                }
                return _instance;
            }
        }

        public GoogleManager()
        {
        }

        public void Login(Action<GoogleLoginModel> loginCompleted)
        {
            _loginCompleted = loginCompleted;
            // Builds the intent from MainActivity._googleClient and starts it for a result with
            // request code 9001 on the current activity.
            Intent signInIntent = Auth.GoogleSignInApi.GetSignInIntent(MainActivity._googleClient);
            CrossCurrentActivity.Current.Activity.StartActivityForResult(signInIntent, 9001);
        }

        public void Logout()
        {
            // Logout only disconnects the shared client.
            MainActivity._googleClient.Disconnect();
        }

        /// <summary>
        /// Invokes the stored callback with the account on success; a cancelled or failed sign-in
        /// is reported with no token or email.
        /// </summary>
        public void OnAuthCompleted(GoogleSignInResult result)
        {
            if (result.IsSuccess)
            {
                var account = result.SignInAccount;
                // On success the account's ServerAuthCode is passed on as the token.
                _loginCompleted?.Invoke(new GoogleLoginModel()
                {
                    Token = account.ServerAuthCode,
                    Email = account.Email,
                    IsSuccess = true
                });
            }
            else
            {
                ReportLoginFailed();
            }
        }

        public void OnConnected(Bundle connectionHint)
        {
        }

        public void OnConnectionSuspended(int cause)
        {
        }

        /// <summary>
        /// A connection failure is reported to the caller the same way as a failed sign-in.
        /// </summary>
        public void OnConnectionFailed(ConnectionResult result)
        {
            ReportLoginFailed();
        }

        /// <summary>
        /// Invokes the stored callback with a null token, a null email and IsSuccess set to false.
        /// Nothing runs if Login was never called.
        /// </summary>
        private static void ReportLoginFailed()
        {
            _loginCompleted?.Invoke(new GoogleLoginModel()
            {
                Token = null,
                Email = null,
                IsSuccess = false
            });
        }
    }
}
