/*
 * Renders a HorizontalImageSelect as an Android scroll view with its scroll bars hidden. The
 * renderer subscribes to the element's PropertyChanged events. After each change it turns off both
 * scroll bars on the native view's first child, so the bars stay hidden after the content is
 * rebuilt.
 */
using Android.App;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Mobile.Controls;
using Mobile.Droid.Renderers;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ScrollView = Xamarin.Forms.ScrollView;
using ScrollViewRenderer = Xamarin.Forms.Platform.Android.ScrollViewRenderer;

[assembly: ExportRenderer(typeof(HorizontalImageSelect), typeof(HorizontalImageSelectRenderer))]
namespace Mobile.Droid.Renderers
{
    public class HorizontalImageSelectRenderer : ScrollViewRenderer
    {
        /// <summary>
        /// Built with the application context rather than an activity context.
        /// </summary>
        public HorizontalImageSelectRenderer() : base(Android.App.Application.Context)
        {
        }
        /// <summary>
        /// Moves the subscription from the old element to the new one.
        /// </summary>
        protected override void OnElementChanged(VisualElementChangedEventArgs e)
        {
            base.OnElementChanged(e);
            // Unsubscribing from the old element stops a replaced element from reaching this
            // renderer.
            if (e.OldElement != null)
            {
                e.OldElement.PropertyChanged -= OnElementPropertyChanged;
            }
            if (e.NewElement != null)
            {
                e.NewElement.PropertyChanged += OnElementPropertyChanged;
            }
        }

        protected void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // The first child may not exist yet, so the bars are only turned off once there is
                // at least one child.
                if (ChildCount > 0)
                {
                    GetChildAt(0).HorizontalScrollBarEnabled = false;
                    GetChildAt(0).VerticalScrollBarEnabled = false;
                }
            }
            catch { }
        }
    }
}
