/*
 * Renders every Xamarin.Forms TabbedPage so that its tabs look icon-only. After the base renderer
 * builds its views, all descendant views are collected. Bottom navigation items get 9 dp of top
 * padding, and text views get a transparent text colour, which hides the labels while keeping
 * their layout space.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Mobile.Droid.Renderers;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
[assembly: ExportRenderer(typeof(TabbedPage), typeof(IconOnlyTabbedPageRenderer))]

namespace Mobile.Droid.Renderers
{
    public class IconOnlyTabbedPageRenderer : TabbedPageRenderer
    {
        public IconOnlyTabbedPageRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {

            // The base call must come first because it creates the tab views that are walked
            // below.
            base.OnElementChanged(e);

            List<Android.Views.View> tabViews = GetAllChildViews(ViewGroup);
            var density = Resources.DisplayMetrics.Density;
            // Converts 9 dp to pixels, rounding to the nearest whole pixel. At density 2.0 that is
            // 18.5, which becomes 18; at density 3.0 it is 27.5, which becomes 27.
            int paddingTop = (int)((9 * density) + 0.5f);

            foreach (Android.Views.View view in tabViews)
            {
                if (view is Android.Support.Design.Internal.BottomNavigationItemView bview)
                {
                    // Only the top padding changes; the left, right and bottom padding keep their
                    // current values.
                    bview.SetPadding(bview.PaddingLeft, paddingTop, bview.PaddingRight, bview.PaddingBottom);
                }
                else if (view is TextView textView)
                {
                    textView.SetTextColor(Android.Graphics.Color.Transparent);
                }
            }
        }

        /// <summary>
        /// Walks the tree depth-first. Each child is added before its own descendants. A view that
        /// is not a ViewGroup returns just itself, while a ViewGroup returns only its descendants
        /// and not itself.
        /// </summary>
        private List<Android.Views.View> GetAllChildViews(Android.Views.View view)
        {
            if (!(view is ViewGroup viewGroup))
                return new List<Android.Views.View> { view };

            var result = new List<Android.Views.View>();
            for (int i = 0; i < viewGroup.ChildCount; i++)
            {
                Android.Views.View child = viewGroup.GetChildAt(i);

                result.Add(child);
                result.AddRange(GetAllChildViews(child));
            }
            // Removes duplicates, keeping the first occurrence of each view.
            return result.Distinct().ToList();
        }
    }
}
