/*
 * Renders a CustomPicker that has an Image name with a layered native background: a stroked
 * rectangle in the theme colour under a 15 by 15 pixel copy of the image, aligned right. The image
 * is looked up by name through the Xamarin.Forms resource manager, and the outline colour comes
 * from the IThemeManager dependency service.
 */
using System;

using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using ExtendedViews;
using BralaNia.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomPicker), typeof(NativeCustomPicker))]
namespace BralaNia.Renderers
{
    public class NativeCustomPicker : PickerRenderer
    {
        CustomPicker element;

        public NativeCustomPicker(Android.Content.Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);

            element = (CustomPicker)Element;

            if (Control != null && Element != null)
            {
                // A picker with no image name keeps its default background.
                if (!string.IsNullOrEmpty(element.Image))
                    Control.Background = AddImageAtRightSide(element.Image);
            }
        }
        /// <summary>
        /// this method is used to add image at the right side  of the picker
        /// </summary>
        /// <returns>The image at right side.</returns>
        /// <param name="imagePath">Image path</param>
        [Obsolete]
        public LayerDrawable AddImageAtRightSide(string imagePath)
        {
            var themeManager = DependencyService.Get<Interfaces.IThemeManager>();
            // A ShapeDrawable with no shape draws a rectangle over its bounds, and the stroke
            // style below turns it into an outline.
            ShapeDrawable rectShapeDrawable = new ShapeDrawable();
            var androidColor = themeManager.NavigationBarBackgroundColor.ToAndroid();
            rectShapeDrawable.Paint.Color = androidColor;

            rectShapeDrawable.SetPadding(10, 5, 20, 5);
            rectShapeDrawable.Paint.SetStyle(Paint.Style.Stroke);
            LayerDrawable layerDrawable = new LayerDrawable(new Drawable[]
                    { rectShapeDrawable,GetDrawable(imagePath) });

            // Insets layer 0, the rectangle, by 2 pixels on the right only.
            layerDrawable.SetLayerInset(0, 0, 0, 2, 0);
            return layerDrawable;
        }
        /// <summary>
        /// this method will fetch image from resource folder
        /// </summary>
        /// <returns>The drawable.</returns>
        /// <param name="imagePath">Image path</param>
        [Obsolete]
        BitmapDrawable GetDrawable(string imagePath)
        {
            // The cast requires the named resource to be a bitmap drawable. Its bitmap is rescaled
            // to 15 by 15 pixels with filtering.
            var bitmap = ((BitmapDrawable)global::Xamarin.Forms.Platform.Android.ResourceManager.GetDrawable(Resources, imagePath)).Bitmap;

            var bitmapDrawable = new BitmapDrawable(Resources, Bitmap.CreateScaledBitmap(bitmap, 15, 15, true));
            // Right gravity keeps the small bitmap at the right edge of its layer instead of
            // stretching it across the picker.
            bitmapDrawable.Gravity = GravityFlags.Right;
            return bitmapDrawable;
        }
    }
}
