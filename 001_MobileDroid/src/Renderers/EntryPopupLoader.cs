/*
 * Shows an EntryPopup as a native Android alert dialog with one text field. Each of the two
 * buttons passes its own label and the field's current text back through popup.OnPopupClosed.
 * DpToPx converts the layout padding from density-independent units to pixels.
 */
using Mobile.Controls;
using Mobile.Interfaces;
using Plugin.CurrentActivity;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Content.Res;

[assembly: Xamarin.Forms.Dependency(typeof(Mobile.Droid.Renderers.EntryPopupLoader))]

namespace Mobile.Droid.Renderers
{
    public class EntryPopupLoader : IEntryPopupLoader
    {
        public void ShowPopup(EntryPopup popup)
        {
            var context = CrossCurrentActivity.Current.Activity ?? Application.Context;

            // Uses the current activity when there is one and falls back to the application
            // context otherwise. DpToPx makes the same choice.
            var builder = new AlertDialog.Builder(context);

            var edit = new EditText(context) { Text = popup.Text, Gravity = GravityFlags.CenterHorizontal };
            edit.SetSingleLine();

            var dialogLayout = new LinearLayout(context) { Orientation = Android.Widget.Orientation.Vertical };
            dialogLayout.AddView(edit);
            // Adds 20 dp of horizontal padding around the text field.
            dialogLayout.SetPadding(DpToPx(20), 0, DpToPx(20), 0);

            builder.SetView(dialogLayout);
            builder.SetTitle(popup.Title);
            // Buttons must have at least two entries. Index 0 becomes the positive button and
            // index 1 the negative button.
            builder.SetPositiveButton(popup.Buttons[0], (senderAlert, args) => {
               popup.OnPopupClosed(new EntryPopupClosedEventArgs{ Button = popup.Buttons[0], Text = edit.Text});
            });
            builder.SetNegativeButton(popup.Buttons[1], (senderAlert, args) => {
                popup.OnPopupClosed(new EntryPopupClosedEventArgs { Button = popup.Buttons[1], Text = edit.Text });
            });
            builder.Show();
        }

        /// <summary>
        /// Scales by screen density and truncates the result. For example, 20 dp at density 2.625
        /// gives 52.5, which becomes 52 px.
        /// </summary>
        public int DpToPx(int dp)
        {
            var context = CrossCurrentActivity.Current.Activity ?? Application.Context;
            DisplayMetrics displayMetrics = context.Resources.DisplayMetrics;
            return (int)(dp * displayMetrics.Density);
        }
    }
}
