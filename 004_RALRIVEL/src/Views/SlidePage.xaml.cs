/*
 * Code-behind for a slide page that plays each slide's audio, image or video and slides its bottom
 * panels in and out. The view model raises static events for slide-type changes, play/pause and
 * reset. The page subscribes to them when it gets a binding context or appears, and drops them
 * when it disappears. It handles them by stopping the shared CrossMediaManager, resolving a path
 * through IHelper, and starting audio through CrossMediaManager or video through videoPlayer.
 * Position and status callbacks write progress strings back to the view model and set
 * IsAudioPlayingComplete at the end. OnSlideTypeChanged sets the contentType and tempURL fields
 * that the play/pause and position handlers read later, so a slide change has to come first.
 */
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.IO;

namespace RALRIVEL.Views
{
    using Autofac;

    using global::Interfaces;

    using MediaManager;
    using MediaManager.Player;

    using Services;


    using ViewModels;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Enums;

    using global::Config;

    using DraviRia.Extensions;


    using Rectangle = Xamarin.Forms.Rectangle;
    using SlideContentView = Views.SlideContentView;
    using SlideImageContentView = Views.SlideImageContentView;
    using ExtendedViews;

    /// <summary>
    /// Slide page.
    /// </summary>
    public partial class SlidePage : BaseGradientContentPage
    {

        #region Constant Fields
        const string VideoLink = "http://clips.vorwaerts-gmbh.de/big_buck_bunny.mp4";

        /// <summary>
        /// Target layouts for the visible panel. AnimateIn, AnimateOut and OnSizeAllocated
        /// overwrite them, but only the image-slide branches pass them to MainImage2.
        /// </summary>
        Rectangle expandedRect, detailsRect;

        /// <summary>
        /// Starts true, so the first tap runs AnimateIn. Handle_Tapped flips it after each tap, and
        /// OnSizeAllocated reads it to choose panel offsets without animation.
        /// </summary>
        bool isExpanded = true;

        bool isRefreshed;

        /// <summary>
        /// Built once in the constructor and kept in fields so OnAppearing and OnDisappearing
        /// subscribe and unsubscribe the same lambda. Converting the Invoke method group twice
        /// gives equal delegates, because delegate equality compares target and method.
        /// </summary>
        readonly Action<object, MediaManager.Media.MediaItemEventArgs> mediaItemFinishedHandler;
        readonly Action<object, MediaManager.Media.MediaItemFailedEventArgs> mediaItemFailedHandler;
        readonly Action<object, MediaManager.Playback.PositionChangedEventArgs> positionChangedHandler;

        /// <summary>
        /// The kind of media the current slide uses. OnPlayPauseChanged uses it to choose
        /// videoPlayer or CrossMediaManager, and the position handler ignores events until it is
        /// set.
        /// </summary>
        ContentType contentType;

        ContentType contentAudioType;

        /// <summary>
        /// The last audio or image path resolved by OnSlideTypeChanged. On Android,
        /// OnPlayPauseChanged plays it again.
        /// </summary>
        string tempURL;
        /// <summary>
        /// OnSlideTypeChanged has a parameter with this name that hides the field, so only the
        /// finished handler writes the field.
        /// </summary>
        string slideID;


        #endregion


        #region Private Properties
        /// <summary>
        /// Reads CrossMediaManager.Current.MediaPlayer on every access; the player is never cached.
        /// </summary>
        private IMediaPlayer player => CrossMediaManager.Current.MediaPlayer;

        #endregion
        #region Public Properties


