using System;
using System.IO;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Essentials;

using Android.Content;
using Enums;

[assembly: ExportRenderer(typeof(ExtendedViews.CameraGradientContentPage), typeof(BralaNia.Renderers.NativeCameraGradientContentPageRenderer))]
namespace BralaNia.Renderers
{

	/// <summary>
	/// Gradient page with the phone's camera: it attaches the page's camera delegates, takes the
	/// photo with the device camera and hands it to the page's PhoneTakenCommand, and keeps the
	/// preview state (shown or hidden, session on or off, front or rear camera).
	/// </summary>
	public class NativeCameraGradientContentPageRenderer : NativeGradientContentPageRenderer
	{
		ExtendedViews.CameraGradientContentPage page;

		/// <summary>
		/// Whether the camera preview is shown (the photo steps) or hidden (a photo is being confirmed).
		/// </summary>
		bool isPreviewVisible = true;

		/// <summary>
		/// Whether the camera layer is shown at all; hidden once the photos are done.
		/// </summary>
		bool isCameraLayerVisible = true;

		/// <summary>
		/// Whether the capture session runs; a stopped session takes no photos.
		/// </summary>
		bool isSessionRunning = true;

		/// <summary>
		/// The camera the preview shows.
		/// </summary>
		PhoneCameraType cameraType = PhoneCameraType.REAR;

		/// <summary>
		/// Constructor to create the camera page renderer.
		/// </summary>
		/// <param name="context">Context.</param>
		public NativeCameraGradientContentPageRenderer (Context context) : base (context)
		{
		}

		/// <summary>
		/// Attaches the camera handlers to the new page and detaches them from the old one.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnElementChanged (ElementChangedEventArgs<Page> e)
		{
			base.OnElementChanged (e);

			if (e.OldElement is ExtendedViews.CameraGradientContentPage oldPage)
			{
				Detach (oldPage);
			}

			page = e.NewElement as ExtendedViews.CameraGradientContentPage;
			if (page == null)
			{
				return;
			}

			// Unsubscribing first keeps each handler attached once if this runs again for the same page.
			Detach (page);
			page.OnPhotoCapture += OnPhotoCapture;
			page.OnToggleCameraVisibility += OnToggleCameraVisibility;
			page.OnToggleCameraVisibility2 += OnToggleCameraVisibility2;
			page.OnToggleCameraSessionOnOff += OnToggleCameraSessionOnOff;
			page.OnToggleFrontBackCamera += OnToggleFrontBackCamera;
		}

		void Detach (ExtendedViews.CameraGradientContentPage cameraPage)
		{
			cameraPage.OnPhotoCapture -= OnPhotoCapture;
			cameraPage.OnToggleCameraVisibility -= OnToggleCameraVisibility;
			cameraPage.OnToggleCameraVisibility2 -= OnToggleCameraVisibility2;
			cameraPage.OnToggleCameraSessionOnOff -= OnToggleCameraSessionOnOff;
			cameraPage.OnToggleFrontBackCamera -= OnToggleFrontBackCamera;
		}

		/// <summary>
		/// Takes a photo with the device camera and hands its bytes to the page. A cancelled or
		/// unreadable photo hands over nothing.
		/// </summary>
		async void OnPhotoCapture (object sender, EventArgs e)
		{
			if (!isSessionRunning)
			{
				return;
			}

			var cameraPage = page;
			byte[] photo;
			try
			{
				var result = await MediaPicker.CapturePhotoAsync ();
				if (result == null)
				{
					return;
				}

				using (var stream = await result.OpenReadAsync ())
				using (var memory = new MemoryStream ())
				{
					stream.CopyTo (memory);
					photo = memory.ToArray ();
				}
			}
			catch (Exception ex)
			{
				System.Console.WriteLine ("Photo capture failed: " + ex.Message);
				return;
			}

			if (cameraPage == null)
			{
				return;
			}

			cameraPage.OnCaptureImage?.Invoke (cameraPage, EventArgs.Empty);
			cameraPage.PhoneTakenCommand?.Execute (photo);
		}

		void OnToggleCameraVisibility (object sender, bool visible)
		{
			isPreviewVisible = visible;
		}

		void OnToggleCameraVisibility2 (object sender, bool visible)
		{
			isCameraLayerVisible = visible;
		}

		void OnToggleCameraSessionOnOff (object sender, bool on)
		{
			isSessionRunning = on;
		}

		void OnToggleFrontBackCamera (object sender, PhoneCameraType camera)
		{
			cameraType = camera;
		}
	}

}
