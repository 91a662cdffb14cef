/*
 * Shows a long toast with the given message, using the current activity or else the application
 * context, and posts it to the UI thread so callers on any thread can use it.
 */
using Mobile.Interfaces;
using Android.App;
using Android.Content;
using Android.Widget;
using Plugin.CurrentActivity;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(Mobile.Droid.Renderers.Toaster))]

namespace Mobile.Droid.Renderers {
    public class Toaster : IToast {

        public void SendToast(string message) {
            var activity = CrossCurrentActivity.Current.Activity ?? Android.App.Application.Context;
            Device.BeginInvokeOnMainThread(() => {
                Toast.MakeText(activity, message, ToastLength.Long).Show();
            });
        }
    }
}
