/*
 * Drives media playback for the slide screen and feeds playback progress back into the view model
 * as ProgressPercent, Duration and IsAudioPlayingComplete. Static events on SlidePageViewModel
 * tell the page which slide type to load, when to play or pause and when to reset. Audio and image
 * media go through the global CrossMediaManager, whose finished, failed and progress events are
 * attached in OnAppearing and detached in OnDisappearing. Video goes through the page's
 * videoPlayer, whose UpdateStatus event reports progress. A shared isExpanded flag picks one of
 * two layouts for the bottom frames and main image; OnSizeAllocated computes it and AnimateIn and
 * AnimateOut animate it.
 */
using Config;
using Enums;
using Interfaces;
using Plugin.MediaManager;
using Plugin.MediaManager.Abstractions.EventArguments;
using Services;
using System;
using DraviRia.Extensions;
using RALRIVEL.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;
#pragma warning disable CA1001
namespace RALRIVEL.Views
{
    public partial class SlidePage : ExtendedViews.BaseGradientContentPage
    {
        #region Fields
        // Variables
        private const string VideoLink = "http://clips.vorwaerts-gmbh.de/big_buck_bunny.mp4";
        /// <summary>
        /// Starts true, so the first OnSizeAllocated uses the details layout, with bottom frames at
        /// TranslationY 0. Handle_Tapped flips it after each animation.
        /// </summary>
        private bool isExpanded = true;
        /// <summary>
        /// Full-height target rectangle for the main image. It is recomputed by OnSizeAllocated,
        /// AnimateIn and AnimateOut from the current width, height and configuration constants.
        /// </summary>
        private Rectangle expandedRect;
        private Rectangle detailsRect;
        private bool isRefreshed;
        /// <summary>
        /// Null until OnSlideTypeChanged assigns it. The progress handler and OnPlayPauseChanged
        /// return early while it is null, so nothing reacts before the first slide is loaded. VIDEO
        /// routes play and pause to videoPlayer; any other value routes them to CrossMediaManager.
        /// </summary>
        private ContentType contentType;
        private ContentType contentAudioType;
        /// <summary>
        /// Path of the last audio or image file started by OnSlideTypeChanged. On Android,
        /// OnPlayPauseChanged plays it again by URL.
        /// </summary>
        private string tempURL;
        private string slideID;
        private bool playerStop;
        /// <summary>
        /// The three handlers are built once and kept in readonly fields. Each += and -= uses
        /// Handler.Invoke, and delegate equality compares target and method, so a later -= removes
        /// the subscription that an earlier += added.
        /// </summary>
        private readonly Action<object, MediaFinishedEventArgs> mediaFinishedHandler;
        private readonly Action<object, MediaFailedEventArgs> mediaFailedHandler;
        private readonly Action<object, PlayingChangedEventArgs> playingChangedHandler;

        #endregion
        /// <summary>
        /// Read on every access, so it always reflects the current CrossMediaManager instance
        /// rather than a cached controller.
        /// </summary>
        private Plugin.MediaManager.Abstractions.IPlaybackController PlaybackController => CrossMediaManager.Current.PlaybackController;

        /// <summary>
        /// Gets or sets the video source
        /// </summary>
        public string VideoUrl { private get; set; }


