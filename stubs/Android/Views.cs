// Stand-in for Xamarin.Android's Android.Views and Android.Widget, and the support library views
// that the Forms renderers build: a tree of views that keeps what a person would see on them.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;

namespace Android.Views {
    public class View : Java.Lang.Object {
        public View(Context context) {
            Context = context;
        }

        public event EventHandler Click;

        public Context Context { get; }

        public Resources Resources => Context.Resources;

        public bool HorizontalScrollBarEnabled { get; set; }

        public bool VerticalScrollBarEnabled { get; set; }

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        public void SetPadding(int left, int top, int right, int bottom) {
            (PaddingLeft, PaddingTop, PaddingRight, PaddingBottom) = (left, top, right, bottom);
        }

        public bool PerformClick() {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }
    }

    public class ViewGroup : View {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context) {
        }

        public int ChildCount => _children.Count;

        /// <summary>
        /// An index out of range throws here; Android's ViewGroup returns null for it.
        /// </summary>
        public View GetChildAt(int index) => _children[index];

        /// <summary>
        /// No parent check here: Android throws IllegalStateException when the child already has a
        /// parent.
        /// </summary>
        public void AddView(View child) {
            _children.Add(child);
        }

        public void RemoveAllViews() {
            _children.Clear();
        }
    }

    [Flags]
    public enum GravityFlags {
        CenterHorizontal = 1
    }
}

namespace Android.Widget {
    using Android.Views;

    public class TextView : View {
        public TextView(Context context) : base(context) {
        }

        public string Text { get; set; }

        public GravityFlags Gravity { get; set; }

        public bool SingleLine { get; private set; }

        /// <summary>
        /// Starts as opaque black in this stub; on Android the theme sets the first colour.
        /// </summary>
        public int CurrentTextColor { get; private set; } = unchecked((int)0xFF000000);

        public void SetSingleLine() {
            SingleLine = true;
        }

        public void SetTextColor(Android.Graphics.Color color) {
            CurrentTextColor = color.ToArgb();
        }
    }

    public class EditText : TextView {
        public EditText(Context context) : base(context) {
        }
    }

    public class Button : TextView {
        public Button(Context context) : base(context) {
        }
    }

    public enum Orientation {
        Horizontal,
        Vertical
    }

    public class LinearLayout : ViewGroup {
        public LinearLayout(Context context) : base(context) {
        }

        public Orientation Orientation { get; set; }
    }

    public enum ToastLength {
        Short,
        Long
    }

    public class Toast : Java.Lang.Object {
        /// <summary>
        /// Every toast shown on the device, in order.
        /// </summary>
        public static List<Toast> Shown { get; } = new List<Toast>();

        public string Text { get; private set; }

        public ToastLength Duration { get; private set; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { Text = text, Duration = duration };

        /// <summary>
        /// Only recorded in Shown; nothing is drawn, unlike Android, which puts the toast on
        /// screen.
        /// </summary>
        public void Show() {
            Shown.Add(this);
        }
    }
}

namespace Android.Support.V4.Widget {
    public class NestedScrollView : Android.Views.ViewGroup {
        public NestedScrollView(Context context) : base(context) {
        }
    }
}

namespace Android.Support.Design.Internal {
    public class BottomNavigationItemView : Android.Views.ViewGroup {
        public BottomNavigationItemView(Context context) : base(context) {
        }
    }
}
