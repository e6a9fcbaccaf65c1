/*
 * Builds the lesson list as tiles in code rather than markup, and rebuilds the whole list whenever
 * the view model's static OnListChange event fires. The page subscribes to that event when it gets
 * a binding context and when it appears, and unsubscribes when it disappears. The handler makes a
 * wrapping layout of tiles, one per lesson, and places it in a new scroll view. That scroll view
 * then replaces everything in BaseLayout on the main thread. Tapping a tile passes its lesson to
 * the view model's selection command.
 */
using System;
using System.Collections.ObjectModel;
using FFImageLoading.Forms;
using DalsaNor.Helpers;
using RALRIVEL.Models.Core;
using RALRIVEL.ViewModels;
using Xamarin.Forms;
using Constants = Config.BaseThemeManager;
using System.Threading.Tasks;
using DraviRia.Extensions;
using DraviRia.Extensions.Views;

namespace RALRIVEL.Views
{
	public partial class LessonsPage : ExtendedViews.BaseGradientContentPage
	{
	    /// <summary>
	    /// Holds the most recently built scroll view; each rebuild replaces it with a new one.
	    /// </summary>
	    private ScrollView scrollView;
		public LessonsPage(global::Interfaces.IAppContext iAppContext) : base(iAppContext)
		{
			InitializeComponent();
		    this.BindingContextChanged += (sender, e) =>
		    {
		        if (BindingContext != null)
		        {
		            // Removing the handler before adding it keeps exactly one subscription on the
		            // static event, so a later binding-context change cannot make one list change
		            // rebuild the page twice.
		            LessonsPageViewModel.OnListChange -= OnLessonsListChanged;
		            LessonsPageViewModel.OnListChange += OnLessonsListChanged;
		        }
		    };
		}

		/// <summary>
		/// Returns null when the binding context is not a LessonsPageViewModel, because it uses an
		/// "as" cast.
		/// </summary>
		public LessonsPageViewModel ViewModel =>
			BindingContext as RALRIVEL.ViewModels.LessonsPageViewModel;

