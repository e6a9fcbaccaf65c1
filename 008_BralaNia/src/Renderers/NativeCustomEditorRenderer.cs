/*
 * Gives the Android CustomEditor a transparent native background, turns off text suggestions and
 * makes its content scroll inside the control with an inset scrollbar. Scrolling is set up only
 * when the renderer first gets an element. The DroidTouchListener attached there stops parent
 * views from intercepting drags until the finger lifts, so the editor can scroll its own text.
 */
using System;

using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using ExtendedViews;
using BralaNia.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(CustomEditor), typeof(NativeCustomEditorRenderer))]

namespace BralaNia.Renderers
{
    public class NativeCustomEditorRenderer : EditorRenderer
    {
        CustomEditor element;

        [Obsolete]
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            element = (CustomEditor)Element;
            // The Forms element is made white, while the native drawable set below is transparent.
            Element.BackgroundColor = Color.White.ToColor();
            if (Control != null)
            {
                GradientDrawable gd = new GradientDrawable();
                gd.SetColor(Android.Graphics.Color.Transparent);
                Control.SetBackgroundDrawable(gd);
                Control.SetRawInputType(InputTypes.TextFlagNoSuggestions);
            }
            if (e.OldElement == null)
            {
                var editText = Control;
                editText.OverScrollMode = OverScrollMode.Always;
                editText.ScrollBarStyle = ScrollbarStyles.InsideInset;
                editText.SetOnTouchListener(new DroidTouchListener());


                Control.VerticalScrollBarEnabled = true;
                Control.MovementMethod = ScrollingMovementMethod.Instance;
                Control.ScrollBarStyle = ScrollbarStyles.InsideInset;
                // The empty attribute array only supplies a TypedArray for InitializeScrollbars,
                // which enables drawing the scrollbar. The finally block recycles the array even
                // if that call throws.
                var typedArray = Control.Context.Theme.ObtainStyledAttributes(new int[0]);
                try
                {
                    InitializeScrollbars(typedArray);
                }
                finally
                {
                    typedArray.Recycle();
                }
            }
        }
    }

}
