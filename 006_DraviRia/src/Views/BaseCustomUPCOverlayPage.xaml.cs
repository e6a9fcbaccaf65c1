/*
 * Builds a full-screen barcode scanning page in code by stacking a ZXing camera view, its overlay,
 * cancel, scan and help images, a white cover and a Lottie tutorial animation in one grid. The
 * camera shows a preview at first, and decoding starts only when the user taps the scan image,
 * after a short rotate-and-shrink animation and a one-second delay. A decoded result is used only
 * while analysis is on. Text with a non-digit character raises a retry alert, while a digit string
 * is trimmed of a leading zero, stored, and passed on through the view model's
 * ScanCompletedCommand. A configuration flag records whether the tutorial has been shown, and the
 * help image clears it to replay the tutorial. OnAppearing must run SetupScanner before any
 * handler touches zxing, overlay, animationView or the images.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using static Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;
using ExtendedViews;
using DraviRia.ViewModels;
using DraviRia.Extensions;
using ZXing.Net.Mobile.Forms;
using Lottie.Forms;
using Interfaces;
using Config;

namespace DraviRia.Views
{
	public partial class BaseCustomUPCOverlayPage : BaseGradientContentPage2
	{
		/// <summary>
		/// Camera view, created again by each SetupScanner call; IsScanning drives the live
		/// preview, while IsAnalyzing decides whether OnScanResult acts on a decoded code.
		/// </summary>
		private ZXingScannerView zxing;
		/// <summary>
		/// Lets only one invalid-code alert be open at a time; it is cleared one second after that
		/// alert closes, or when a valid code is accepted.
		/// </summary>
		private bool isShownAlert = false;
		private ZXingDefaultOverlay overlay;
		/// <summary>
		/// White cover over the whole grid while the tutorial runs; Handle_OnFinish hides it, and
		/// it is hidden at once when the tutorial is turned off.
		/// </summary>
		private Button background4;
		private AnimationView animationView;
		/// <summary>
		/// Scan image in the bottom row; its source switches between the presstoscan and scanning3
		/// pictures to show whether analysis is on.
		/// </summary>
		private Image _image3;
		protected IDialogProvider _dialogProvider;
		protected IAppContext _AppContext;

		TapGestureRecognizer canceltapGestureRecognizer;
		TapGestureRecognizer scantapGestureRecognizer;
		TapGestureRecognizer helptapGestureRecognizer;

		public BaseCustomUPCOverlayPage(IAppContext iAppContext,IDialogProvider dialogueprovider) : base (iAppContext)
		{
			_dialogProvider = dialogueprovider;
			_AppContext = iAppContext;
			// The iOS safe area is turned off and both gradient colours are black so the camera
			// grid can fill the whole screen without a navigation bar.
			On<iOS>().SetUseSafeArea(false);

			StartColor = Color.Black;
			EndColor = Color.Black;

			InitializeComponent();

			Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
		}

		private void AnimationView_OnPlay(object sender, EventArgs e)
		{
			animationView.IsVisible = true;
		}

		private void CancelTapGestureRecognizer_Tapped(object sender, EventArgs e)
		{
			ViewModel.CancelCommand.Execute(null);
		}

		private void ScanTapGestureRecognizer_Tapped(object sender, EventArgs e)
		{
			AnimateScanImage((Image)sender);
		}

		/// <summary>
		/// Clears the tutorial-disabled flag and stops analysis so the tutorial can replay over the
		/// camera; Handle_OnFinish sets the flag again when playback ends.
		/// </summary>
		private void HelpTapGestureRecognizer_Tapped(object sender, EventArgs e)
		{
			DependencyService.Get<Interfaces.IConfiguration>().DisableUPCScanAnimation = false;
			animationView.IsVisible = true;
			background4.IsVisible = true;

			zxing.IsAnalyzing = false;

			_image3.Source = string.Format("presstoscan{0}.png", GetLanguageExtension());
			animationView.PlayAnimation();
		}
		
		/// <summary>
		/// Maps BaseConfiguration.LangNum to a file-name suffix: 2 gives "_hc", 1 gives "_es", and
		/// any other value gives none, so with LangNum 1 "presstoscan{0}.png" becomes
		/// "presstoscan_es.png".
		/// </summary>
		public string GetLanguageExtension()
		{
			if (BaseConfiguration.LangNum == 2)
			{
				return "_hc";
			}							
			else if (BaseConfiguration.LangNum == 1)
			{
				return "_es";
			}			
			
			return "";
		}

		public async void AnimateScanImage(Image sender)
		{
			// Returns while analysis is already on, so repeated taps neither restart the animation
			// nor schedule more timers.
			if (zxing.IsAnalyzing) { return; }
			sender.Rotation = 0;

			// WhenAny waits only for the first task to finish, but both take 300 ms, so the
			// picture is swapped at the halfway point, when the image is half-turned and at half
			// size.
			await Task.WhenAny(
				sender.RotateTo(180, 300),	
				sender.ScaleTo(.5, 300)
			);
			sender.Source = string.Format("scanning3{0}.png", GetLanguageExtension());
			await Task.WhenAny(
				sender.RotateTo(360, 300),
				sender.ScaleTo(1, 300)
			);

			// The timer returns false, so it runs only once; one second after the animation it
			// turns analysis on and asks the camera to focus on the main thread.
			Device.StartTimer(new TimeSpan(0, 0, 0, 1, 0), () => 
			{
				Device.BeginInvokeOnMainThread(() => 
				{
					zxing.IsAnalyzing = true;
					zxing.AutoFocus();
				});

				return false;
			});
		}


		void Zxing_AutoFocusRequested(int arg1, int arg2)
		{

		}

		/// <summary>
		/// Null whenever BindingContext is not a BaseCustomUPCOverlayPageViewModel, and the cancel
		/// and scan-completed paths then have no command to run.
		/// </summary>
		public BaseCustomUPCOverlayPageViewModel ViewModel
		{
			get
			{
				return BindingContext as BaseCustomUPCOverlayPageViewModel;
			}
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// SetupScanner creates a new zxing and overlay, so the subscriptions below attach to
			// the new objects; the preview runs with analysis off until the user taps the scan
			// image.
			SetupScanner();

			zxing.IsScanning = true;
			zxing.IsAnalyzing = false;

			_image3.Source = string.Format("presstoscan{0}.png", GetLanguageExtension());

			zxing.OnScanResult += (result) => OnScanResult(result);

			BindingContextChanged += (sender, e) => BaseCustomUPCOverlayPage_BindingContextChanged();

			overlay.FlashButtonClicked += (sender, e) => Overlay_FlashButtonClicked();
		}

		private void SetupScanner()
		{
			zxing = new ZXingScannerView()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				AutomationId = "zxingScannerView"
			};

			zxing.IsAnalyzing = false;

			// Decoding is limited to UPC-A, UPC-E, EAN-13 and EAN-8, the four formats whose digit
			// strings OnScanResult normalises.
			zxing.Options = new ZXing.Mobile.MobileBarcodeScanningOptions() 
			{ 
				PureBarcode = true, 
				TryHarder = true, 
				DisableAutofocus = false,								
				PossibleFormats = new List<ZXing.BarcodeFormat>() { 
					ZXing.BarcodeFormat.UPC_A, 
					ZXing.BarcodeFormat.UPC_E, 
					ZXing.BarcodeFormat.EAN_13,
					ZXing.BarcodeFormat.EAN_8
				}				
			};
			
			overlay = new ZXingDefaultOverlay
			{
				TopText = BaseConfiguration.TextScannerTop[BaseConfiguration.LangNum],
				ShowFlashButton = true,
				Padding = new Thickness(0, 32, 0, 0),
				AutomationId = "zxingDefaultOverlay",								
			};

			overlay.BindingContext = overlay;

			// Three columns of 50, star and 50, and four rows of 30, 50, star and a bottom band
			// that is 100 high when DeviceHeight is 480 and 120 otherwise.
			var ourContainer = new Grid
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				/* Adjusting the size of the overlay */
				Padding = new Thickness(0, 0, 0, 0),
				ColumnDefinitions = new ColumnDefinitionCollection()
				{
					new ColumnDefinition { Width = new GridLength(50) },
					new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength(50) },
				},
				RowDefinitions = new RowDefinitionCollection()
				{
					new RowDefinition { Height = new GridLength(30) },
					new RowDefinition { Height = new GridLength(50) },
					new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
					new RowDefinition { Height = new GridLength(Config.BaseConfiguration.DeviceHeight == 480 ? 100 : 120) },
				}
			};

			var image2 = new Image
			{
				Source = "LeftArrow_White.png",
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Aspect = Aspect.AspectFit,
				Margin = new Thickness(20, 5, 5, 5),
			};

			var cancelbutton = new Button
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.Black,
				FontSize = int.Parse(DependencyService.Get<IThemeManager>().FontTitleSize),
				Margin = new Thickness(-5, -2, -5, -2),
				Opacity = .7,
			};


			_image3 = new Image
			{
				Source = string.Format("presstoscan{0}.png", GetLanguageExtension()),
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Aspect = Aspect.AspectFit,
				Margin = new Thickness(5, 5, 5, 20),
			};

			background4 = new Button
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.White,
				Opacity = 1,
				IsVisible = !DependencyService.Get<IConfiguration>().DisableUPCScanAnimation,
			};

			var image3 = new Image
			{
				Source = "help.png",
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Aspect = Aspect.AspectFit,
				Margin = new Thickness(0, 0, 10, 10),
			};


			// Views are added in drawing order, so later ones are drawn above earlier ones; Add
			// takes column then row, putting the arrow at column 0 row 1, the scan image at column
			// 1 row 3 and help at column 2 row 3.
			ourContainer.Children.Add(zxing, 0, 0);
			Grid.SetRowSpan(zxing, 4);
			Grid.SetColumnSpan(zxing, 3);

			ourContainer.Children.Add(overlay, 0, 0);
			Grid.SetRowSpan(overlay, 4);
			Grid.SetColumnSpan(overlay, 3);

			/* add the Cancel button */
			ourContainer.Children.Add(cancelbutton, 0, 0);
			Grid.SetRowSpan(cancelbutton, 1);
			Grid.SetColumnSpan(cancelbutton, 3);
			
			ourContainer.Children.Add(image2, 0, 1);
			Grid.SetRowSpan(image2, 1);
			Grid.SetColumnSpan(image2, 1);

			ourContainer.Children.Add(_image3, 1, 3);
			Grid.SetRowSpan(_image3, 1);
			Grid.SetColumnSpan(_image3, 1);

			ourContainer.Children.Add(image3, 2, 3);		
			Grid.SetRowSpan(image3, 1);
			Grid.SetColumnSpan(image3, 1);

			ourContainer.Children.Add(background4, 0, 0);
			Grid.SetRowSpan(background4, 4);
			Grid.SetColumnSpan(background4, 3);

			string json = string.Format("upcscan{0}.json",GetLanguageExtension());

			animationView = new AnimationView
			{
				AutoPlay = false,
				RepeatMode = RepeatMode.Restart,
				RepeatCount = 0,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Animation = json,
				Speed = 1,
				IsVisible = false
			};

			// Removing before adding makes sure each handler is attached only once to this
			// animation view.
			animationView.OnFinishedAnimation -= Handle_OnFinish;
			animationView.OnFinishedAnimation += Handle_OnFinish;

			animationView.OnPlayAnimation -= AnimationView_OnPlay;
			animationView.OnPlayAnimation += AnimationView_OnPlay;

			// New recognizers are made on every setup and the image's list is cleared first, so
			// each image has exactly one tap handler.
			canceltapGestureRecognizer = new TapGestureRecognizer();
			canceltapGestureRecognizer.NumberOfTapsRequired = 1;
			canceltapGestureRecognizer.Tapped += CancelTapGestureRecognizer_Tapped;
			image2.GestureRecognizers.Clear();
			image2.GestureRecognizers.Add(canceltapGestureRecognizer);

			scantapGestureRecognizer = new TapGestureRecognizer();
			scantapGestureRecognizer.NumberOfTapsRequired = 1;
			scantapGestureRecognizer.Tapped += ScanTapGestureRecognizer_Tapped;
			_image3.GestureRecognizers.Clear();
			_image3.GestureRecognizers.Add(scantapGestureRecognizer);

			helptapGestureRecognizer = new TapGestureRecognizer();
			helptapGestureRecognizer.NumberOfTapsRequired = 1;
			helptapGestureRecognizer.Tapped += HelpTapGestureRecognizer_Tapped;
			image3.GestureRecognizers.Clear();
			image3.GestureRecognizers.Add(helptapGestureRecognizer);

			ourContainer.Children.Add(animationView, 0, 0);
			Grid.SetRowSpan(animationView, 4);
			Grid.SetColumnSpan(animationView, 3);

			Content = ourContainer;

			if (!DependencyService.Get<IConfiguration>().DisableUPCScanAnimation)
			{

				// This runs once, one second after setup, and plays the tutorial if the flag is
				// still unset at that moment; otherwise it hides the cover.
				Device.StartTimer(new TimeSpan(0, 0, 0, 1, 0), () =>
				 {
					 zxing.IsScanning = true;
					 if (zxing.IsScanning)
					 {
						 if (!DependencyService.Get<IConfiguration>().DisableUPCScanAnimation)
						 {
							 animationView.IsVisible = true;
							 animationView.PlayAnimation();
						 }
						 else
						 {
							 background4.IsVisible = false;
						 }

					 }
					 else
					 {
						 background4.IsVisible = false;
					 }

					 return false;
				 });
			}
			else
			{
				// The tutorial has already been shown, so the camera is uncovered at once.
				background4.IsVisible = false;
			}
		}
		

		private void Overlay_FlashButtonClicked()
		{
			zxing.IsTorchOn = !zxing.IsTorchOn;
		}

		private void BaseCustomUPCOverlayPage_BindingContextChanged()
		{
			// Refreshes the overlay text in the current language once a view model is bound.
			if (BindingContext != null && ViewModel != null)
			{

				overlay.TopText = BaseConfiguration.TextScannerTop[BaseConfiguration.LangNum];

			}
		}

		private void OnScanResult(ZXing.Result result)
		{

			// Results are handled on the main thread because they change views and scanner state,
			// and they are dropped unless analysis is on, so frames read during the preview or
			// after acceptance have no effect.
			Device.BeginInvokeOnMainThread(async () =>
			{
				 var configuration = DependencyService.Get<IConfiguration>();
               
                if (!zxing.IsAnalyzing) { return; }

				// Any non-digit character fails the pattern, but an empty string matches and falls
				// through to the branch below, where IsNullOrEmpty ignores it.
				if (!System.Text.RegularExpressions.Regex.IsMatch(result.Text.ToString(),"^[0-9]*$"))
				{
					// Analysis stops before the alert so the same bad code is not reported again
					// while the dialog is open.
					zxing.IsAnalyzing = false;
					_image3.Source = string.Format("presstoscan{0}.png", GetLanguageExtension());

					if (!isShownAlert)
					{
						isShownAlert = true;
						var answer = await _dialogProvider.DisplayAlert(BaseConfiguration.TextError[BaseConfiguration.LangNum], BaseConfiguration.TextInvalidUPC[BaseConfiguration.LangNum], BaseConfiguration.TextTryAgain[BaseConfiguration.LangNum],BaseConfiguration.TextCancel[BaseConfiguration.LangNum]);

						if (answer)
						{
							_image3.Source = string.Format("scanning3{0}.png", GetLanguageExtension());
						}

						// One second after the alert closes, the guard is cleared, and analysis
						// restarts only if Try Again was chosen; after Cancel the scanner stays
						// idle until the scan image is tapped.
						Device.StartTimer(new TimeSpan(0, 0, 0, 1, 0), () =>
						{
							Device.BeginInvokeOnMainThread(() =>
							{
								isShownAlert = false;
								if (answer)
								{
									zxing.IsAnalyzing = true;
									zxing.AutoFocus();
								}
             	           
							});
							
							return false;
						});
             	     
    				}


				}
				else
				{
					if (!string.IsNullOrEmpty(result.Text))
				{
				    var barcodeValue = result.Text;

					// An EAN-13 result of 14 digits starting with 0, such as "00012345678905",
					// loses one zero to become 13 digits; any other 14-digit string starting with
					// 0 loses its first digit in the next check.
					if (result.BarcodeFormat == ZXing.BarcodeFormat.EAN_13 && barcodeValue.Length > 13 && barcodeValue.StartsWith("0"))
					{
						barcodeValue = barcodeValue.Substring(1);
					}

					if (barcodeValue.Length == 14 && barcodeValue.StartsWith("0"))
					{
						barcodeValue = barcodeValue.Substring(1);
					}

					isShownAlert = false;
    				// Analysis and preview both stop so a second code cannot be accepted before
    				// the view model moves on.
    				zxing.IsAnalyzing = false;
                   	zxing.IsScanning = false;
    				_image3.Source = string.Format("presstoscan{0}.png", GetLanguageExtension());

					// A logged-in user's code is stored on the current user; otherwise it goes to
					// the pre-login configuration value.
					if (_AppContext.IsLoggedIn)
					{
						CurrentUserSingleton.Instance.CurrentUser.scannedUPCCode = barcodeValue;
					}
					else
					{
						BaseConfiguration.PreLoginScannedUPCCode = barcodeValue;
					}

					ViewModel.ScanCompletedCommand.Execute(null);


    		      }

				}

            });
		}

		protected override void OnDisappearing()
		{
			zxing.IsScanning = false;
			zxing.IsAnalyzing = false;
			_image3.Source = string.Format("presstoscan{0}.png", GetLanguageExtension());
			zxing.OnScanResult -= (result) => OnScanResult(result);
			BindingContextChanged -= (sender, e) => BaseCustomUPCOverlayPage_BindingContextChanged();
			overlay.FlashButtonClicked -= (sender, e) => Overlay_FlashButtonClicked();

			// Tap handlers are detached here; the next OnAppearing builds new recognizers through
			// SetupScanner.
			canceltapGestureRecognizer.Tapped -= CancelTapGestureRecognizer_Tapped;
			scantapGestureRecognizer.Tapped -= ScanTapGestureRecognizer_Tapped;
			helptapGestureRecognizer.Tapped -= HelpTapGestureRecognizer_Tapped;

			base.OnDisappearing();
		}

		protected override bool OnBackButtonPressed()
		{
			// Pops the root navigation when there is no root page or the menu used before the
			// camera was LOGOUT, and otherwise uses the default menu navigation; returning true
			// marks the back press as handled.
			if (_iAppContext.RootPage == null || CurrentUserSingleton.Instance.CurrentUser.MenuTypePriorToCamera == Enums.MenuType.LOGOUT)
			{
				_iAppContext.RootNavigation.PopAsync();
			}
			else
			{
				DefaultMenuNavigation();
			}
			return true;
		}

		private void Handle_OnFinish(object sender, EventArgs e)
		{		
			
			animationView.IsVisible = false;
			background4.IsVisible = false;

			// Rewinds the animation to near its start so a later replay starts from the beginning,
			// and the flag keeps the next setup from playing it automatically.
			animationView.Progress = .01f;

			DependencyService.Get<IConfiguration>().DisableUPCScanAnimation = true;
		}

	}
}