        /// <summary>
        /// Gets or sets the video Url.
        /// </summary>
        /// <value>The video URL.</value>
        public string VideoUrl { private get; set; }
        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RALRIVEL.Views.SlidePage"/> class.
        /// </summary>
        /// <param name="iAppContext">I app context.</param>
        public SlidePage(IAppContext iAppContext) : base(iAppContext)
        {
            // Must run before anything touches videoPlayer, the frames or MainImage2, which it
            // creates from the XAML.
            InitializeComponent();

            // On item finished, copies the view model's current slide id into the field. It then
            // stops the manager and its player on the main thread, once per slide, because of the
            // IsAudioPlayingComplete guard.
            mediaItemFinishedHandler = ((sender, e) =>
            {
                // ViewModel is null until BindingContext is a SlidePageViewModel, and the id is
                // copied only when it is non-empty.
                if (ViewModel != null && !string.IsNullOrEmpty(ViewModel.CurrentSlideID))
                {
                    slideID = ViewModel.CurrentSlideID;
                }
                // Media events can arrive off the UI thread, and the view model properties changed
                // here are bound to the UI.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (!ViewModel.IsAudioPlayingComplete)
                    {
                        if (CrossMediaManager.Current != null)
                        {
                            await CrossMediaManager.Current.Stop();

                            if (CrossMediaManager.Current.MediaPlayer != null)
                            {
                                await CrossMediaManager.Current.MediaPlayer.Stop();
                            }
                        }
                        // Set after both stops, so later finish, fail or timer callbacks for the
                        // same slide skip the stop.
                        ViewModel.IsAudioPlayingComplete = true;
                    }
                });
            });
            // A failed item gets the same treatment as a finished one: playback stops and the
            // slide is marked complete.
            mediaItemFailedHandler = ((sender, e) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (!ViewModel.IsAudioPlayingComplete)
                    {
                        if (CrossMediaManager.Current != null)
                        {
                            await CrossMediaManager.Current.Stop();

                            if (CrossMediaManager.Current.MediaPlayer != null)
                            {
                                await CrossMediaManager.Current.MediaPlayer.Stop();
                            }
                        }
                        ViewModel.IsAudioPlayingComplete = true;
                    }
                });
            });
            // Turns each position tick into the view model's ProgressPercent and Duration strings.
            positionChangedHandler = ((sender, args) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Returns before reading any position while no slide type has set contentType.
                    if(contentType == null)
                    {
                        return;
                    }
                    // Skips ticks where duration or position is zero, which also keeps the
                    // division below from dividing by zero.
                    if (CrossMediaManager.Current.Duration != TimeSpan.Zero && CrossMediaManager.Current.Position != TimeSpan.Zero)
                    {
                        var duration = CrossMediaManager.Current.Duration.TotalMilliseconds;
                        var position = CrossMediaManager.Current.Position.TotalMilliseconds;
                        if (duration > 0)
                        {
                            // Example: position 30,000 ms of 120,000 ms gives 25. On iOS
                            // ProgressPercent becomes "25"; on other platforms it becomes "0.25".
                            var progressCal = position / duration * 100;
                            var progress = Device.RuntimePlatform == Device.iOS ? progressCal : progressCal / 100;
                            ViewModel.ProgressPercent = $"{(progress)}";
                            ViewModel.Duration = $"{duration}";
                            // This branch runs only when position is within 1e-7 ms of exactly 1
                            // ms. It stops the manager and its player, clears the queue and pins
                            // progress at "1.0".
                            if (Math.Abs(position - 1) < 0.0000001 && BindingContext != null)
                            {
                                if (CrossMediaManager.Current != null)
                                {
                                    await CrossMediaManager.Current.Stop();

                                    if (CrossMediaManager.Current.MediaPlayer != null)
                                    {
                                        await CrossMediaManager.Current.MediaPlayer.Stop();
                                    }

                                    if (CrossMediaManager.Current.Queue != null)
                                    {
                                        CrossMediaManager.Current.Queue.Clear();
                                    }
                                }
                                ViewModel.ProgressPercent = "1.0";
                                ViewModel.IsAudioPlayingComplete = true;
                            }
                        }
                    }
                });
            });

            // Re-wires the view model's static events each time a context arrives. Removing before
            // adding leaves one subscription per handler however often the context changes.
            // Because the events are static, the subscriptions outlive the page until
            // OnDisappearing removes them.
            BindingContextChanged += ((sender, e) =>
            {
                if (BindingContext != null)
                {
                    ViewModels.SlidePageViewModel.OnSlideTypeChange -= OnSlideTypeChanged;
                    ViewModels.SlidePageViewModel.OnSlideTypeChange += OnSlideTypeChanged;
                    ViewModels.SlidePageViewModel.OnPlayPauseChange -= OnPlayPauseChanged;
                    ViewModels.SlidePageViewModel.OnPlayPauseChange += OnPlayPauseChanged;
                    ViewModels.SlidePageViewModel.ResetPlayer -= OnResetPlayer;
                    ViewModels.SlidePageViewModel.ResetPlayer += OnResetPlayer;
                    videoPlayer.UpdateStatus -= OnPlayerStatusChanged;
                    videoPlayer.UpdateStatus += OnPlayerStatusChanged;
                }
            });

        }

        /// <summary>
        /// Runs on each videoPlayer status update. It clears the IsBusy flag set when the video
        /// source was assigned and writes position divided by duration as progress, so progress
        /// here ranges from 0 to 1 on every platform.
        /// </summary>
        private void OnPlayerStatusChanged(object sender, EventArgs e)
        {
            // Example: 59.5 s into a 60 s clip gives 0.9917, which is within 0.01 of 1, so the end
            // branch below runs.
            var duration = videoPlayer.Position.TotalMilliseconds / videoPlayer.Duration.TotalMilliseconds;

            if(ViewModel.IsBusy)
            {
                ViewModel.IsBusy = false;
            }

            ViewModel.ProgressPercent = $"{(videoPlayer.Position.TotalMilliseconds / videoPlayer.Duration.TotalMilliseconds)}";

            // IsAudioPlayingComplete keeps the end branch from running twice for one slide.
            if (Math.Abs(duration - 1) < 0.01 && BindingContext != null && !ViewModel.IsAudioPlayingComplete)
            {
                // Unsubscribes first, so ticks raised while stopping don't come back in. A later
                // video slide subscribes again.
                videoPlayer.UpdateStatus -= OnPlayerStatusChanged;

                ViewModel.ProgressPercent = "1.0";
                ViewModel.IsAudioPlayingComplete = true;
                videoPlayer.Stop();
                // Progress shows "1.0" only briefly before being reset to "0" for the next slide.
                ViewModel.ProgressPercent = "0";
            }
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Null whenever BindingContext is not a SlidePageViewModel. Most handlers below
        /// dereference it without a check, so they need the binding set before they run.
        /// </summary>
        public SlidePageViewModel ViewModel => BindingContext as SlidePageViewModel;
        #endregion



        /// <summary>
        /// With true, silences audio, detaches the video status handler, stops the video, zeroes
        /// progress and clears the video source. False does nothing.
        /// </summary>
        async void OnResetPlayer(bool isReset)
        {
            if (isReset)
            {
                if (CrossMediaManager.Current != null)
                {
                    await CrossMediaManager.Current.Stop();

                    if (CrossMediaManager.Current.MediaPlayer != null)
                    {
                        await CrossMediaManager.Current.MediaPlayer.Stop();
                    }

                    if (CrossMediaManager.Current.Queue != null)
                    {
                        CrossMediaManager.Current.Queue.Clear();
                    }
                }

                videoPlayer.UpdateStatus -= OnPlayerStatusChanged;
                if (videoPlayer != null)
                {
                    videoPlayer.Stop();
                }
                ViewModel.ProgressPercent = "0";

                // Clears the video, so a later video slide starts from a newly assigned source.
                videoPlayer.Source = null;
            }

        }

        /// <summary>
        /// Routes play or pause by contentType: VIDEO goes to videoPlayer, and every other type
        /// goes to CrossMediaManager.
        /// </summary>
        async void OnPlayPauseChanged(bool play)
        {
            if (contentType == null)
            {
                return;
            }
            if (contentType.Equals(ContentType.VIDEO))
            {
                if (play)
                {
                    if (videoPlayer != null)
                    {
                        videoPlayer.Play();
                    }
                }
                else
                {
                    if (videoPlayer != null)
                    {
                        videoPlayer.Pause();
                    }
                }
            }
            else
            {
                if (play)
                {


                    // On Android, play restarts the saved path, and only while the slide isn't
                    // complete. Other platforms resume the current item.
                    if (Device.RuntimePlatform == "Android")
                    {
                        if (CrossMediaManager.Current.MediaPlayer != null && !ViewModel.IsAudioPlayingComplete)
                        {
                            await CrossMediaManager.Current.Play(tempURL);
                        }
                    }
                    else
                    {
                        await CrossMediaManager.Current.Play();
                    }

                    playerStop = false;
                }
                else
                {
                    await CrossMediaManager.Current.MediaPlayer.Pause();

                }
            }
        }

        /// <summary>
        /// Reset to false on every slide change and after each play on a non-video slide.
        /// </summary>
        bool playerStop;

        /// <summary>
        /// Uses independent ifs, not else-if, so each check is made against slideType.Value. Each
        /// media branch stops CrossMediaManager and clears its queue before starting anything new,
        /// so the previous slide's audio stops first.
        /// </summary>
        void OnSlideTypeChanged(LessonSlideType slideType, string slideID, ListTextItemLists lists)
        {
            playerStop = false;

            // List-item slide: resolves the audio path by slide id, collapses the panel with
            // AnimateOut and plays the audio.
            if (slideType.Value == LessonSlideType.LISTITEMSLIDETYPE.Value)
            {
                var helper = DependencyService.Get<IHelper>();
                Device.BeginInvokeOnMainThread(async () =>
                {
                    contentType = ContentType.AUDIO;
                    var temp = helper.GetPath(LessonSlideType.LISTITEMSLIDETYPE, ContentType.AUDIO, slideID, false);
                    tempURL = temp;

                    if (CrossMediaManager.Current != null)
                    {
                        await CrossMediaManager.Current.Stop();

                        if (CrossMediaManager.Current.Queue != null)
                        {
                            CrossMediaManager.Current.Queue.Clear();
                        }
                    }

                    AnimateOut();
                    await CrossMediaManager.Current.Play(temp);

                    // Polls every 2 seconds. If the player is paused while the button shows
                    // "pause_on.png", the slide is treated as finished. Polling also stops once
                    // the slide is complete; returning true keeps the timer running.
                    Device.StartTimer(new TimeSpan(0, 0, 0, 2, 0), () =>
                    {
                        var currentLabel = ViewModel.PlayPauseImageString.Equals("pause_on.png") ? true : false;

                        if (CrossMediaManager.Current.State == MediaPlayerState.Paused && currentLabel)
                        {
                            ViewModel.ProgressPercent = "1.0";
                            ViewModel.IsAudioPlayingComplete = true;
                            return false;
                        }

                        if (ViewModel.IsAudioPlayingComplete)
                        {
                            return false;
                        }

                        return true;
                    });
                });
            }
            if (slideType.Value == LessonSlideType.IMAGESLIDETYPE.Value)
            {
                var helper = DependencyService.Get<IHelper>();

                // Image slide without audio: contentAudioType is set to AUDIO, and the image path
                // is played through the manager only when that type's Value prints as "0".
                if (ViewModel.IsSlideImageWithoutAudio)
                {
                    contentAudioType = ContentType.AUDIO;
                    var val = contentAudioType.Value.ToString();
                    if (val == "0")
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            contentType = ContentType.IMAGE;
                            var temp = helper.GetPath(LessonSlideType.IMAGESLIDETYPE, ContentType.IMAGE, slideID, false);
                            tempURL = temp;

                            if (CrossMediaManager.Current != null)
                            {
                                await CrossMediaManager.Current.Stop();

                                if (CrossMediaManager.Current.Queue != null)
                                {
                                    CrossMediaManager.Current.Queue.Clear();
                                }

                                await CrossMediaManager.Current.Play(temp);
                            }

                            // Marks the slide complete on every tick while
                            // IsSlideImageWithoutAudio stays true. The timer stops only once that
                            // flag turns false.
                            Device.StartTimer(new TimeSpan(0, 0, 0, 2, 0), () =>
                            {
                                if (ViewModel.IsSlideImageWithoutAudio)
                                {
                                    ViewModel.ProgressPercent = "1.0";
                                    ViewModel.IsAudioPlayingComplete = true;
                                    return true;
                                }

                                return false;
                            });
                        });
                    }
                }
                else
                {
                    // Image slide with audio: the path is resolved with the last argument true,
                    // and completion is polled the same way as for list-item slides.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        contentType = ContentType.AUDIO;
                        var temp1 = helper.GetPath(LessonSlideType.IMAGESLIDETYPE, ContentType.AUDIO, slideID, true);
                        tempURL = temp1;

                        if (CrossMediaManager.Current != null)
                        {
                            await CrossMediaManager.Current.Stop();

                            if (CrossMediaManager.Current.Queue != null)
                            {
                                CrossMediaManager.Current.Queue.Clear();
                            }

                            await CrossMediaManager.Current.Play(temp1);
                        }

                        Device.StartTimer(new TimeSpan(0, 0, 0, 2, 0), () =>
                        {
                            if (CrossMediaManager.Current.State == MediaPlayerState.Paused && ViewModel.PlayPauseImageString.Equals("pause_on.png"))
                            {
                                ViewModel.ProgressPercent = "1.0";
                                ViewModel.IsAudioPlayingComplete = true;
                                return false;
                            }

                            if (ViewModel.IsAudioPlayingComplete)
                            {
                                return false;
                            }

                            return true;
                        });
                    });
                }
            }
            if (slideType.Value == LessonSlideType.VIDEOSLIDETYPE.Value)
            {
                var helper = DependencyService.Get<IHelper>();
                // Set before the dispatch, so a play/pause that arrives right after routes to
                // videoPlayer.
                contentType = ContentType.VIDEO;

                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Resolved with an empty slide id; each ".mp4" is then replaced by
                    // "<CurrentSlideID>.mp4". Example: id "12" turns "/v/.mp4" into "/v/12.mp4".
                    var temp = helper.GetPath(LessonSlideType.VIDEOSLIDETYPE, ContentType.VIDEO, "", false);

                    if (CrossMediaManager.Current != null)
                    {
                        await CrossMediaManager.Current.Stop();

                        if (CrossMediaManager.Current.Queue != null)
                        {
                            CrossMediaManager.Current.Queue.Clear();
                        }
                    }

                    var currentSlide = $"{ViewModel.CurrentSlideID}.mp4";
                    temp = temp.Replace(".mp4", currentSlide);

                    if (temp != null)
                    {
                        // Stays true until the first status tick clears it in
                        // OnPlayerStatusChanged.
                        ViewModel.IsBusy = true;

                        videoPlayer.UpdateStatus -= OnPlayerStatusChanged;
                        videoPlayer.UpdateStatus += OnPlayerStatusChanged;

                        // Cleared first, and a new ResourceVideoSource is set only for a non-blank
                        // path, so a blank path leaves the player empty.
                        videoPlayer.Source = null;
                        if (!string.IsNullOrWhiteSpace(temp))
                        {
                            videoPlayer.Source = new ResourceVideoSource
                            {
                                Path = temp
                            };
                        }
                    }
                });
            }
            // External-link slides play nothing: audio is silenced, the slide is marked complete
            // at once and the panel is collapsed.
            if (slideType.Value == LessonSlideType.EXTERNALLINKSLIDETYPE.Value)
            {
                Device.BeginInvokeOnMainThread(async () =>
{
    if (CrossMediaManager.Current != null)
    {
        await CrossMediaManager.Current.Stop();

        if (CrossMediaManager.Current.Queue != null)
        {
            CrossMediaManager.Current.Queue.Clear();
        }
    }

    ViewModel.IsAudioPlayingComplete = true;
    AnimateOut();
});
            }
            // Question slides silence audio and collapse the panel but leave
            // IsAudioPlayingComplete unchanged.
            if (slideType.Value == LessonSlideType.QASLIDETYPE.Value)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (CrossMediaManager.Current != null)
                    {
                        await CrossMediaManager.Current.Stop();

                        if (CrossMediaManager.Current.Queue != null)
                        {
                            CrossMediaManager.Current.Queue.Clear();
                        }
                    }

                    AnimateOut();
                });
            }
        }

        /// <summary>
        /// Resumes the manager's player and starts the same 2-second paused-while-showing-pause
        /// check. Here the check stops only on that condition, not on completion.
        /// </summary>
        public async void voidPlay()
        {
            await CrossMediaManager.Current.MediaPlayer.Play();
            Device.StartTimer(new TimeSpan(0, 0, 0, 2, 0), () =>
            {
                if (CrossMediaManager.Current.State == MediaPlayerState.Paused && ViewModel.PlayPauseImageString.Equals("pause_on.png"))
                {
                    ViewModel.ProgressPercent = "1.0";
                    ViewModel.IsAudioPlayingComplete = true;
                    return false;
                }

                return true;
            });
        }

        /// <summary>
        /// These button handlers pass straight to whatever player CrossMediaManager holds at the
        /// time.
        /// </summary>
        void PlayClicked(object sender, EventArgs e)
        {
            player.Play();
        }
        void PauseClicked(object sender, EventArgs e)
        {
            player.Pause();
        }
       
        void StopClicked(object sender, EventArgs e)
        {
            if (player != null)
            {
                player.Stop();
            }
        }

        #region Overridden Methods
        /// <summary>
        /// With no current user, pops the root navigation. Otherwise it steps to the previous
        /// slide, or runs BackCommand on the first slide. Returning true stops the platform's
        /// default back handling.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (CurrentUserSingleton.Instance.CurrentUser == null)
            {
                _iAppContext.RootNavigation.PopAsync();
            }
            else
            {
                if (ViewModel.IsPreviousSlideAvailable)
                {
                    ViewModel.PreviousSlideCommand.Execute(null);
                }
                else
                {
                    ViewModel.BackCommand.Execute(null);
                }
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Collapses the first visible panel in the order list, image, external, question by moving
        /// its frame down by its own height. For image slides it also grows MainImage2 to
        /// expandedRect.
        /// </summary>
        void AnimateIn()
        {
            if (ViewModel.IsSlideListViewVisible)
            {
                detailsRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, 0);
                // Example: DeviceHeight 800 gives an expanded height of 720.
                expandedRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, BaseConfiguration.DeviceHeight - 80);
                BottomFrame.TranslateTo(0, BottomFrame.Height, 1200, Easing.SpringOut);
            }
            else if (ViewModel.IsSlideImageVisible)
            {

                detailsRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, BottomFrame2.Bounds.Top + 40);
                expandedRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, BaseConfiguration.DeviceHeight - 64);
                MainImage2.LayoutTo(expandedRect, 1200, Easing.SpringOut);
                BottomFrame2.TranslateTo(0, BottomFrame2.Height, 1200, Easing.SpringOut);
            }
            else if (ViewModel.IsSlideExternalVisible)
            {
                detailsRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, 0);
                expandedRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, BaseConfiguration.DeviceHeight - 64);
                BottomFrame4.TranslateTo(0, BottomFrame4.Height, 1200, Easing.SpringOut);
            }
            else if (ViewModel.IsSlideQuestionVisible)
            {
                detailsRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, 0);
                expandedRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, BaseConfiguration.DeviceHeight - 64);
                BottomFrame5.TranslateTo(0, BottomFrame5.Height, 1200, Easing.SpringOut);
            }
        }


        /// <summary>
        /// Reverses AnimateIn: the frame returns to translation 0, and for image slides MainImage2
        /// shrinks to detailsRect.
        /// </summary>
        void AnimateOut()
        {
            if (ViewModel.IsSlideListViewVisible)
            {
                BottomFrame.TranslateTo(0, 0, 1200, Easing.SpringOut);
                detailsRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, 0);
                expandedRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, BaseConfiguration.DeviceHeight - 80 - 100);
            }
            else if (ViewModel.IsSlideImageVisible)
            {

                // Tracks BottomFrame2's current top. Example: top at 500 gives a height of 540.
                detailsRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, BottomFrame2.Bounds.Top + 40);
                expandedRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, BaseConfiguration.DeviceHeight - 64);
                MainImage2.LayoutTo(detailsRect, 1200, Easing.SpringOut);
                BottomFrame2.TranslateTo(0, 0, 1200, Easing.SpringOut);
            }
            else if (ViewModel.IsSlideExternalVisible)
            {
                BottomFrame4.TranslateTo(0, 0, 1200, Easing.SpringOut);
                detailsRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, 0);
                expandedRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, BaseConfiguration.DeviceHeight - 64 - 100);
            }
            else if (ViewModel.IsSlideQuestionVisible)
            {
                BottomFrame5.TranslateTo(0, 0, 1200, Easing.SpringOut);
                detailsRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, 0);
                expandedRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, BaseConfiguration.DeviceHeight - 64 - 100);
            }
        }

        void ScrollDownEventAsync(object sender, EventArgs e)
        {
        }


        #region Overridden Methods
        /// <summary>
        /// Runs on each layout pass and reapplies positions without animation, choosing by
        /// isExpanded. When expanded, frames sit at translation 0 and the image at detailsRect.
        /// When collapsed, frames are pushed down by their height and the image uses expandedRect.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if (isExpanded)
            {
                if (ViewModel.IsSlideListViewVisible)
                {
                    detailsRect = new Rectangle(0, 0, width, 0);
                    // Example: height 800 gives 800 - 40 - 100 = 660.
                    expandedRect = new Rectangle(0, 0, width, height - 40 - 100);
                    BottomFrame.TranslationY = 0;
                }
                else if (ViewModel.IsSlideImageVisible)
                {
                    detailsRect = new Rectangle(0, 0, width, BottomFrame2.Bounds.Top + 40);
                    expandedRect = new Rectangle(0, 0, width, height - 20 - 40 - 100);
                    MainImage2.Layout(detailsRect);
                    BottomFrame2.TranslationY = 0;
                }
                else if (ViewModel.IsSlideExternalVisible)
                {
                    detailsRect = new Rectangle(0, 0, width, 0);
                    expandedRect = new Rectangle(0, 0, width, height - 20 - 40 - 100);
                    BottomFrame4.TranslationY = 0;
                }
                else if (ViewModel.IsSlideQuestionVisible)
                {
                    detailsRect = new Rectangle(0, 0, width, 0);
                    expandedRect = new Rectangle(0, 0, width, height - 20 - 40 - 100);
                    BottomFrame5.TranslationY = 0;
                }
            }
            else
            {
                if (ViewModel.IsSlideListViewVisible)
                {
                    detailsRect = new Rectangle(0, 0, width, 0);
                    expandedRect = new Rectangle(0, 0, width, height - 40 - 100);
                    BottomFrame.TranslationY = BottomFrame.Height;
                }
                else if (ViewModel.IsSlideImageVisible)
                {
                    detailsRect = new Rectangle(0, 0, width, BottomFrame2.Bounds.Top + 40);
                    // The collapsed image case leaves out the 100: height 800 gives 740.
                    expandedRect = new Rectangle(0, 0, width, height - 20 - 40);

                    MainImage2.Layout(expandedRect);
                    BottomFrame2.TranslationY = BottomFrame2.Height;
                }
                else if (ViewModel.IsSlideExternalVisible)
                {
                    detailsRect = new Rectangle(0, 0, width, 0);
                    expandedRect = new Rectangle(0, 0, width, height - 20 - 40 - 100);
                    BottomFrame4.TranslationY = BottomFrame4.Height;
                }
                else if (ViewModel.IsSlideQuestionVisible)
                {
                    detailsRect = new Rectangle(0, 0, width, 0);
                    expandedRect = new Rectangle(0, 0, width, height - 20 - 40 - 100);
                    BottomFrame5.TranslationY = BottomFrame5.Height;
                }
            }
        }

        #endregion

        #region General Events

        void SlideVideo_Tapped(object sender, EventArgs e)
        {
            ViewModel.VideoPlayCommand.Execute(null);
        }

        /// <summary>
        /// Toggles between collapsing and restoring the panel; the flag flips after the animation
        /// starts.
        /// </summary>
        void Handle_Tapped(object sender, EventArgs e)
        {
            if (isExpanded)
            {
                AnimateIn();
            }
            else
            {
                AnimateOut();
            }

            isExpanded = !isExpanded;
        }

        /// <summary>
        /// The view model loads the selected slide on the "Refresh" message it subscribes to, and
        /// clears the slide state and history on "Cleanup" when the page leaves the screen.
        /// </summary>
        protected override void OnAppearing()
        {
            // Removing before adding keeps one subscription per media event when the page appears
            // again.
            CrossMediaManager.Current.MediaItemFinished -= mediaItemFinishedHandler.Invoke;
            CrossMediaManager.Current.MediaItemFinished += mediaItemFinishedHandler.Invoke;
            CrossMediaManager.Current.MediaItemFailed -= mediaItemFailedHandler.Invoke;
            CrossMediaManager.Current.MediaItemFailed += mediaItemFailedHandler.Invoke;
            CrossMediaManager.Current.PositionChanged -= positionChangedHandler.Invoke;
            CrossMediaManager.Current.PositionChanged += positionChangedHandler.Invoke;
            // Without a binding yet, BindingContextChanged adds these when the context arrives.
            if (BindingContext != null)
            {
                ViewModels.SlidePageViewModel.OnSlideTypeChange -= OnSlideTypeChanged;
                ViewModels.SlidePageViewModel.OnSlideTypeChange += OnSlideTypeChanged;
                ViewModels.SlidePageViewModel.OnPlayPauseChange -= OnPlayPauseChanged;
                ViewModels.SlidePageViewModel.OnPlayPauseChange += OnPlayPauseChanged;
                ViewModels.SlidePageViewModel.ResetPlayer -= OnResetPlayer;
                ViewModels.SlidePageViewModel.ResetPlayer += OnResetPlayer;
            }
            base.OnAppearing();
            // Sent after the handlers are attached, so slide-type events raised by the reload
            // reach this page.
            MessagingCenter.Send("Refresh", "SlidePage", "");
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Stops playback before Cleanup is sent; ResetPlayer is async void, so this doesn't
            // wait for the stop.
            ResetPlayer();
            MessagingCenter.Send("Cleanup", "SlidePageCleanup", "");

            // Detaches every media and view-model handler so the static events stop calling this
            // page while it is off screen.
            CrossMediaManager.Current.MediaItemFinished -= mediaItemFinishedHandler.Invoke;
            CrossMediaManager.Current.MediaItemFailed -= mediaItemFailedHandler.Invoke;
            CrossMediaManager.Current.PositionChanged -= positionChangedHandler.Invoke;
            ViewModels.SlidePageViewModel.OnSlideTypeChange -= OnSlideTypeChanged;
            ViewModels.SlidePageViewModel.OnPlayPauseChange -= OnPlayPauseChanged;
            ViewModels.SlidePageViewModel.ResetPlayer -= OnResetPlayer;
        }

        /// <summary>
        /// Stops only the manager's MediaPlayer; the queue and videoPlayer are left as they are.
        /// </summary>
        private async void ResetPlayer()
        {
            if (CrossMediaManager.Current != null && CrossMediaManager.Current.MediaPlayer != null)
            {
                await CrossMediaManager.Current.MediaPlayer.Stop();
            }
        }


        #endregion

    }

}
