// Stand-in for the Xamarin.Forms Android platform layer (Xamarin.Forms.Platform.Android), which
// needs a real Android: Forms.Init, renderer registration and creation, and the renderer bases
// that the app extends, each building the native children that a real one would.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Support.Design.Internal;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Widget;
using Xamarin.Forms.Internals;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

namespace Xamarin.Forms {
    public static class Forms {
        public static void Init(Context activity, Bundle bundle) {
            // Only installs these services and registers the exported renderers; the real Init
            // also does the rest of the platform setup.
            Device.PlatformServices = new Platform.Android.AndroidPlatformServices();
            Internals.Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }
    }

    public sealed class ExportRendererAttribute : HandlerAttribute {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) {
        }
    }
}

namespace Xamarin.Forms.Platform.Android {
    /// <summary>
    /// The device has one thread: work sent to the main thread runs at once.
    /// </summary>
    class AndroidPlatformServices : IPlatformServices {
        public bool IsInvokeRequired => false;

        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => action();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        /// <summary>
        /// From here on each service throws NotSupportedException, whereas the real services create
        /// tickers, compute hashes, resolve named sizes and colors, fetch streams, open URIs and
        /// run timers.
        /// </summary>
        public Ticker CreateTicker() => throw new NotSupportedException();

        public string GetHash(string input) => throw new NotSupportedException();

        public string GetMD5Hash(string input) => throw new NotSupportedException();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => throw new NotSupportedException();

        public Color GetNamedColor(string name) => throw new NotSupportedException();

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void OpenUriAction(Uri uri) => throw new NotSupportedException();

        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

        public void QuitApplication() => throw new NotSupportedException();

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
    }

    public static class Platform {
        /// <summary>
        /// Makes the renderer registered for the element and hands it the element, as the platform
        /// does when a page shows it.
        /// </summary>
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context) {
            // With no renderer registered, renderer is null and SetElement throws, whereas the
            // real platform falls back to a default renderer.
            var renderer = Internals.Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element, context);
            renderer.SetElement(element);
            return renderer;
        }
    }

    public interface IVisualElementRenderer : IRegisterable, IDisposable {
        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public class VisualElementChangedEventArgs : ElementChangedEventArgs<VisualElement> {
        public VisualElementChangedEventArgs(VisualElement oldElement, VisualElement newElement) : base(oldElement, newElement) {
        }
    }

    public class FormsAppCompatActivity : AppCompatActivity {
    }

    public class VisualElementRenderer<TElement> : AViewGroup, IVisualElementRenderer where TElement : VisualElement {
        protected VisualElementRenderer(Context context) : base(context) {
        }

        public TElement Element { get; private set; }

        public AViewGroup ViewGroup => this;

        public void SetElement(VisualElement element) {
            var oldElement = Element;
            Element = (TElement)element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) {
        }
    }

    public class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView {
        protected ViewRenderer(Context context) : base(context) {
        }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control) {
            RemoveAllViews();
            Control = control;
            AddView(control);
        }
    }

    public class ButtonRenderer : ViewRenderer<Button, global::Android.Widget.Button> {
        public ButtonRenderer(Context context) : base(context) {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Button> e) {
            // The native button takes the element's text only when it is created, and later text
            // changes are not carried over; the real renderer follows property changes.
            if (Control == null)
                SetNativeControl(new global::Android.Widget.Button(Context) { Text = e.NewElement.Text });
        }
    }

    /// <summary>
    /// Holds the content in a scroll container with its scrollbars on, as Android's are by default.
    /// </summary>
    public class ScrollViewRenderer : NestedScrollView, IVisualElementRenderer {
        public ScrollViewRenderer(Context context) : base(context) {
        }

        public VisualElement Element { get; private set; }

        public void SetElement(VisualElement element) {
            var oldElement = Element;
            Element = element;
            if (ChildCount == 0)
                AddView(new AViewGroup(Context) { HorizontalScrollBarEnabled = true, VerticalScrollBarEnabled = true });
            OnElementChanged(new VisualElementChangedEventArgs(oldElement, element));
        }

        protected virtual void OnElementChanged(VisualElementChangedEventArgs e) {
        }
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat {
    /// <summary>
    /// Shows the pages' tabs as a bottom navigation bar: one item per page, with its title in a
    /// label.
    /// </summary>
    public class TabbedPageRenderer : VisualElementRenderer<TabbedPage> {
        public TabbedPageRenderer(Context context) : base(context) {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e) {
            var bottomNavigation = new AViewGroup(Context);
            foreach (var page in e.NewElement.Children) {
                var item = new BottomNavigationItemView(Context);
                item.AddView(new TextView(Context) { Text = page.Title });
                bottomNavigation.AddView(item);
            }
            AddView(bottomNavigation);
        }
    }
}
