/*
 * Registers this class with Xamarin.Forms as the Android renderer for CustomLabel, so CustomLabel
 * views on Android are drawn through it.
 */
using Android.Content;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using DraviRia.Config;
using RALRIVEL.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using _View = DraviRia.Controls.View;

[assembly: ExportRenderer(typeof(_View.CustomLabel), typeof(CustomLabelRenderer))]
namespace RALRIVEL.Droid
{
    /// <summary>
    /// Adds no members, so all rendering behaviour comes from the inherited base renderer.
    /// </summary>
    public class CustomLabelRenderer : BralaNia.Renderers.NativeCustomLabelRenderer
    {
    }
}
