/*
 * Registered as the Android renderer for every Xamarin.Forms Map, so each pin on any map is drawn
 * through CreateMarker below rather than with the default marker.
 */
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Xamarin.Forms.Maps;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Map), typeof(Mobile.Droid.Renderers.CustomMapRenderer))]

namespace Mobile.Droid.Renderers
{
    public class CustomMapRenderer : Xamarin.Forms.Maps.Android.MapRenderer
    {
        public CustomMapRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Copies the pin's position, Label and Address into the marker's position, title and
        /// snippet, and gives every pin the same ic_map_black drawable as its icon.
        /// </summary>
        protected override MarkerOptions CreateMarker(Pin pin)
        {
            var marker = new MarkerOptions();
            marker.SetPosition(new LatLng(pin.Position.Latitude, pin.Position.Longitude));
            marker.SetTitle(pin.Label);
            marker.SetSnippet(pin.Address);
            marker.SetIcon(BitmapDescriptorFactory.FromResource(Resource.Drawable.ic_map_black));
            return marker;
        }
    }
}
