using System;
using Android.Views;

namespace BralaNia.Renderers
{
    /// <summary>
    /// Lets a scrollable editor scroll its own content inside a scrolling parent.
    /// </summary>
    public class DroidTouchListener : Java.Lang.Object, View.IOnTouchListener
    {

        /// <summary>
        /// Returning false leaves the event to the view's own handling.
        /// </summary>
        public bool OnTouch(View view, MotionEvent ev)
        {
            // Tell the parent view to not intercept touch events.
            view.Parent?.RequestDisallowInterceptTouchEvent(true);

            // Special case for when the user wants to scroll immediately
            // after scrolling a sub-scrolling-view.  Allow the parent scroll.
            if ((((int)ev.Action & (int)MotionEventActions.Up) != 0) &&
                (((int)ev.ActionMasked & (int)MotionEventActions.Up) != 0))
            {
                // Up is 1, so the bit test matches every odd action code. Cancel (3) and
                // PointerDown (5) also hand scrolling back to the parent.
                view.Parent?.RequestDisallowInterceptTouchEvent(false);
            }

            // Handle the sub-scroll-view actions normally.
            return false;
        }
    }
}
