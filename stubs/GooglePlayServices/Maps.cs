// Stand-in for Google Play services' maps binding (Android.Gms.Maps): the map view and the
// markers put on it, with no map drawn.
using System.Collections.Generic;
using Android.Content;
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps {
    public class MapView : Android.Views.View {
        public MapView(Context context) : base(context) {
        }

        /// <summary>
        /// The real MapView keeps no list of markers; they are added to the GoogleMap obtained
        /// through GetMapAsync.
        /// </summary>
        public List<MarkerOptions> Markers { get; } = new List<MarkerOptions>();
    }
}

namespace Android.Gms.Maps.Model {
    public class LatLng : Java.Lang.Object {
        public LatLng(double latitude, double longitude) {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    public class BitmapDescriptor : Java.Lang.Object {
        public int ResourceId { get; internal set; }
    }

    public static class BitmapDescriptorFactory {
        public static BitmapDescriptor FromResource(int resourceId) => new BitmapDescriptor { ResourceId = resourceId };
    }

    public class MarkerOptions : Java.Lang.Object {
        public LatLng Position { get; private set; }

        public string Title { get; private set; }

        public string Snippet { get; private set; }

        public BitmapDescriptor Icon { get; private set; }

        public MarkerOptions SetPosition(LatLng position) {
            Position = position;
            return this;
        }

        public MarkerOptions SetTitle(string title) {
            Title = title;
            return this;
        }

        public MarkerOptions SetSnippet(string snippet) {
            Snippet = snippet;
            return this;
        }

        public MarkerOptions SetIcon(BitmapDescriptor icon) {
            Icon = icon;
            return this;
        }
    }
}
