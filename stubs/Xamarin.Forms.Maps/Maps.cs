// Replacement for Xamarin.Forms.Maps and its Android renderer (not served here): a map with pins,
// and a renderer that puts a marker on its map for each pin.
using System.Collections.Generic;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms.Maps {
    public class Map : View {
        public IList<Pin> Pins { get; } = new List<Pin>();
    }

    public class Pin {
        public Position Position { get; set; }

        public string Label { get; set; }

        public string Address { get; set; }
    }

    public struct Position {
        /// <summary>
        /// Values are kept as given in this stub, unlike Xamarin.Forms.Maps, which clamps latitude
        /// to -90..90 and longitude to -180..180.
        /// </summary>
        public Position(double latitude, double longitude) {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }
}

namespace Xamarin.Forms.Maps.Android {
    public class MapRenderer : ViewRenderer<Map, MapView> {
        public MapRenderer(Context context) : base(context) {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Map> e) {
            SetNativeControl(new MapView(Context));
            foreach (var pin in e.NewElement.Pins)
                Control.Markers.Add(CreateMarker(pin));
        }

        protected virtual MarkerOptions CreateMarker(Pin pin) =>
            new MarkerOptions().SetPosition(new LatLng(pin.Position.Latitude, pin.Position.Longitude)).SetTitle(pin.Label).SetSnippet(pin.Address);
    }
}
