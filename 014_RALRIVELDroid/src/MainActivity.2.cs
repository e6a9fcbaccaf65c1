/*
 * Ties Android classes to BralaNia base types: empty menu, entry, picker and date renderers, plus
 * a location class that the Xamarin.Forms Dependency attribute registers, so shared code can get
 * IMyLocation.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Content.PM;
using Android.Runtime;
using BralaNia.Extensions;
using DalsaNor.Interfaces;
using Android;
using DraviRia.Extensions;
using BralaNia.Renderers;

[assembly: Xamarin.Forms.Dependency(typeof(RALRIVEL.Droid.GetMyLocation))]
namespace RALRIVEL.Droid
{
    public class Menu : BralaNia.Renderers.NativeMenuGradientContentPageRenderer
    {
    }

    public class GetMyLocation : BralaNia.NativeGetMyLocation, IMyLocation
    {
        ~GetMyLocation()
        {
            // This runs only when the garbage collector finalizes the object, so lm.RemoveUpdates
            // is called at no fixed time.
            lm.RemoveUpdates(this);
        }
    }

    public class BorderlessEntryRenderer : BralaNia.Renderers.NativeBorderlessEntryRenderer { }

    public class CustomPickerRenderer : BralaNia.Renderers.NativeCustomPicker
    {
        /// <summary>
        /// Hands the Android Context straight to the base picker and adds nothing else.
        /// </summary>
        public CustomPickerRenderer(Android.Content.Context context) : base(context)
        {
        }
    }
}

namespace RALRIVEL.Droid.Renderers
{
    public class DateEntryRenderer : NativeDateEntryRenderer
    {

    }
}
