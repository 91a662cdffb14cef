// Stand-in for the HockeyApp SDK binding (HockeyApp.Android): no network; showing the feedback
// screen starts its activity.
using Android.Content;

namespace HockeyApp.Android {
    public static class FeedbackManager {
        public static void ShowFeedbackActivity(Context context, params global::Android.Net.Uri[] attachments) {
            context.StartActivity(new Intent(context, typeof(FeedbackActivity)));
        }
    }

    public class FeedbackActivity : global::Android.App.Activity {
    }
}
