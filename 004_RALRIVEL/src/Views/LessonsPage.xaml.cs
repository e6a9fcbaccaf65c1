/*
 * Builds the lessons screen in code. When the view model raises its static list-change event, the
 * page turns each lesson into a tappable card inside a wrapping layout, puts that layout in a new
 * scroll view and swaps it into BaseLayout on the main thread. The handler is subscribed once a
 * binding context is set. Appearing and disappearing send messages that ask listeners to refresh
 * or clean up the list. Each card picks its badges and title position from the lesson's slide IDs
 * and completion flag, may load its picture later through the view model, and passes taps to the
 * view model's selection command.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Config;
using ExtendedViews;
using FFImageLoading.Forms;
using Interfaces;
using DraviRia.Extensions;
using DraviRia.Extensions.Views;
using DalsaNor;
using DalsaNor.Helpers;
using RALRIVEL.Extensions;
using RALRIVEL.Interfaces;
using RALRIVEL.Models.Core;
using RALRIVEL.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RALRIVEL.Views
{
    /// <summary>
    /// Class LessonsPage.
    /// Implements the <see cref="ExtendedViews.BaseGradientContentPage" />
    /// </summary>
    /// <seealso cref="ExtendedViews.BaseGradientContentPage" />
    public partial class LessonsPage : BaseGradientContentPage
    {
        /// <summary>
        /// A new instance replaces this on every list change, and only the latest one is placed
        /// into BaseLayout.
        /// </summary>
        private ScrollView scrollView;

        /// <summary>
        /// Initializes a new instance of the <see cref="LessonsPage" /> class.
        /// </summary>
        public LessonsPage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();

            // The subscription waits for a binding context because the card builder reads
            // ViewModel, which is BindingContext cast to LessonsPageViewModel.
            BindingContextChanged += (sender, e) =>
            {
                if (BindingContext != null)
                {

                    // OnListChange is reached through the type, so it is a static event. Removing
                    // the handler before adding it keeps a single subscription for this page even
                    // when the binding context is set more than once, so one list change builds
                    // the cards only once.
                    LessonsPageViewModel.OnListChange -= OnLessonsListChanged;
                    LessonsPageViewModel.OnListChange += OnLessonsListChanged;
                }
            };

        }

        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public LessonsPageViewModel ViewModel
        {
            // Yields null when the binding context is missing or of another type, because the as
            // cast does not throw.
            get { return BindingContext as LessonsPageViewModel; }
        }


        /// <summary>
        /// Called when [lessons list changed].
        /// </summary>
        /// <param name="lessions">The lessions.</param>
        private async void OnLessonsListChanged(ObservableCollection<LessonModel> lessions)
        {
            // Waits until a callback queued on the main thread has run, so the cards are built
            // only after that turn of the main-thread queue.
            await BeginInvokeOnMainThreadAsync(lessions);

            var wrapLayout = new WrapLayout()
            {
                Spacing = 10,
                Padding = new Thickness(0, Device.OnPlatform(0, 0, 0), 0, 10),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };

            // A null list leaves whatever is on screen untouched, while an empty list clears
            // BaseLayout.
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
                var themeManager = DependencyService.Get<IThemeManager>();
                var config = DependencyService.Get<IConfiguration>();
                // The title wraps by word and stops at three lines. Its font size comes from the
                // view model, so every card uses the same size.
                var _titleLabel = new Label
                {
                    TextColor = themeManager.TextFieldEntryTextColor,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    LineBreakMode = LineBreakMode.WordWrap,
                    FontSize = ViewModel.FontSize,
                    FontFamily = themeManager.FontFamilyMedium,
                    FontAttributes = FontAttributes.None,
                    Text = lession.Title,
                    VerticalTextAlignment = TextAlignment.Start,
                    MaxLines = 3,
                    Margin = new Thickness(2, 0, 2, 2),
                };

                // The image shows loading.png first. With RetryCount 0, a failed load goes
                // straight to placeholder.png. Images are cached for 30 days and downsampled to
                // the view's size.
                CachedImage _lessonImage = new CachedImage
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
                    ErrorPlaceholder = "placeholder.png",
                    LoadingPlaceholder = "loading.png",
                    Source = "loading.png"
                };

                // Only lessons whose LessonImage holds exactly this value fetch their picture
                // through the view model. The continuation may run off the main thread, so the
                // Source assignment is queued back onto it. ContinueWith without options runs
                // after failure too, so the source is set either way.
                if (lession.LessonImage == "AA==")
                {
                    ViewModel.GetLessonImage(lession).ContinueWith(r =>
                    {
                        Device.BeginInvokeOnMainThread(() => _lessonImage.Source = lession.LessonImageSource);
                    });
                }

                var _recommendedImage = new Image
                {
                    Source = lession.RecommendedImageSource,
                    HeightRequest = 40,
                    WidthRequest = 50,
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };

                var _imageLessonCompleted = new Image
                {
                    Source = lession.LessonCompletedImageSource,
                    HeightRequest = 40,
                    WidthRequest = 50,
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };

                // An "es" screen language adds the _es suffix, giving LessonInProgress_es.png. Any
                // other language gives LessonInProgress.png.
                var _imageLessonInProgress = new Image
                {
                    Source = $"LessonInProgress{(CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage == "es" ? "_es" : "")}.png",
                    HeightRequest = 40,
                    WidthRequest = 50,
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };

                var _frame = new Button
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.White,
                    Margin = new Thickness(0, 0, 0, -4),
                    Opacity = 1.0,
                    CornerRadius = (int)BaseThemeManager.Size10D,
                };

                // A rounded border of 120 by 120 holds the card grid and is outlined in the
                // navigation bar colour.
                var _webBorder = new RoundedCornerView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BorderWidth = 1,
                    WidthRequest = 120,
                    HeightRequest = 120,
                    BorderColor = ViewModel.NavigationBarBackground,
                    BackGroundColor = themeManager.FrameBackgroundColor,
                    RoundedCornerRadius = BaseThemeManager.Size10D,
                };

                // The grid has three columns (10, star, 10) and five rows (auto, star, auto, auto,
                // 50). The image spans rows 0 to 2 across all columns. Badges are added later in
                // row 0, so they draw on top of it.
                var _topGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0, 0),
                    RowSpacing = 5,
                    ColumnSpacing = 5,
                    BackgroundColor = ViewModel.LessonCellBackgroundColor,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(10) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)},
                        new ColumnDefinition { Width = new GridLength(10) },
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) },
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) },
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) },
                        new RowDefinition { Height = new GridLength(50) },

                    },
                };

                _webBorder.Children.Add(_topGrid);

                // A paused slide that differs from the first slide marks a started lesson, and
                // only then is the completion flag read. If a started lesson's flag is neither "0"
                // nor "1", the grid gets no children and the card shows only its border.
                if (lession.FirstSlideID != lession.PausedSlideID)
                {
                    // In progress: the in-progress badge overlays the image, and the title takes
                    // rows 3 and 4 across all three columns.
                    if (lession.IsLessonCompleted == "0")
                    {
                        _topGrid.Children.Add(_lessonImage, 0, 0);
                        Grid.SetRowSpan(_lessonImage, 3);
                        Grid.SetColumnSpan(_lessonImage, 3);

                        _topGrid.Children.Add(_imageLessonInProgress, 0, 0);
                        Grid.SetRowSpan(_imageLessonInProgress, 1);
                        Grid.SetColumnSpan(_imageLessonInProgress, 3);

                        _topGrid.Children.Add(_titleLabel, 0, 3);
                        Grid.SetRowSpan(_titleLabel, 2);
                        Grid.SetColumnSpan(_titleLabel, 3);
                    }
                    else if (lession.IsLessonCompleted == "1")
                    {
                        // Completed: the recommended and completed badges share row 0, and the
                        // completed badge is drawn last. The title starts at row 2 and spans rows
                        // 2 to 4 in columns 0 and 1.
                        _topGrid.Children.Add(_lessonImage, 0, 0);
                        Grid.SetRowSpan(_lessonImage, 3);
                        Grid.SetColumnSpan(_lessonImage, 3);

                        _topGrid.Children.Add(_recommendedImage, 0, 0);
                        Grid.SetRowSpan(_recommendedImage, 1);
                        Grid.SetColumnSpan(_recommendedImage, 3);

                        _topGrid.Children.Add(_imageLessonCompleted, 0, 0);
                        Grid.SetRowSpan(_imageLessonCompleted, 1);
                        Grid.SetColumnSpan(_imageLessonCompleted, 3);

                        _topGrid.Children.Add(_titleLabel, 0, 2);
                        Grid.SetRowSpan(_titleLabel, 3);
                        Grid.SetColumnSpan(_titleLabel, 2);
                    }
                }
                else
                {
                    // An unstarted lesson gets the same layout as a completed one. What its badges
                    // show depends on the image sources the lesson supplies.
                    _topGrid.Children.Add(_lessonImage, 0, 0);
                    Grid.SetRowSpan(_lessonImage, 3);
                    Grid.SetColumnSpan(_lessonImage, 3);

                    _topGrid.Children.Add(_recommendedImage, 0, 0);
                    Grid.SetRowSpan(_recommendedImage, 1);
                    Grid.SetColumnSpan(_recommendedImage, 3);

                    _topGrid.Children.Add(_imageLessonCompleted, 0, 0);
                    Grid.SetRowSpan(_imageLessonCompleted, 1);
                    Grid.SetColumnSpan(_imageLessonCompleted, 3);

                    _topGrid.Children.Add(_titleLabel, 0, 2);
                    Grid.SetRowSpan(_titleLabel, 3);
                    Grid.SetColumnSpan(_titleLabel, 2);
                }

                _frame.IsEnabled = false;

                // The tap recognizer is attached to this wrapper, so a tap anywhere on the 120 by
                // 120 card counts as selecting it.
                var _webBorderMaster = new StackLayout
                {
                    WidthRequest = 120,
                    HeightRequest = 120,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0, 0),
                    Spacing = 0,
                    Children =
                    {
                        _webBorder
                    }
                };

                var tapRecognizer = new TapGestureRecognizer();
                // Each recognizer carries its own lesson as the command parameter. The handler
                // reads the lesson from the event arguments instead of from the loop.
                tapRecognizer.CommandParameter = lession;

                tapRecognizer.Tapped += (sender, e) =>
                        {
                            // Parameter is cast back to LessonModel and handed to the view model's
                            // selection command.
                            LessonModel modelSelected = (LessonModel)((TappedEventArgs)e).Parameter;
                            ViewModel.LessonSelectedWithParameterCommand.Execute(modelSelected);
                        };

                _webBorderMaster.GestureRecognizers.Add(tapRecognizer);
                wrapLayout.Children.Add(_webBorderMaster);
            }

            // The scroll view holding every card is finished before it is attached, so the screen
            // changes in a single step.
            scrollView = new ScrollView
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, Device.OnPlatform(0, 0, 0), 0, 0),
                Content = wrapLayout,
            };

            // The busy flag is cleared once all cards exist, before they are attached to the page.
            if (ViewModel != null)
            {
                ViewModel.IsLoadingLessonsBusy = false;
            }

            // Removing the old content and adding the new scroll view run in one main-thread
            // action, so they happen together.
            Device.BeginInvokeOnMainThread(() =>
            {
                BaseLayout.Children.Clear();
                BaseLayout.Children.Add(scrollView);
            });
        }

        /// <summary>
        /// Begin invoking on main thread as an asynchronous operation.
        /// </summary>
        /// <returns>A Task representing the asynchronous operation.</returns>
        private Task BeginInvokeOnMainThreadAsync(ObservableCollection<LessonModel> lessions)
        {
            // The task completes only when the queued action runs on the main thread. That action
            // only sets the result, so awaiting the task just waits for that turn.
            var tcs = new TaskCompletionSource<object>();

            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    tcs.SetResult(null);
                }
                catch (Exception exc)
                {
                    tcs.SetException(exc);
                }
            });

            return tcs.Task;
        }

        /// <summary>
        /// The view model reloads the lessons on the "Refresh" message it subscribes to, and
        /// clears them on "Cleanup" when the page leaves the screen.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The sender is the string "Refresh", the message name is "LessonsPage" and the
            // argument is an empty string. A subscriber must use string for both the sender and
            // argument types to receive it.
            MessagingCenter.Send("Refresh", "LessonsPage", "");
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Same shape as the appearing message: the sender is "Cleanup" and the message name is
            // "LessonsPageCleanup".
            MessagingCenter.Send("Cleanup", "LessonsPageCleanup", "");
        }

        /// <summary>
        /// Calls when a size allocation is made
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        protected override void OnSizeAllocated(double width, double height)
        {
            // Adds nothing beyond the base class's size handling.
            base.OnSizeAllocated(width, height);
        }

        /// <summary>
        /// Called when [back button pressed].
        /// </summary>
        /// <returns><c>true</c> if work is done success fully else false</returns>
        protected override bool OnBackButtonPressed()
        {
            // With no current user, the page is popped from the root navigation stack. Otherwise
            // the base menu navigation runs.
            if (CurrentUserSingleton.Instance.CurrentUser == null)
            {
              _iAppContext.RootNavigation.PopAsync();
            }
            else
            {
                base.DefaultMenuNavigation();
            }

            // Returning true marks the back press as handled, so the platform's default back
            // behaviour does not run.
            return true;
        }
    }
}
