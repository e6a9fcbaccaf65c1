using System;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using Android.Content;
using Android.Graphics.Drawables;
using Android.Graphics;
using BralaNia.Renderers;
using BralaNia;
using Android.Content.Res;
using Enums;

namespace BralaNia.Renderers
{

	/// <summary>
	/// Linear Gradient Content Page for Android.
	/// </summary>
	public class NativeGradientContentPageRenderer : PageRenderer
	{
		/// <summary>
		/// Gets or sets the start color for the Linear Gradient.
		/// </summary>
		/// <value>The start color.</value>
		Xamarin.Forms.Color StartColor { get; set;} 

		/// <summary>
		/// Gets or sets the end color for the Linear Gradient.
		/// </summary>
		/// <value>The end color.</value>
		Xamarin.Forms.Color EndColor { get; set;} 

		Android.Graphics.LinearGradient baseGradient;
		readonly Android.Graphics.Canvas baseCanvas;
		readonly Android.Graphics.Canvas canvas;

		/// <summary>
		/// Constructor to create the LinearGradientRenderer.
		/// </summary>
		/// <param name="context">Context.</param>
		public NativeGradientContentPageRenderer (Context context) : base (context)
		{
		}

		/// <summary>
		/// Handles the changed event for this element.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnElementChanged (ElementChangedEventArgs<Page> e)
		{
			// The base call runs first so Element refers to the new page before the checks below.
			base.OnElementChanged (e);

			// Colours are read only when a page is first attached. Detaching or swapping pages
			// keeps the current values.
			if (e.OldElement != null || this.Element == null)
			{
				return;
			}

			// If the theme service is missing or throws, both colours keep their default values
			// and the page still renders.
			try
			{
				// Get the Linear Gradient components.
				Interfaces.IThemeManager iTheme = DependencyService.Get<Interfaces.IThemeManager>();

				StartColor = iTheme.GradientTopColor;
				EndColor = iTheme.GradientBottomColor;
			}

			catch (Exception)
			{
				// Do nothing.
			}


		}

		protected override void OnConfigurationChanged(Configuration newConfig)
		{
			// Any failure during a configuration change is swallowed so that the change does not
			// crash the page.
			try
			{
				base.OnConfigurationChanged(newConfig);
				DispatchDraw(baseCanvas);
			}
			catch (Exception e)
			{
				var m = e.Message;
				// ignored
			}
		}
	}

}
