/*
 * Android renderer for gradient menu pages. On first attach it reads the gradient top and bottom
 * colors from the registered IThemeManager into StartColor and EndColor. All errors in this step
 * are swallowed.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Core;
using Enums;
using Interfaces;
using Java.Lang;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Xaml;

namespace BralaNia.Renderers
{
    public class NativeMenuGradientContentPageRenderer : PageRenderer
    {
        LinearGradient baseGradient;
        Canvas baseCanvas;

        Xamarin.Forms.Color StartColor { get; set; }
        Xamarin.Forms.Color EndColor { get; set; }

		protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
		{

			base.OnElementChanged(e);

			try
			{
				var context = Context;

				// Returns when the element is being swapped or removed, so the colors are read
				// only on first attach.
				if (e.OldElement != null || Element == null)
				{
					return;
				}

				try
				{
                    // A failure here, such as no registered IThemeManager, is swallowed by the
                    // inner catch, and the colors keep their previous values.
                    var theme = Xamarin.Forms.DependencyService.Get<IThemeManager>();

					StartColor = theme.GradientTopColor;
					EndColor= theme.GradientBottomColor;
            }
				catch (System.Exception ex)
				{
				}
			}
			catch (System.Exception ex)
			{
			}
		}

        protected override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }
    }
}