        /// <summary>
        /// Besides building the three media callbacks, the constructor subscribes to
        /// BindingContextChanged. The slide events and the video status event are attached there as
        /// soon as a non-null context arrives, which can happen before OnAppearing.
        /// </summary>
        public SlidePage(Interfaces.IAppContext iAppContext): base(iAppContext)
        {
            InitializeComponent();

            // The CrossMediaManager events are global; these lambdas are created once per page
            // instance and attached only while the page is on screen.
            mediaFinishedHandler = (sender, e) =>
            {
                // Records the slide whose media just finished, but only when the view model has a
                // non-empty current slide ID.
                if (ViewModel != null && !string.IsNullOrEmpty(ViewModel.CurrentSlideID))
                {
                    slideID = ViewModel.CurrentSlideID;
                }

                // CrossMediaManager can raise its events off the UI thread, so all view model
                // updates are marshalled to the main thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The IsAudioPlayingComplete guard makes completion happen once. A finished
                    // event that arrives after a timer or progress handler has already set the
                    // flag does not stop the player again.
                    if (!ViewModel.IsAudioPlayingComplete)
                    {
                        if (CrossMediaManager.Current != null)
                        {
                            await CrossMediaManager.Current.Stop();

                            if (CrossMediaManager.Current.PlaybackController != null)
                            {
                                await CrossMediaManager.Current.PlaybackController.Stop();
                            }
                        }

                        ViewModel.IsAudioPlayingComplete = true;
                    }
                });
            };

