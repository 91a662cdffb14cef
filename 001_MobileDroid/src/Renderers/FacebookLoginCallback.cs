/*
 * Turns Facebook SDK login outcomes into FacebookLoginModel values and runs the button's
 * LoginCommand with them. Only success carries a token. Cancel and error both report failure with
 * a null token, and nothing runs if LoginCommand is null.
 */
using System;
using Mobile.Controls;
using Mobile.Models;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;

namespace Mobile.Droid.Renderers
{
    public class FacebookLoginCallback : Java.Lang.Object, IFacebookCallback
    {
        private FacebookButton _view;
        public FacebookLoginCallback(FacebookButton view)
        {
            _view = view;
        }

        public void OnSuccess(Java.Lang.Object result)
        {
            // Reads the access token from the result after casting it to LoginResult.
            _view.LoginCommand?.Execute(new FacebookLoginModel { Token = (result as LoginResult).AccessToken.Token, IsSuccess = true });
        }

        public void OnCancel()
        {
            _view.LoginCommand?.Execute(new FacebookLoginModel { Token = null, IsSuccess = false });
        }

        public void OnError(FacebookException ex)
        {
            _view.LoginCommand?.Execute(new FacebookLoginModel { Token = null, IsSuccess = false });
        }
    }
}