	    private async void OnLessonsListChanged(ObservableCollection<LessonModel> lessions)
	    {
            // The awaited task completes only once the main thread has run the action queued in
            // BeginInvokeOnMainThreadAsync, so tile building starts after that point in the UI
            // queue.
            await BeginInvokeOnMainThreadAsync(lessions);

            WrapLayout wrapLayout = new WrapLayout
	        {
	            Padding = new Thickness(0, Device.OnPlatform(0, 0, 0), 0, 10),
	            Spacing = 10,
	            HorizontalOptions = LayoutOptions.Center,
	            VerticalOptions = LayoutOptions.Center
	        };

	        // A null list changes nothing on screen, while an empty list clears the current tiles.
	        if (lessions == null)
	        {
	            return;
	        }

	        if (lessions.Count == 0)
	        {
	            BaseLayout.Children.Clear();
	            return;
	        }

	        foreach (var lession in lessions)
	        {
	            // Both services are looked up again for every lesson; only the theme manager is
	            // used below.
	            var _themeManager = DependencyService.Get<global::Interfaces.IThemeManager>();
	            var config = DependencyService.Get<global::Interfaces.IConfiguration>();

	            var title = new Label
	            {
	                TextColor = _themeManager.TextFieldEntryTextColor,
	                VerticalOptions = LayoutOptions.Center,
	                HorizontalOptions = LayoutOptions.StartAndExpand,
	                LineBreakMode = LineBreakMode.WordWrap,
	                FontSize = ViewModel.FontSize,
	                FontFamily = _themeManager.FontFamilyMedium,
	                FontAttributes = FontAttributes.None,
	                Text = lession.Title,
	                VerticalTextAlignment = TextAlignment.Start,
	                MaxLines = 3,
	                Margin = new Thickness(2, 0, 2, 2)
	            };

	            // Every tile's image starts with the loading image as both placeholder and source.
	            // Results are cached for 30 days and downsampled to the view size, with no
	            // retries.
	            CachedImage cachedImage = new CachedImage
	            {
	                HorizontalOptions = LayoutOptions.FillAndExpand,
	                VerticalOptions = LayoutOptions.CenterAndExpand,
	                Aspect = Aspect.AspectFit,
	                CacheDuration = TimeSpan.FromDays(30),
	                DownsampleToViewSize = true,
	                RetryCount = 0,
	                RetryDelay = 250,
	                BitmapOptimizations = false,
	                Margin = new Thickness(0, 0, 0, 0),
	                LoadingPlaceholder = "loading.png",
	                Source = "loading.png"
	            };

	            // Only when LessonImage equals this literal does the view model fetch the image.
	            // The continuation then sets the tile's source from LessonImageSource on the main
	            // thread, whatever the outcome of the fetch.
	            if (lession.LessonImage.Equals("AA=="))
	            {
	                ViewModel.GetLessonImage(lession).ContinueWith((r) =>
	                {
	                    Device.BeginInvokeOnMainThread(() =>
	                    {
	                        cachedImage.Source = lession.LessonImageSource;
	                    });
	                });
	            }

	            var recommendedImage = new Image
	            {
	                Source = lession.RecommendedImageSource,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
	                VerticalOptions = LayoutOptions.StartAndExpand,
	                HeightRequest = 40,
	                WidthRequest = 50,
	                Aspect = Aspect.AspectFit
	            };

	            var imgCompletedLesson = new Image
	            {
                    Source = lession.LessonCompletedImageSource,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
	                VerticalOptions = LayoutOptions.StartAndExpand,
	                HeightRequest = 40,
	                WidthRequest = 50,
	                Aspect = Aspect.AspectFit
	            };

	            var pausedSlider = new Label
	            {
	                TextColor = Color.Blue,
	                VerticalOptions = LayoutOptions.CenterAndExpand,
	                HorizontalOptions = LayoutOptions.CenterAndExpand,
	                LineBreakMode = LineBreakMode.WordWrap,
	                FontSize = ViewModel.FontSize,
	                FontFamily = _themeManager.FontFamilyMedium,
	                FontAttributes = FontAttributes.None,
	                Text = ViewModel.TextLessonProgress,
	                BackgroundColor = Color.LawnGreen,
	                VerticalTextAlignment = TextAlignment.Start,
	                Margin = new Thickness(5, 0, 2, 0)
	            };

	            var btnResume = new Button()
	            {
	                HorizontalOptions = LayoutOptions.FillAndExpand, 
	                VerticalOptions = LayoutOptions.FillAndExpand,
	                BackgroundColor = Color.White,
	                Margin = new Thickness(0, 0, 0.0, -4),
	                Opacity = 1,
	                CornerRadius = (int)Constants.Size10D
	            };

	            var rounderCornerView = new RoundedCornerView
	            {
                    HorizontalOptions = LayoutOptions.FillAndExpand, 
	                VerticalOptions = LayoutOptions.FillAndExpand,
	                BorderWidth = 1,
	                BackGroundColor = _themeManager.FrameBackgroundColor,
	                RoundedCornerRadius = Constants.Size10D,
	                WidthRequest = 120,
	                HeightRequest = 120,
	                BorderColor = ViewModel.NavigationBarBackground
	            };

	            // The grid has three columns (10, star, 10) and five rows (auto, star, auto, auto,
	            // 50). In Children.Add(view, left, right, top, bottom) the right and bottom bounds
	            // are exclusive, so (0, 3, 0, 3) spans all columns and rows 0 to 2.
	            var grid = new Grid()
	            {
                    VerticalOptions = LayoutOptions.FillAndExpand, 
	                HorizontalOptions = LayoutOptions.FillAndExpand,
	                Padding = new Thickness(0, 0),
	                RowSpacing = 5,
	                ColumnSpacing = 5,
	                BackgroundColor = ViewModel.LessonCellBackgroundColor,
	                ColumnDefinitions = {
	                    new ColumnDefinition { Width = new GridLength (10) },
	                    new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) },
	                    new ColumnDefinition { Width = new GridLength (10) },
	                },

	                RowDefinitions = {
	                    new RowDefinition { Height = new GridLength (1, GridUnitType.Auto) },
	                    new RowDefinition { Height = new GridLength (1, GridUnitType.Star) },
	                    new RowDefinition { Height = new GridLength (1, GridUnitType.Auto) },
	                    new RowDefinition { Height = new GridLength (1, GridUnitType.Auto) },
	                    new RowDefinition { Height = new GridLength (50) },
	                }
	            };

	            rounderCornerView.Children.Add(grid);

