// Stand-in for Xamarin.Android's Android.App and the AppCompat activity: the application context,
// activities started by their intents, and the dialogs that they show.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.App {
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute {
        public string Label { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public bool MainLauncher { get; set; }

        public bool NoHistory { get; set; }
    }

    public class Application : Context {
        public static Context Context { get; } = new Application();
    }

    public enum Result {
        Canceled = 0,
        Ok = -1
    }

    public class Activity : Context {
        private Result _resultCode = Result.Canceled;
        private Intent _resultData;

        public Intent Intent { get; private set; }

        public string Title { get; set; }

        public bool IsFinishing { get; private set; }

        protected internal virtual void OnCreate(Bundle savedInstanceState) {
        }

        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) {
        }

        public void SetResult(Result resultCode, Intent data) {
            _resultCode = resultCode;
            _resultData = data;
        }

        public void Finish() {
            IsFinishing = true;
        }

        /// <summary>
        /// Runs the intent's activity and hands the answer that it set back to OnActivityResult.
        /// </summary>
        public void StartActivityForResult(Intent intent, int requestCode) {
            StartedIntents.Add(intent);
            var activity = Launch(intent);
            OnActivityResult(requestCode, activity._resultCode, activity._resultData);
        }

        /// <summary>
        /// Creates the activity that the intent names, titled by its Label, and runs its OnCreate.
        /// </summary>
        internal static Activity Launch(Intent intent) {
            if (intent.Component == null)
                return null;
            var activity = (Activity)System.Activator.CreateInstance(intent.Component);
            var label = intent.Component.GetCustomAttribute<ActivityAttribute>()?.Label;
            activity.Title = label != null && label.StartsWith("@string/") ? Resources.GetString(label.Substring(8)) : label;
            activity.Intent = intent;
            activity.OnCreate(null);
            return activity;
        }
    }

    public class AlertDialog : Java.Lang.Object {
        private readonly List<(string Text, DialogButtonType Which, EventHandler<DialogClickEventArgs> Handler)> _buttons =
            new List<(string, DialogButtonType, EventHandler<DialogClickEventArgs>)>();

        /// <summary>
        /// The dialog on the screen, until one of its buttons is clicked.
        /// </summary>
        public static AlertDialog Showing { get; private set; }

        public string Title { get; private set; }

        public View View { get; private set; }

        public IEnumerable<string> Buttons => _buttons.Select(x => x.Text);

        /// <summary>
        /// Clicks the button with this text, as a person would: the dialog closes and the button's
        /// handler runs.
        /// </summary>
        public void Click(string text) {
            var button = _buttons.First(x => x.Text == text);
            Showing = null;
            button.Handler?.Invoke(this, new DialogClickEventArgs((int)button.Which));
        }

        public class Builder {
            private readonly AlertDialog _dialog = new AlertDialog();

            public Builder(Context context) {
            }

            public Builder SetView(View view) {
                _dialog.View = view;
                return this;
            }

            public Builder SetTitle(string title) {
                _dialog.Title = title;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) {
                _dialog._buttons.Add((text, DialogButtonType.Positive, handler));
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) {
                _dialog._buttons.Add((text, DialogButtonType.Negative, handler));
                return this;
            }

            public AlertDialog Show() => Showing = _dialog;
        }
    }
}

namespace Android.Support.V7.App {
    public class AppCompatActivity : Android.App.Activity {
    }
}
