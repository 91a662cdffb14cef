// Replacement for Plugin.CurrentActivity (not served here): the activity that is up, as the app
// hands it over.
using Android.App;
using Android.OS;

namespace Plugin.CurrentActivity {
    public class CrossCurrentActivity {
        public static CrossCurrentActivity Current { get; } = new CrossCurrentActivity();

        public Activity Activity { get; set; }

        public void Init(Activity activity, Bundle bundle) {
            Activity = activity;
        }
    }
}