	            // A lesson paused past its first slide with IsLessonCompleted "0" shows the
	            // progress label in row 2 and the title across rows 3 and 4. With "1" it gets the
	            // same layout as a lesson still at its first slide. Any other IsLessonCompleted
	            // value leaves the grid empty.
	            if (lession.FirstSlideID != lession.PausedSlideID)
	            {
	                if (lession.IsLessonCompleted == "0")
	                {
	                    grid.Children.Add(cachedImage, 0, 3, 0, 3);
	                    grid.Children.Add(pausedSlider, 0, 3, 2, 3);
	                    grid.Children.Add(title, 0, 3, 3, 5);
	                }
	                // check if lesson is completed
	                else if (lession.IsLessonCompleted == "1")
	                {
	                    grid.Children.Add(cachedImage, 0, 3, 0, 3);
	                    // The recommended and completed images share row 0; the one added later is
	                    // drawn on top.
	                    grid.Children.Add(recommendedImage, 0, 3, 0, 1);
	                    grid.Children.Add(imgCompletedLesson, 0, 3, 0, 1);
	                    // The title here spans columns 0 and 1 and rows 2 to 4, leaving the right
	                    // 10-unit column free.
	                    grid.Children.Add(title, 0, 2, 2, 5);
	                }
	            }
	            else
	            {
	                grid.Children.Add(cachedImage, 0, 3, 0, 3);
	                grid.Children.Add(recommendedImage, 0, 3, 0, 1);
	                grid.Children.Add(imgCompletedLesson, 0, 3, 0, 1);
	                grid.Children.Add(title, 0, 2, 2, 5);
	            }

	            btnResume.IsEnabled = false;
	            // Each tile is a 120 by 120 stack holding the rounded border view, which holds the
	            // grid.
	            StackLayout stackLayout = new StackLayout()
	            {
	                WidthRequest = 120,
                    HeightRequest = 120,
                    HorizontalOptions = LayoutOptions.FillAndExpand, 
	                VerticalOptions = LayoutOptions.FillAndExpand,
	                Padding = new Thickness(0, 0),
	                Spacing = 0
	            };
	          
	            stackLayout.Children.Add(rounderCornerView);
	            var tagGesture = new TapGestureRecognizer();
	            // The lesson rides on the recognizer as its command parameter, so the handler
	            // reads it back from TappedEventArgs. It does not capture the loop variable.
	            tagGesture.CommandParameter = lession;
	            tagGesture.Tapped += (sender, e) => {
	                var les = (LessonModel)((TappedEventArgs)e).Parameter;
	                ViewModel.LessonSelectedWithParameterCommand.Execute(les);
                };
                stackLayout.GestureRecognizers.Add(tagGesture);

	            wrapLayout.Children.Add(stackLayout);
	        }

	        scrollView =
	            new ScrollView
	            {
	                VerticalOptions = LayoutOptions.StartAndExpand,
	                HorizontalOptions = LayoutOptions.FillAndExpand,
	                Content = wrapLayout,
	                Padding = new Thickness(0, Device.OnPlatform(0, 0, 0), 0, 0)
	            };

	        // The busy flag is cleared before the new content is queued for display.
	        if (ViewModel != null)
	        {
	            ViewModel.IsLoadingLessonsBusy = false;
	        }

	        // The clear and the add run together in one queued action, so the old tiles are
	        // swapped for the new scroll view in a single main-thread step.
	        Device.BeginInvokeOnMainThread(() =>
	        {
	            BaseLayout.Children.Clear();
	            BaseLayout.Children.Add(scrollView);
	        });
	    }

	    /// <summary>
	    /// Completes its task from inside a main-thread action, which lets callers await the moment
	    /// the UI thread processes the queue. The list argument is not read.
	    /// </summary>
	    private Task BeginInvokeOnMainThreadAsync(ObservableCollection<LessonModel> lessions)
	    {
	        var tcs = new TaskCompletionSource<object>();

	        Device.BeginInvokeOnMainThread(() =>
	        {
	            try
	            {
	                tcs.SetResult(null);
	            }
	            catch (Exception ex)
	            {
	                tcs.SetException(ex);
	            }
	        });

	        return tcs.Task;
	    }
        
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Repeats the remove-then-add subscription so that a page shown again after
            // OnDisappearing gets list updates.
            if (BindingContext != null)
            {
                LessonsPageViewModel.OnListChange -= OnLessonsListChanged;
                LessonsPageViewModel.OnListChange += OnLessonsListChanged;
            }
        }

        protected override void OnDisappearing()
        {
            // Unsubscribing here stops a hidden page from rebuilding its tiles while another page
            // is in front.
            LessonsPageViewModel.OnListChange -= OnLessonsListChanged;
            base.OnDisappearing();
        }
        
        /// <summary>
        /// Returning true marks the back press as handled, so the platform does not also pop the
        /// page.
        /// </summary>
        protected override bool OnBackButtonPressed()
	    {
	        // With no signed-in user the root navigation stack is popped; otherwise the base
	        // class's menu navigation is used.
	        if (CurrentUserSingleton.Instance.CurrentUser == null)
	        {
	            _iAppContext.RootNavigation.PopAsync();
	        }
	        else
	        {
               base.DefaultMenuNavigation();
            }
	        return true;
        }
    }
}