            // Handles a failure the same way as a normal finish: playback is stopped and the slide
            // is marked complete, so the user is not held on a slide whose media cannot play.
            mediaFailedHandler = (sender, e) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (!ViewModel.IsAudioPlayingComplete)
                    {
                        if (CrossMediaManager.Current != null)
                        {
                            await CrossMediaManager.Current.Stop();

                            if (CrossMediaManager.Current.PlaybackController != null)
                            {
                                await CrossMediaManager.Current.PlaybackController.Stop();
                            }
                        }

                        ViewModel.IsAudioPlayingComplete = true;
                    }
                });
            };

            // Mirrors CrossMediaManager progress into the view model. When progress reaches 1 it
            // stops playback, clears the queue and marks the slide complete.
            playingChangedHandler = (sender, args) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Progress events can arrive before any slide has been loaded. In that case
                    // nothing is shown.
                    if (contentType == null )
                    {
                        return;
                    }

                    // Normalises progress to the range 0 to 1. iOS already reports a fraction,
                    // while other platforms are divided by 100; for example, 50 becomes 0.5.
                    var per = Device.RuntimePlatform == Device.iOS ? args.Progress : args.Progress / 100;
                    var pos = args.Position;
                    ViewModel.ProgressPercent = $"{per}";
                    ViewModel.Duration = $"{pos}";

                    // The tolerance of 1e-7 treats a value like 0.99999999 as finished.
                    // BindingContext must still be set, because the page may have lost its view
                    // model.
                    if ( Math.Abs(per- 1) < 0.0000001 && BindingContext != null )
                    {
                        if (CrossMediaManager.Current != null)
                        {
                            await CrossMediaManager.Current.Stop();

                            if (CrossMediaManager.Current.PlaybackController != null)
                            {
                                await CrossMediaManager.Current.PlaybackController.Stop();
                            }

                            if (CrossMediaManager.Current.MediaQueue != null)
                            {
                                CrossMediaManager.Current.MediaQueue.Clear();
                            }
                        }

                        // Set explicitly to "1.0" so the bound progress display shows full
                        // completion whatever the last raw value was.
                        ViewModel.ProgressPercent = "1.0";
                        ViewModel.IsAudioPlayingComplete = true;
                    }
                });
            };

            //Attach slide types changed event handlers
            this.BindingContextChanged += (sender, e) =>
            {
                //Attach event handlers
                if (this.BindingContext != null)
                {
                    // The events are static on SlidePageViewModel and outlive the page. Removing
                    // each handler before adding it keeps repeated context changes from attaching
                    // it twice.
                    SlidePageViewModel.OnSlideTypeChange -= OnSlideTypeChanged;
                    SlidePageViewModel.OnSlideTypeChange += OnSlideTypeChanged;

                    SlidePageViewModel.OnPlayPauseChange -= OnPlayPauseChanged;
                    SlidePageViewModel.OnPlayPauseChange += OnPlayPauseChanged;

                    SlidePageViewModel.ResetPlayer -= OnResetPlayer;
                    SlidePageViewModel.ResetPlayer += OnResetPlayer;

                    // Progress for video slides comes from videoPlayer's UpdateStatus rather than
                    // from CrossMediaManager.
                    this.videoPlayer.UpdateStatus -= OnPlayerStatusChanged;
                    this.videoPlayer.UpdateStatus += OnPlayerStatusChanged;
                }
            };
        }



        /// <summary>
        /// Converts the video position into a fraction of its duration for ProgressPercent and ends
        /// the slide once it is nearly done.
        /// </summary>
        private void OnPlayerStatusChanged(object sender, EventArgs e)
        {
            // Double division: for a zero duration this gives NaN or infinity, and then the
            // completion check below is false. For example, 99.5 s of 100 s gives 0.995.
            double per = this.videoPlayer.Position.TotalMilliseconds / this.videoPlayer.Duration.TotalMilliseconds;

            // The first status update after a video source is set clears the busy state that the
            // video branch of OnSlideTypeChanged turned on.
            if (ViewModel.IsBusy == true)
            {
                ViewModel.IsBusy = false;
            }

            ViewModel.ProgressPercent = $"{this.videoPlayer.Position.TotalMilliseconds / this.videoPlayer.Duration.TotalMilliseconds}";

            // A 1% tolerance, so 0.995 counts as finished. The IsAudioPlayingComplete check stops
            // this block from running twice when several updates arrive near the end.
            if (Math.Abs(per - 1) < 0.01 && BindingContext != null && !ViewModel.IsAudioPlayingComplete)
            {
                // Detached before stopping, so status updates raised by Stop do not re-enter this
                // method. The video branch of OnSlideTypeChanged attaches it again for the next
                // video.
                this.videoPlayer.UpdateStatus -= OnPlayerStatusChanged;

                ViewModel.ProgressPercent = "1.0";
                ViewModel.IsAudioPlayingComplete = true;
                videoPlayer.Stop();

                // After the "1.0" completion value, progress is reset to "0" so the display is
                // ready for the next slide.
                ViewModel.ProgressPercent = "0";
            }
        }

        /// <summary>
        /// Null whenever BindingContext is not a SlidePageViewModel. Most handlers dereference it
        /// directly, so they assume a bound view model.
        /// </summary>
        public SlidePageViewModel ViewModel => BindingContext as SlidePageViewModel;

        /// <summary>
        /// Raised by the view model. It stops both the CrossMediaManager playback and the video
        /// player and clears their queued or loaded media, so the next slide starts from an empty
        /// player.
        /// </summary>
        private async void OnResetPlayer(bool isReset)
        {
            if (isReset)
            {
                if (CrossMediaManager.Current != null)
                {
                    await CrossMediaManager.Current.Stop();

                    if (CrossMediaManager.Current.PlaybackController != null)
                    {
                        await CrossMediaManager.Current.PlaybackController.Stop();
                    }

                    if (CrossMediaManager.Current.MediaQueue != null)
                    {
                        CrossMediaManager.Current.MediaQueue.Clear();
                    }
                }

                // Detaching UpdateStatus first keeps the Stop below, and the null Source that
                // follows, from reporting progress into the view model.
                this.videoPlayer.UpdateStatus -= OnPlayerStatusChanged;

                if (videoPlayer != null)
                {
                    videoPlayer.Stop();
                }

                ViewModel.ProgressPercent = "0";
                // Clearing Source unloads the video. The video branch of OnSlideTypeChanged sets
                // Source to null before assigning a new one for the same reason.
                this.videoPlayer.Source = null;

            }
        }

        /// <summary>
        /// Routes play and pause from the view model to whichever player the current slide type
        /// uses, as recorded in contentType.
        /// </summary>
        private async void OnPlayPauseChanged(bool play)
        {
            if (contentType == null)
            {
                return;
            }

            // VIDEO slides use the page's videoPlayer; audio and image slides use
            // CrossMediaManager.
            if ( contentType.Equals(Enums.ContentType.VIDEO))
            {
                if (play)
                {
                    if (this.videoPlayer != null)
                    {
                        this.videoPlayer.Play();
                    }
                }
                else
                {
                    if (this.videoPlayer != null)
                    {
                        this.videoPlayer.Pause();
                    }
                }

            }
            else
            {
                if (play)
                {

                    // On Android, play is done by starting tempURL again as audio, and only while
                    // the slide is not complete. Other platforms call Play without a URL on the
                    // already loaded media.
                    if (Device.RuntimePlatform == "Android")
                    {
                        if (CrossMediaManager.Current.PlaybackController != null)
                        {
                            if (!ViewModel.IsAudioPlayingComplete)
                            {
                                await CrossMediaManager.Current.Play(tempURL, Plugin.MediaManager.Abstractions.Enums.MediaFileType.Audio);
                            }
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
                    // The pause path has no platform split and pauses through the playback
                    // controller.
                    await CrossMediaManager.Current.PlaybackController.Pause();
                }
            }
        }

        /// <summary>
        /// Reacts to the view model's slide change. The slide type is compared by Value against
        /// each known LessonSlideType, and the matching branch loads that slide's media. Every
        /// branch that touches media first stops CrossMediaManager and clears its queue, so audio
        /// from the previous slide does not keep playing or stay queued ahead of the new file.
        /// </summary>
        private void OnSlideTypeChanged(LessonSlideType slideType, string slideID, ListTextItemLists lists)
        {
            // A new slide always begins with playerStop cleared.
            playerStop = false;

            //Handle list item slides
            if (slideType.Value == LessonSlideType.LISTITEMSLIDETYPE.Value)
            {
                IHelper helper;
                helper = DependencyService.Get<IHelper>();

                // The media work runs on the main thread. contentType and tempURL are therefore
                // set only when this queued block runs, not when the event is raised.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    contentType = ContentType.AUDIO;
                    string path = helper.GetPath(LessonSlideType.LISTITEMSLIDETYPE, ContentType.AUDIO, slideID);
                    tempURL = path;

                    if (CrossMediaManager.Current != null)
                    {
                        await CrossMediaManager.Current.Stop();

                        if (CrossMediaManager.Current.MediaQueue != null)
                        {
                            CrossMediaManager.Current.MediaQueue.Clear();
                        }
                    }

                    // Moves the list slide's bottom frame back into view before its audio starts.
                    AnimateOut();

                    // The file path comes from IHelper.GetPath for the list slide type, audio
                    // content and the slide ID passed with the event.
                    await CrossMediaManager.Current.Play(path, Plugin.MediaManager.Abstractions.Enums.MediaFileType.Audio);

                    // Device.StartTimer repeats every 2 seconds while the callback returns true.
                    // Polling here catches an end of audio that no event reports.
                    Device.StartTimer(TimeSpan.FromSeconds(2), () =>
                    {
                        // A paused audio player while the view model shows "pause_on.png" is taken
                        // as the end of the audio. The slide is then marked complete and the timer
                        // stops.
                        if (CrossMediaManager.Current.AudioPlayer.Status == Plugin.MediaManager.Abstractions.Enums.MediaPlayerStatus.Paused && ViewModel.PlayPauseImageString.Equals("pause_on.png"))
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

            //Handle image slides
            if (slideType.Value == LessonSlideType.IMAGESLIDETYPE.Value)
            {
                IHelper helper;
                helper = DependencyService.Get<IHelper>();

                // An image slide with IsSlideImageWithoutAudio plays the image path through
                // CrossMediaManager. Otherwise it plays the slide's audio file.
                if( ViewModel.IsSlideImageWithoutAudio)
                {
                    contentAudioType = ContentType.AUDIO;

                    // This inner branch runs only when the Value of ContentType.AUDIO, converted
                    // to a string, equals "0".
                    if (contentAudioType.Value.ToString() == "0")
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            contentType = ContentType.IMAGE;
                            string path = helper.GetPath(LessonSlideType.IMAGESLIDETYPE, ContentType.IMAGE, slideID);
                            tempURL = path;

                            if (CrossMediaManager.Current != null)
                            {
                                await CrossMediaManager.Current.Stop();

                                if (CrossMediaManager.Current.MediaQueue != null)
                                {
                                    CrossMediaManager.Current.MediaQueue.Clear();
                                }

                                await CrossMediaManager.Current.Play(path);
                            }

                            // This timer marks the slide complete every 2 seconds for as long as
                            // IsSlideImageWithoutAudio stays true. It stops once that flag becomes
                            // false.
                            Device.StartTimer(TimeSpan.FromSeconds(2), () =>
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
                    // Image slides with audio follow the same flow as list slides. GetPath is
                    // called with an extra true argument, and the audio is played only when
                    // CrossMediaManager exists.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        contentType = ContentType.AUDIO;
                        string path = helper.GetPath(LessonSlideType.IMAGESLIDETYPE, ContentType.AUDIO, slideID, true);
                        tempURL = path;

                        if (CrossMediaManager.Current != null)
                        {
                            await CrossMediaManager.Current.Stop();

                            if (CrossMediaManager.Current.MediaQueue != null)
                            {
                                CrossMediaManager.Current.MediaQueue.Clear();
                            }

                            await CrossMediaManager.Current.Play(path, Plugin.MediaManager.Abstractions.Enums.MediaFileType.Audio);
                        }

                        // The same 2-second polling as the list branch. It ends on the paused
                        // "pause_on.png" state or once the slide is already complete.
                        Device.StartTimer(TimeSpan.FromSeconds(2), () =>
                        {
                            if (CrossMediaManager.Current.AudioPlayer.Status == Plugin.MediaManager.Abstractions.Enums.MediaPlayerStatus.Paused && ViewModel.PlayPauseImageString.Equals("pause_on.png"))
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


            //Handle video slides
            if (slideType.Value == LessonSlideType.VIDEOSLIDETYPE.Value)
            {
                IHelper helper;
                helper = DependencyService.Get<IHelper>();
                // Set before the main-thread block runs, so play and pause from the view model
                // route to videoPlayer straight away.
                contentType = ContentType.VIDEO;

                Device.BeginInvokeOnMainThread(async () =>
                {
                    // GetPath is called with an empty slide ID. The current slide's file name is
                    // spliced in below.
                    string path = helper.GetPath(LessonSlideType.VIDEOSLIDETYPE, ContentType.VIDEO,"");
                    if (CrossMediaManager.Current != null)
                    {
                        await CrossMediaManager.Current.Stop();

                        if (CrossMediaManager.Current.MediaQueue != null)
                        {
                            CrossMediaManager.Current.MediaQueue.Clear();
                        }
                    }

                    // Every ".mp4" in the path is replaced with the slide ID plus ".mp4". For
                    // example, a path ending in "/.mp4" with CurrentSlideID "42" becomes
                    // ".../42.mp4".
                    string fileName = this.ViewModel.CurrentSlideID + ".mp4";
                    path = path.Replace(".mp4", fileName);

                    // IsBusy stays true until the first UpdateStatus call clears it in
                    // OnPlayerStatusChanged.
                    if (path != null)
                    {
                        ViewModel.IsBusy = true;
                        // OnPlayerStatusChanged removes itself when a video ends, so it is
                        // attached again for each new video, removed first to avoid a duplicate.
                        this.videoPlayer.UpdateStatus -= OnPlayerStatusChanged;
                        this.videoPlayer.UpdateStatus += OnPlayerStatusChanged;
                        // Clearing Source before assigning it makes the player load the new file
                        // even if the path is the same as before. A blank path leaves the player
                        // with no source.
                        this.videoPlayer.Source = null;
                        if (!string.IsNullOrWhiteSpace(path))
                        {
                            this.videoPlayer.Source = new ResourceVideoSource { Path = path };                            
                        }
                    }
                });
            }

            //Handle external link slides
            if (slideType.Value == LessonSlideType.EXTERNALLINKSLIDETYPE.Value)
            {
                // External link slides have no media. Any playback is stopped and the slide is
                // marked complete at once.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (CrossMediaManager.Current != null)
                    {
                        await CrossMediaManager.Current.Stop();

                        if (CrossMediaManager.Current.MediaQueue != null)
                        {
                            CrossMediaManager.Current.MediaQueue.Clear();
                        }
                    }

                    ViewModel.IsAudioPlayingComplete = true;
                    AnimateOut();
                });
            }


            //Handle multiple choice slides
            if (slideType.Value == LessonSlideType.QASLIDETYPE.Value)
            {
                // Question slides stop any playback and show their bottom frame, but leave
                // completion to other code.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (CrossMediaManager.Current != null)
                    {
                        await CrossMediaManager.Current.Stop();

                        if (CrossMediaManager.Current.MediaQueue != null)
                        {
                            CrossMediaManager.Current.MediaQueue.Clear();
                        }
                    }

                    AnimateOut();
                });
            }


        }


        /// <summary>
        /// Resumes playback through the controller, then starts the same 2-second completion poll
        /// as audio slides. This poll stops only on the paused "pause_on.png" state.
        /// </summary>
        public async void voidPlay()
        {
            await CrossMediaManager.Current.PlaybackController.Play();
            Device.StartTimer(TimeSpan.FromSeconds(2), () =>
            {
                if (CrossMediaManager.Current.AudioPlayer.Status == Plugin.MediaManager.Abstractions.Enums.MediaPlayerStatus.Paused && ViewModel.PlayPauseImageString.Equals("pause_on.png"))
                {
                    ViewModel.ProgressPercent = "1.0";
                    ViewModel.IsAudioPlayingComplete = true;
                    return false;
                }

                return true;
            });
        }

        /// <summary>
        /// Starts the play back.
        /// </summary>
        private void PlayClicked(object sender, EventArgs e)
        {
            // Play and pause use the PlaybackController property directly. StopClicked checks it
            // for null first.
            PlaybackController.Play();
        }

        /// <summary>
        /// Pauses the play back.
        /// </summary>
        private void PauseClicked(object sender, EventArgs e)
        {
            PlaybackController.Pause();
        }

        /// <summary>
        /// Stops the play back.
        /// </summary>
        private void StopClicked(object sender, EventArgs e)
        {
            if (PlaybackController != null)
            {
                PlaybackController.Stop();
            }
        }

        /// <summary>
        /// With no current user, the root navigation is popped. Otherwise back moves to the
        /// previous slide when one exists, or else runs the view model's back command.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (CurrentUserSingleton.Instance.CurrentUser == null)
            {
                this._iAppContext.RootNavigation.PopAsync();
            }
            else if ( ViewModel.IsPreviousSlideAvailable )
            {
                ViewModel.PreviousSlideCommand.Execute(null);
            }
            else
            {
                ViewModel.BackCommand.Execute(null);
            }

            // Returning true tells Xamarin.Forms that the press was handled, so the default back
            // navigation does not also run.
            return true;
        }

        /// <summary>
        /// Animates towards the expanded layout. The visible slide's bottom frame slides down by
        /// its own height, and for image slides the main image grows to expandedRect, over 1200 ms
        /// with SpringOut easing.
        /// </summary>
        private void AnimateIn()
        {
            if (ViewModel.IsSlideListViewVisible)
            {
                // The first visible slide kind wins, in this order: list, image, external,
                // question. If none is visible, nothing animates.
                detailsRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, 0);
                expandedRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, BaseConfiguration.DeviceHeight - 80);
                BottomFrame.TranslateTo(0, BottomFrame.Height, 1200, Easing.SpringOut);
            }
            else if (ViewModel.IsSlideImageVisible)
            {
                // For image slides the details rectangle reaches from the top to the bottom
                // frame's top edge plus the expand button height.
                detailsRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, BottomFrame2.Bounds.Top + BaseConfiguration.ExpandButtonHeight);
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
        /// The reverse of AnimateIn. The visible bottom frame returns to TranslationY 0, and for
        /// image slides the main image shrinks back to detailsRect.
        /// </summary>
        private void AnimateOut()
        {
            if (ViewModel.IsSlideListViewVisible)
            {
                BottomFrame.TranslateTo(0, 0, 1200, Easing.SpringOut);
                detailsRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, 0);
                // Here expandedRect is 100 units shorter than in AnimateIn: DeviceHeight minus 180
                // instead of minus 80.
                expandedRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth,BaseConfiguration.DeviceHeight - 80 - 100 );
            }
            else if (ViewModel.IsSlideImageVisible)
            {
                detailsRect = new Rectangle(0, 0, BaseConfiguration.DeviceWidth, BottomFrame2.Bounds.Top + BaseConfiguration.ExpandButtonHeight);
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
        private void ScrollDownEventAsync(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Recomputes both rectangles from the allocated size and places the frames and image to
        /// match isExpanded without animation, so a size change keeps the layout chosen by the last
        /// tap.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            {
                // While isExpanded is true, the details layout applies: bottom frames at
                // TranslationY 0 and the image laid out in detailsRect.
                if (isExpanded)
                {
                    if (ViewModel.IsSlideListViewVisible)
                    {
                        detailsRect = new Rectangle(0, 0, width, 0);
                        expandedRect = new Rectangle(0, 0, width, height - (BaseConfiguration.ExpandButtonHeight + 100));
                        BottomFrame.TranslationY = 0;
                    }
                    else if (ViewModel.IsSlideImageVisible)
                    {
                        detailsRect = new Rectangle(0, 0, width, BottomFrame2.Bounds.Top + BaseConfiguration.ExpandButtonHeight);
                        expandedRect = new Rectangle(0, 0, width, height - (BaseConfiguration.CancelButtonHeight  + 100));

                        // Layout is applied directly rather than animated, because this runs
                        // during layout passes.
                        MainImage2.Layout(detailsRect);
                        BottomFrame2.TranslationY = 0;
                    }
                    else if (ViewModel.IsSlideExternalVisible)
                    {
                        detailsRect = new Rectangle(0, 0, width, 0);
                        expandedRect = new Rectangle(0, 0, width, height - (BaseConfiguration.CancelButtonHeight + 100));
                        BottomFrame4.TranslationY = 0;
                    }
                    else if (ViewModel.IsSlideQuestionVisible)
                    {
                        detailsRect = new Rectangle(0, 0, width, 0);
                        expandedRect = new Rectangle(0, 0, width, height - (BaseConfiguration.CancelButtonHeight + 100));
                        BottomFrame5.TranslationY = 0;
                    }
                }
                else
                {
                    // Once a tap has cleared isExpanded, bottom frames are shifted down by their
                    // own height and the image fills expandedRect, matching the end state of
                    // AnimateIn.
                    if (ViewModel.IsSlideListViewVisible)
                    {
                        detailsRect = new Rectangle(0, 0, width, 0);
                        expandedRect = new Rectangle(0, 0, width, height - (BaseConfiguration.ExpandButtonHeight  + 100));
                        BottomFrame.TranslationY = BottomFrame.Height;
                    }
                    else if (ViewModel.IsSlideImageVisible)
                    {
                        detailsRect = new Rectangle(0, 0,width, BottomFrame2.Bounds.Top + BaseConfiguration.ExpandButtonHeight);
                        // In this state the image rectangle subtracts only CancelButtonHeight,
                        // with no extra 100.
                        expandedRect = new Rectangle(0, 0, width, height -( BaseConfiguration.CancelButtonHeight));

                        MainImage2.Layout(expandedRect);
                        BottomFrame2.TranslationY = BottomFrame2.Height;                        
                    }
                    else if (ViewModel.IsSlideExternalVisible)
                    {
                        detailsRect = new Rectangle(0, 0, width, 0);
                        expandedRect = new Rectangle(0, 0, width, height - (BaseConfiguration.CancelButtonHeight + 100));
                        BottomFrame4.TranslationY = BottomFrame4.Height;
                    }
                    else if (ViewModel.IsSlideQuestionVisible)
                    {
                        detailsRect = new Rectangle(0, 0, width, 0);
                        expandedRect = new Rectangle(0, 0, width, height - (BaseConfiguration.CancelButtonHeight + 100));
                        BottomFrame5.TranslationY = BottomFrame5.Height;
                    }
                }
            }
        }

        private void SlideVideo_Tapped(object sender, EventArgs e)
        {
            ViewModel.VideoPlayCommand.Execute(null);
        }
        /// <summary>
        /// Animates the layout that matches the current flag and then flips the flag. The next tap
        /// runs the opposite animation, and OnSizeAllocated uses the new state.
        /// </summary>
        private void Handle_Tapped(object sender, EventArgs e)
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
        /// Stops playback and detaches every media and slide handler. The static view model events
        /// and the global CrossMediaManager would otherwise keep calling into this page after it
        /// leaves the screen.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // ResetPlayer is async void and is not awaited, so the handlers below are detached
            // without waiting for the stop to finish.
            ResetPlayer();

            CrossMediaManager.Current.MediaFinished -= mediaFinishedHandler.Invoke;
            CrossMediaManager.Current.MediaFailed -= mediaFailedHandler.Invoke;
            CrossMediaManager.Current.PlayingChanged -= playingChangedHandler.Invoke;

            SlidePageViewModel.OnSlideTypeChange -= OnSlideTypeChanged;
            SlidePageViewModel.OnPlayPauseChange -= OnPlayPauseChanged;
            SlidePageViewModel.ResetPlayer -= OnResetPlayer;
        }

        /// <summary>
        /// Attaches the media and slide event handlers while the page is on screen.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Each handler is removed before it is added, so a page that appears more than once
            // holds a single subscription to each global media event.
            CrossMediaManager.Current.MediaFinished -= mediaFinishedHandler.Invoke;
            CrossMediaManager.Current.MediaFinished += mediaFinishedHandler.Invoke;
            CrossMediaManager.Current.MediaFailed -= mediaFailedHandler.Invoke;
            CrossMediaManager.Current.MediaFailed += mediaFailedHandler.Invoke;
            CrossMediaManager.Current.PlayingChanged -= playingChangedHandler.Invoke;
            CrossMediaManager.Current.PlayingChanged += playingChangedHandler.Invoke;

            // The slide events need a bound view model. If no context is set yet,
            // BindingContextChanged attaches them later.
            if (this.BindingContext != null)
            {
                SlidePageViewModel.OnSlideTypeChange -= OnSlideTypeChanged;
                SlidePageViewModel.OnSlideTypeChange += OnSlideTypeChanged;

                SlidePageViewModel.OnPlayPauseChange -= OnPlayPauseChanged;
                SlidePageViewModel.OnPlayPauseChange += OnPlayPauseChanged;

                SlidePageViewModel.ResetPlayer -= OnResetPlayer;
                SlidePageViewModel.ResetPlayer += OnResetPlayer;
            }
        }

        /// <summary>
        /// Stops playback through the controller only, without clearing the media queue or the
        /// video player as OnResetPlayer does.
        /// </summary>
        private async void ResetPlayer()
        {
            if (CrossMediaManager.Current != null)
            {
                if (CrossMediaManager.Current.PlaybackController != null)
                {
                    await CrossMediaManager.Current.PlaybackController.Stop();
                }                                
            }
        }
    }
}
