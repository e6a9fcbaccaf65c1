/*
 * Android renderer for a Xamarin.Forms ListView that answers a CustomListView's ScrollUp and
 * ScrollDown events by animating a scroll to the first or last item of its ItemsSource.
 * OnElementChanged does all the work when the renderer attaches to a new element: it sets the
 * activity's title colour, builds a LinearLayout holding a TextView, and subscribes two local
 * handlers that read the customListView field. Both handlers return early when that field is null.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ExtendedViews;
using BralaNia.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using ListView = Xamarin.Forms.ListView;

namespace BralaNia.Renderers
{
    public class NativeListViewRenderer : ListViewRenderer
    {
        public Grid gridSlideContentView = null;
        public CustomListView customListView = null;
        public Android.Views.View view = null;
        public Layout layout = null;
        public TextView tv = null;
        public ImageView dropUpImg = null;
        public ImageView dropDownImg = null;
        public TapGestureRecognizer dropUpImgTapGestureRecognizer = null;
        public TapGestureRecognizer dropDownImgTapGestureRecognizer = null;
        public int resourceIdDropUpImg = 0;
        public int resourceIdDropDownImg = 0;

        public event EventHandler OnSwipeDown;
        public event EventHandler OnSwipeTop;
        public event EventHandler OnSwipeLeft;
        public event EventHandler OnSwipeRight;

        private static int SWIPE_THRESHOLD = 100;
        private static int SWIPE_VELOCITY_THRESHOLD = 100;

        public NativeListViewRenderer()
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);

            // Returns when the renderer moves from an older element or is being detached, so
            // handlers are wired only on a fresh attach.
            if (e.OldElement != null || e.NewElement == null)
                return;

            // Takes the first item by breaking out of the foreach after one step; with an empty
            // ItemsSource item2 stays null when passed to ScrollTo.
            void CustomListView_OnScrollUp(object sender, EventArgs ee)
            {
                if (customListView == null)
                {
                    return;
                }
                object item2 = null;
                foreach (var item1 in customListView.ItemsSource)
                {
                    item2 = item1;
                    break;
                }

                customListView?.ScrollTo(item2, ScrollToPosition.Start, true);
            }
            // Walks the whole sequence keeping the last item seen, so for items A, B, C item2 ends
            // as C after one full pass.
            void CustomListView_OnScrollDown(object sender, EventArgs ee)
            {
                if (customListView == null)
                {
                    return;
                }
                object item2 = null;
                foreach (var item1 in customListView.ItemsSource)
                {
                    item2 = item1;
                }

                customListView?.ScrollTo(item2, ScrollToPosition.End, true);
            }

            // The as cast yields null when the element is a plain ListView, which the guard
            // further down checks.
            customListView = e.NewElement as ExtendedViews.CustomListView;

            // Context must be an Activity; otherwise activity is null and setting TitleColor
            // throws a NullReferenceException.
            Activity activity = Context as Activity;

            activity.TitleColor = Android.Graphics.Color.White;

            var scrollViewLabel = new Label()
            {
                Text = "This is label.",
                FontSize = 20
            };
            var layout = new LinearLayout(activity);
            layout.Orientation = Orientation.Vertical;
            layout.SetGravity(GravityFlags.Center);

            var layoutPar = layout.LayoutParameters;
            var viewLayoutPar = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
            TextView tv = new TextView(activity);
            tv.Text = "test";
            layout.AddView(tv);

            // Events are wired only when the native Control exists and the element is a
            // CustomListView.
            if (scrollViewLabel != null && Control != null && customListView != null)
            {
                // Each handler is removed before it is added, so an equal delegate that is already
                // subscribed is not added a second time.
                customListView.ScrollDown -= CustomListView_OnScrollDown;
                customListView.ScrollDown += CustomListView_OnScrollDown;
                customListView.ScrollUp -= CustomListView_OnScrollUp;
                customListView.ScrollUp += CustomListView_OnScrollUp;
            }
        }
    }
}
