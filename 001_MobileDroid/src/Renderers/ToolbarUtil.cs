/*
 * Sets the toolbar title when the current activity is a MainActivity; any failure, including a
 * null or different activity, is swallowed and the title stays unchanged.
 */
using Mobile.Interfaces;

using Plugin.CurrentActivity;

[assembly: Xamarin.Forms.Dependency(typeof(Mobile.Droid.Renderers.ToolbarUtil))]

namespace Mobile.Droid.Renderers {
    public class ToolbarUtil : IToolbarUtil {
        public void SetToolbarTitle(string title) {
            try {
                var main = (MainActivity)CrossCurrentActivity.Current.Activity;
                main.SetToolbarTitle(title);
            } catch { }
        }
    }
}
