/*
 * View model for a lesson slide page. It asks the web service for one slide at a time and shows it
 * as a text list, an image, a video, a set of external links or a question-and-answer form,
 * through bindable properties and commands. GetSlide drives each load: ResetSlideState clears the
 * old slide, ProcessWebServiceRequest sends the payload that AppendPayLoad builds, and the handler
 * for the slide type fills in the content and raises the static OnSlideTypeChange event. Which
 * slide comes next is set in the shared singleton SelectedSlideID, and the lesson's FirstSlideID
 * and PausedSlideID decide whether Previous is enabled. Answers picked on a question slide are
 * sent back as ClientResponse with the next request, so CurrentQuestions is cleared only after
 * that request has been built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using Config;

using Core;

using Enums;

using ExtendedViews;

using Factories;

using FFImageLoading.Forms;

using Interfaces;


using Services;

using Config;
using Enums;
using DraviRia.Extensions;

using DalsaNor.Interfaces;

using SoldaRex;
using SoldaRex.Models;

using RALRIVEL.Extensions;
using RALRIVEL.Models.Core;
using RALRIVEL.Service.RALRIVELMobileServiceAgent;
using RALRIVEL.ViewModels;
using RALRIVEL.Views;

using Xamarin.Essentials;
using Xamarin.Forms;

namespace RALRIVEL.ViewModels
{
    /// <summary>
    /// Holds the state of one slide page, and the static events below are how it talks to the view.
    /// Button images are kept as file names that chained setters recompute, so setting one flag can
    /// change several image names.
    /// </summary>
    public class SlidePageViewModel : RALRIVELViewModel
    {
        /// <summary>
        /// Stored already clamped to the range 0 to 1; ProgressPercent exposes it as a string and
        /// copies it into Progress.
        /// </summary>
        private double _progressPercent;
        private string _duration;
        private string _slideNumber;
        /// <summary>
        /// True once the slide's audio is over, or at once when the slide has no audio. The Next
        /// button is enabled only when this and IsNextSlideAvailable are both true.
        /// </summary>
        private bool _isAudioPlayingComplete;
        /// <summary>
        /// Holds the PausedSlideID from the last slide response. PreviousSlideCommand prefers it
        /// over PreviousSlideID.
        /// </summary>
        private string _pausedSlideID;
        private string _nextSlideID;
        private string _currentSlideID;
        private string _lessionDescription;
        private string _slideName;
        private bool _isSlideStart;
        private SlidesItemList _items;
        private ListTextItemLists _listItems;
        private bool _isNotEmpty;
        private bool _isRefreshing;
        private bool _showDefaultMessage;
        private bool _isSlideListViewVisible;

        private bool _isSlideImageVisible;
        private bool _isSlideImageWithoutAudio;
        private bool _isSlideVideoVisible;
        private bool _isSlideExternalVisible;
        private bool _isSlideQuestionVisible;
        private bool _isPreviousSlideAvailable;
        private bool _isNextSlideAvailable;
        private string _imageTypeURL;
        private ImageSource _imageSource2;
        private string _externalLink;
        private QuestionOptionLists _questions;
        /// <summary>
        /// The full question set of a question slide, as the service returned it.
        /// OnQuestionOptionSelected searches it for the follow-up question.
        /// </summary>
        private List<QuestionModel> _originalQuestions;
        /// <summary>
        /// A flat list of question headers, each followed by its options, holding only the
        /// questions shown so far. AppendPayLoad reads it to build ClientResponse.
        /// </summary>
        private List<QuestionOptionModel> _currentQuestions;
        private QuestionOptionModel _selectedQuestionOptionModel;
        private string _previousImageString;
        private string _nextImageString;
        private string _refreshImageString;
        private string _playPauseImageString;
        private bool _isPlaying;
        private bool _isNEResourcesRequest;
        private bool _isPreviousQARequest;
        private ImageSource _backgroundImageSource;
        /// <summary>
        /// The user token captured in the constructor. AppendPayLoad puts it back on the current
        /// user when the singleton's token has become empty.
        /// </summary>
        private string Token;

        /// <summary>
        /// Takes a string so the view can bind it. A value that does not parse, such as "abc",
        /// becomes 0 through TryParse, and "1.5" is clamped to 1 and "-2" to 0. The equality check
        /// compares the parsed value before clamping with the stored value after clamping.
        /// </summary>
        public string ProgressPercent
        {
            get
            {
                return _progressPercent.ToString();
            }
            set
            {
                double current;
                double.TryParse(value, out current);
                if (_progressPercent == current)
                    return;

                // Clamps to the range 0 to 1 and mirrors the value into the read-only Progress,
                // which is what raises the change notification.
                _progressPercent = Math.Max(0, Math.Min(current, 1));
                Progress = _progressPercent;
                OnPropertyChanged(nameof(Progress));
            }
        }

        public string Duration
        {
            get
            {
                return _duration;
            }
            set
            {
                _duration = value;
                OnPropertyChanged(nameof(Duration));
            }
        }


        public string SlideNumber
        {
            get
            {
                return _slideNumber;
            }
            set
            {
                _slideNumber = value;
                OnPropertyChanged(nameof(SlideNumber));
            }
        }

        /// <summary>
        /// The progress fraction, in the range 0 to 1. It can be written only through the
        /// ProgressPercent setter.
        /// </summary>
        public double Progress
        {
            get;
            private set;
        }

        /// <summary>
        /// This label and the three after it pick the entry at index LangNum from the matching
        /// BaseConfiguration string array, so they follow the current language each time they are
        /// read.
        /// </summary>
        public string TextPrevious
        {
            get
            {
                return global::Config.BaseConfiguration.TextPrevious[global::Config.BaseConfiguration.LangNum];
            }
        }

        public string TextNext
        {
            get
            {
                return global::Config.BaseConfiguration.TextNext[global::Config.BaseConfiguration.LangNum];
            }
        }

        public string TextResume
        {
            get
            {
                return global::Config.BaseConfiguration.TextResume[global::Config.BaseConfiguration.LangNum];
            }
        }

        public string TextLoading
        {
            get
            {
                return global::Config.BaseConfiguration.TextLoading[global::Config.BaseConfiguration.LangNum];
            }
        }

        /// <summary>
        /// Setting this recomputes the Next, play/pause and refresh images as well as storing the
        /// flag, and raises change notifications for all four.
        /// </summary>
        public bool IsAudioPlayingComplete
        {
            get
            {
                return _isAudioPlayingComplete;
            }
            set
            {
                _isAudioPlayingComplete = value;
                // Next is shown as on only when the audio is complete and another slide is
                // available. For example, after a list slide whose audio is still playing it stays
                // next_off.png.
                if (value && IsNextSlideAvailable)
                {
                    NextImageString = "next_on.png";
                }
                else
                {
                    NextImageString = "next_off.png";
                }

                // On question slides the play/pause image is left unchanged. Otherwise a busy page
                // shows pause_off.png, finished audio shows play_on.png and playing audio shows
                // pause_on.png. PlaySlideCommand later branches on exactly these names.
                if (!IsSlideQuestionVisible)
                {
                    if (IsBusy)
                    {
                        PlayPauseImageString = "pause_off.png";
                    }
                    else
                    {
                        if (value)
                        {
                            PlayPauseImageString = "play_on.png";
                        }
                        else
                        {
                            PlayPauseImageString = "pause_on.png";
                        }
                    }
                }

                // The refresh image follows IsBusy as it stands at the moment this setter runs, so
                // it does not change by itself when IsBusy changes later.
                if (IsBusy)
                {
                    RefreshImageString = "refresh_off.png";
                }
                else
                {
                    RefreshImageString = "refresh_on.png";
                }
                OnPropertyChanged(nameof(NextImageString));
                OnPropertyChanged(nameof(IsAudioPlayingComplete));
                OnPropertyChanged(nameof(PlayPauseImageString));
                OnPropertyChanged(nameof(RefreshImageString));
            }
        }

        /// <summary>
        /// Written from each slide response. It is used as the target of the Previous button when
        /// it is not empty.
        /// </summary>
        public string PausedSlideID
        {
            get
            {
                return _pausedSlideID;
            }
            set
            {
                _pausedSlideID = value;
                OnPropertyChanged(nameof(PausedSlideID));
            }
        }

        /// <summary>
        /// The service's ID of the following slide. NextSlideCommand treats null as the end of the
        /// lesson and "0" as the step that loads the resource links.
        /// </summary>
        public string NextSlideID
        {
            get
            {
                return _nextSlideID;
            }
            set
            {
                _nextSlideID = value;
                OnPropertyChanged(nameof(NextSlideID));
            }
        }

        /// <summary>
        /// The ID of the slide on display. It is compared with the lesson's FirstSlideID to turn
        /// Previous off, and NextSlideCommand copies it into PreviousSlideID.
        /// </summary>
        public string CurrentSlideID
        {
            get
            {
                return _currentSlideID;
            }
            set
            {
                _currentSlideID = value;
                OnPropertyChanged(nameof(CurrentSlideID));
            }
        }



        public string SlideDescription
        {
            get
            {
                return _lessionDescription;
            }
            set
            {
                _lessionDescription = value;
                OnPropertyChanged(nameof(SlideDescription));
            }
        }

        public string SlideName
        {
            get
            {
                return _slideName;
            }
            set
            {
                _slideName = value;
                OnPropertyChanged(nameof(SlideName));
            }
        }

        public bool IsSlideStart
        {
            get
            {
                return _isSlideStart;
            }
            set
            {
                _isSlideStart = value;
                OnPropertyChanged(nameof(IsSlideStart));
            }
        }

        /// <summary>
        /// The slides from the last response. The Handle methods read Items2.Items[0] for the type
        /// and ID they pass to OnSlideTypeChange, so it must be assigned before they run.
        /// </summary>
        public SlidesItemList Items2
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                OnPropertyChanged(nameof(Items2));
            }
        }

        /// <summary>
        /// The rows of a list slide, or the link rows of an external slide. GetSlide empties it
        /// before each load.
        /// </summary>
        public ListTextItemLists ListItems
        {
            get
            {
                return _listItems;
            }
            set
            {
                _listItems = value;
                OnPropertyChanged(nameof(ListItems));
            }
        }


        public bool IsNotEmpty
        {
            get
            {
                return _isNotEmpty;
            }
            set
            {
                _isNotEmpty = value;
                OnPropertyChanged(nameof(IsNotEmpty));
            }
        }

        /// <summary>
        /// Also drives IsBusy. Setting IsRefreshing to false at the end of a load is what clears
        /// the busy state.
        /// </summary>
        public bool IsRefreshing
        {
            get
            {
                return _isRefreshing;
            }
            set
            {
                _isRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
                IsBusy = value;
            }
        }

        public bool ShowDefaultMessage
        {
            get
            {
                return _showDefaultMessage;
            }
            set
            {
                _showDefaultMessage = value;
                OnPropertyChanged(nameof(ShowDefaultMessage));
            }
        }

        public bool IsSlideListViewVisible
        {
            get
            {
                return _isSlideListViewVisible;
            }
            set
            {
                _isSlideListViewVisible = value;
                OnPropertyChanged(nameof(IsSlideListViewVisible));
            }
        }

        public bool IsSlideImageVisible
        {
            get
            {
                return _isSlideImageVisible;
            }
            set
            {
                _isSlideImageVisible = value;
                OnPropertyChanged(nameof(IsSlideImageVisible));
            }
        }

        public bool IsSlideImageWithoutAudio
        {
            get
            {
                return _isSlideImageWithoutAudio;
            }
            set
            {
                _isSlideImageWithoutAudio = value;
                OnPropertyChanged(nameof(IsSlideImageWithoutAudio));
            }
        }

        public bool IsSlideVideoVisible
        {
            get
            {
                return _isSlideVideoVisible;
            }
            set
            {
                _isSlideVideoVisible = value;
                OnPropertyChanged(nameof(IsSlideVideoVisible));
            }
        }

        public bool IsSlideExternalVisible
        {
            get
            {
                return _isSlideExternalVisible;
            }
            set
            {
                _isSlideExternalVisible = value;
                OnPropertyChanged(nameof(IsSlideExternalVisible));
            }
        }

        public bool IsSlideQuestionVisible
        {
            get
            {
                return _isSlideQuestionVisible;
            }
            set
            {
                _isSlideQuestionVisible = value;
                OnPropertyChanged(nameof(IsSlideQuestionVisible));
            }
        }

        /// <summary>
        /// Setting this also sets the Previous image to previous_on.png or previous_off.png.
        /// </summary>
        public bool IsPreviousSlideAvailable
        {
            get
            {
                return _isPreviousSlideAvailable;
            }
            set
            {
                _isPreviousSlideAvailable = value;
                if (value)
                {
                    PreviousImageString = "previous_on.png";
                }
                else
                {
                    PreviousImageString = "previous_off.png";
                }
                OnPropertyChanged(nameof(PreviousImageString));
                OnPropertyChanged(nameof(IsPreviousSlideAvailable));
            }
        }

        /// <summary>
        /// Mirrors the rule in IsAudioPlayingComplete. The Handle methods set this to true, but
        /// Next still shows off until the audio is complete.
        /// </summary>
        public bool IsNextSlideAvailable
        {
            get
            {
                return _isNextSlideAvailable;
            }
            set
            {
                _isNextSlideAvailable = value;
                if (value && IsAudioPlayingComplete)
                {
                    NextImageString = "next_on.png";
                }
                else
                {
                    NextImageString = "next_off.png";
                }
                OnPropertyChanged(nameof(NextImageString));
                OnPropertyChanged(nameof(IsNextSlideAvailable));
            }
        }

        /// <summary>
        /// The path that the helper reports for the image file of an image slide.
        /// </summary>
        public string ImageTypeURL
        {
            get
            {
                return _imageTypeURL;
            }
            set
            {
                _imageTypeURL = value;
                OnPropertyChanged(nameof(ImageTypeURL));
            }
        }

        /// <summary>
        /// Built from the base64 image bytes of the response. The factory opens a new MemoryStream
        /// each time it is called, so the image can be loaded more than once from the same bytes.
        /// </summary>
        public ImageSource ImageSource2
        {
            get
            {
                return _imageSource2;
            }
            set
            {
                _imageSource2 = value;
                OnPropertyChanged(nameof(ImageSource2));
            }
        }

        

        public string ExternalLink
        {
            get
            {
                return _externalLink;
            }
            set
            {
                _externalLink = value;
                OnPropertyChanged(nameof(ExternalLink));
            }
        }

        public QuestionOptionLists Questions
        {
            get
            {
                return _questions;
            }
            set
            {
                _questions = value;
                OnPropertyChanged(nameof(Questions));
            }
        }

        /// <summary>
        /// Filled by HandleQuestionType, emptied by ResetSlideState and cleanup, and only searched
        /// afterwards, never displayed.
        /// </summary>
        public List<QuestionModel> OriginalQuestions
        {
            get
            {
                return _originalQuestions;
            }
            set
            {
                _originalQuestions = value;
                OnPropertyChanged(nameof(OriginalQuestions));
            }
        }

        /// <summary>
        /// Replaced by a filtered list in OnQuestionOptionSelected and then extended with the next
        /// question. Questions is always built from a copy of it.
        /// </summary>
        public List<QuestionOptionModel> CurrentQuestions
        {
            get
            {
                return _currentQuestions;
            }
            set
            {
                _currentQuestions = value;
                OnPropertyChanged(nameof(CurrentQuestions));
            }
        }

        /// <summary>
        /// The selection logic in this class reads
        /// CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel, not this property.
        /// </summary>
        public QuestionOptionModel SelectedQuestionOptionModel
        {
            get
            {
                return _selectedQuestionOptionModel;
            }
            set
            {
                _selectedQuestionOptionModel = value;
                OnPropertyChanged(nameof(SelectedQuestionOptionModel));
            }
        }

        /// <summary>
        /// Like NextImageString, setting this recomputes RefreshImageString, which in turn
        /// recomputes the play/pause image.
        /// </summary>
        public string PreviousImageString
        {
            get
            {
                return _previousImageString;
            }
            set
            {
                _previousImageString = value;
                if (IsBusy)
                {
                    RefreshImageString = "refresh_off.png";
                }
                else
                {
                    RefreshImageString = "refresh_on.png";
                }
                OnPropertyChanged(nameof(RefreshImageString));
                OnPropertyChanged(nameof(PreviousImageString));
            }
        }

        /// <summary>
        /// Part of the image chain: NextImageString leads to RefreshImageString, which leads to
        /// PlayPauseImageString. Each step reads IsBusy and IsAudioPlayingComplete at that moment.
        /// </summary>
        public string NextImageString
        {
            get
            {
                return _nextImageString;
            }
            set
            {
                _nextImageString = value;
                if (IsBusy)
                {
                    RefreshImageString = "refresh_off.png";
                }
                else
                {
                    RefreshImageString = "refresh_on.png";
                }
                OnPropertyChanged(nameof(RefreshImageString));
                OnPropertyChanged(nameof(NextImageString));
            }
        }

        /// <summary>
        /// Setting this recomputes the play/pause image with the same rule as
        /// IsAudioPlayingComplete. The setter raises only its own change; PlayPauseImageString
        /// raises its own notification.
        /// </summary>
        public string RefreshImageString
        {
            get
            {
                return _refreshImageString;
            }
            set
            {
                _refreshImageString = value;
                // Question slides keep their play/pause image; every other slide type gets
                // pause_off, play_on or pause_on as described for IsAudioPlayingComplete.
                if (!IsSlideQuestionVisible)
                {
                    if (IsBusy)
                    {
                        PlayPauseImageString = "pause_off.png";
                    }
                    else
                    {
                        if (IsAudioPlayingComplete)
                        {
                            PlayPauseImageString = "play_on.png";
                        }
                        else
                        {
                            PlayPauseImageString = "pause_on.png";
                        }
                    }
                }

                OnPropertyChanged(nameof(RefreshImageString));
            }
        }

        /// <summary>
        /// The current file name of the play/pause image. PlaySlideCommand reads it as the playback
        /// state, so it must stay one of the names used in the setters above.
        /// </summary>
        public string PlayPauseImageString
        {
            get
            {
                return _playPauseImageString;
            }
            set
            {
                _playPauseImageString = value; 
                OnPropertyChanged(nameof(PlayPauseImageString));
            }
        }

        /// <summary>
        /// Setting this refreshes the refresh image, and through it the play/pause image, and
        /// raises a change for PlayPauseImageString as well.
        /// </summary>
        public bool IsPlaying
        {
            get
            {
                return _isPlaying;
            }
            set
            {
                _isPlaying = value;
                if (IsBusy)
                {
                    RefreshImageString = "refresh_off.png";
                }
                else
                {
                    RefreshImageString = "refresh_on.png";
                }
                OnPropertyChanged(nameof(RefreshImageString));
                OnPropertyChanged(nameof(IsPlaying));
                OnPropertyChanged(nameof(PlayPauseImageString));
            }
        }

        /// <summary>
        /// True while the page shows the resource links loaded after the last slide. It changes the
        /// description, the Previous rule and what Next does.
        /// </summary>
        public bool IsNEResourcesRequest
        {
            get
            {
                return _isNEResourcesRequest;
            }
            set
            {
                _isNEResourcesRequest = value;
                OnPropertyChanged(nameof(IsNEResourcesRequest));
            }
        }

        /// <summary>
        /// Set to true by GetSlide only when the loaded slide is a question slide, and reset to
        /// false before every load.
        /// </summary>
        public bool IsPreviousQARequest
        {
            get
            {
                return _isPreviousQARequest;
            }
            set
            {
                _isPreviousQARequest = value;
                OnPropertyChanged(nameof(IsPreviousQARequest));
            }
        }

        /// <summary>
        /// Set to the shared background image only on list slides whose HasBackGroundImage is "1";
        /// otherwise null.
        /// </summary>
        public ImageSource BackgroundImageSource
        {
            get
            {
                return _backgroundImageSource;
            }
            set
            {
                _backgroundImageSource = value;
                OnPropertyChanged(nameof(BackgroundImageSource));
            }
        }

        private string _previousSlideID;
        /// <summary>
        /// Set by NextSlideCommand to the slide being left. PreviousSlideCommand falls back to it
        /// when PausedSlideID is empty.
        /// </summary>
        public string PreviousSlideID
        {
            get
            {
                return _previousSlideID;
            }
            set
            {
                _previousSlideID = value;
                OnPropertyChanged(nameof(PreviousSlideID));
            }
        }

        /// <summary>
        /// Collects slide IDs: the FirstSlideID of each GetSlide response, added once, and the
        /// target of every Next or Previous command, added each time. Only cleanup empties it.
        /// </summary>
        private List<string> slideIDList = new List<string>();

        /// <summary>
        /// Sets the initial button and visibility state, captures the user token, and subscribes to
        /// three MessagingCenter messages. Each subscription uses a string literal, not this
        /// instance, as the subscriber key.
        /// </summary>
        public SlidePageViewModel(INavigator navigator, IWICService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {

            // The selected lesson must already be set in the singleton, because its Title is read
            // here and its IDs are read on every request.
            Title = CurrentRALRIVELUserSingleton.SelectedLesson.Title;
            IsPreviousSlideAvailable = false;
            IsSlideListViewVisible = false;
            IsNextSlideAvailable = false;
            IsSlideVideoVisible = false;
            IsSlideExternalVisible = false;
            IsPlaying = false;
            IsNextSlideAvailable = false;
            IsNEResourcesRequest = false;
            BackgroundImageSource = null;
            SlideNumber = "";
            Token = CurrentUserSingleton.Instance.CurrentUser.UserToken;
            // The "SlidePage" message re-runs refresh, which reloads the slide only when
            // isSlideRefresh is set.
            MessagingCenter.Subscribe<string, string>("Refresh", "SlidePage", (sender, arg) =>
            {
                refresh();
            });

            // Handles a tapped row of a question or external slide. A selected question option
            // takes precedence, and only when none is set is a selected resource link opened.
            MessagingCenter.Subscribe<string, string>("CellAction", "SlidePageExternal", (sender, arg) =>
            {
                if (CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel != null)
                {
                    QuestionOptionCommand.Execute(null);
                }
                else
                {
                    if (CurrentUserSingleton.selectedResourceLink != null)
                    {
                        ExternalLinkCommand.Execute(null);
                    }
                }
            });

            // The "SlidePageCleanup" message clears the page so the next lesson starts without the
            // previous lesson's slide, answers or ID list.
            MessagingCenter.Subscribe<string, string>("Cleanup", "SlidePageCleanup", (sender, arg) =>
            {
                cleanup();
            });
        }

        /// <summary>
        /// Builds an instance with no services, no message subscriptions and none of the initial
        /// button state set.
        /// </summary>
        public SlidePageViewModel()
        {

        }

        /// <summary>
        /// Does more than ResetSlideState: it also blanks the name and number, resets progress,
        /// clears the answers kept for ClientResponse, drops the selected option and empties
        /// slideIDList.
        /// </summary>
        void cleanup()
        {
            // This leaves IsRefreshing, and therefore IsBusy, set to true; the next GetSlide sets
            // both back to false when it finishes.
            IsRefreshing = true;
            SlideName = "";
            SlideDescription = "";
            IsPreviousSlideAvailable = false;
            IsSlideListViewVisible = false;
            IsSlideVideoVisible = false;
            IsSlideImageVisible = false;
            IsSlideExternalVisible = false;
            IsSlideQuestionVisible = false;
            IsSlideImageWithoutAudio = false;
            ExternalLink = "";
            SlideNumber = "";
            ProgressPercent = "0";
            // Clearing CurrentQuestions here means the next GETSLIDE request sends an empty
            // ClientResponse.
            if (CurrentQuestions != null)
            {
                CurrentQuestions.Clear();
            }
            if (Questions != null && Questions.Items != null)
            {
                Questions.Items.Clear();
            }
            if (OriginalQuestions != null)
            {
                OriginalQuestions.Clear();
            }
            CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel = null;

            IsPlaying = false;
            IsNEResourcesRequest = false;
            // Tells the view's player to reset. ResetPlayer starts with an empty delegate, so the
            // call is harmless when nothing has subscribed.
            ResetPlayer?.Invoke(true);
            slideIDList.Clear();
        }

        /// <summary>
        /// Refreshes the title and base state and, only when isSlideRefresh has been set
        /// (ExternalLinkCommand sets it after opening a link), reloads the current slide.
        /// </summary>
        public override void refresh()
        {
            IsRefreshing = true;
            FaTitle = global::Config.BaseConfiguration.TextClass[0];
            base.refresh();
            Title = CurrentRALRIVELUserSingleton.SelectedLesson.Title;


            if (CurrentUserSingleton.isSlideRefresh == true)
            {
                // The flag is cleared before loading, so a later refresh does not reload the slide
                // again unless another link is opened.
                CurrentUserSingleton.isSlideRefresh = false;
                GetSlide();
            }
            IsRefreshing = false;

        }

        /// <summary>
        /// Only SLIDESUCCESSNAVIGATION leads anywhere: it pushes the success page. Any other type
        /// just sets IsBusy on and then off.
        /// </summary>
        public override async void WCCPush(NavigationType type)
        {
            IsBusy = true;

            if (type.Value == NavigationType.SLIDESUCCESSNAVIGATION.Value)
            {
                await _navigation.PushAsync<SlideSuccessPageViewModel>();
            }
            IsBusy = false;
        }

        /// <summary>
        /// Builds the parameters for each request type. GETSLIDE and GETNERESOURCES both send the
        /// user's answers as ClientResponse; GETLESSON sends only the token and lesson ID. Any
        /// other type gets an empty set of parameters.
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            RequestParams requestParams = new RequestParams();
            // Puts back the token captured in the constructor if the shared user's token has been
            // emptied, so the parameters below still carry a token.
            if (string.IsNullOrEmpty(CurrentUserSingleton.Instance.CurrentUser?.UserToken))
                CurrentUserSingleton.Instance.CurrentUser.UserToken = Token;

            if (requestType == WebServiceRequestType.GETSLIDE)
            {
                requestParams.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                requestParams.Add("LessonID", CurrentRALRIVELUserSingleton.SelectedLesson.LessonID);
                requestParams.Add("SlideID", CurrentUserSingleton.SelectedSlideID);
                // Falls back to "en" when no screen language has been chosen.
                requestParams.Add("Language", string.IsNullOrEmpty(CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage) ? "en" : CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage);
                String responses = "";
                // Each question header is joined with the first selected option of the same
                // question, and headers are separated by " | ". For example, Q1 answered A and Q2
                // answered B gives "Q1 : A | Q2 : B". An unanswered Q2 gives "Q1 : A | Q2", and an
                // empty or null list gives "".
                if (CurrentQuestions != null)
                {
                    foreach (QuestionOptionModel question in CurrentQuestions)
                    {
                        if (!question.IsOption)
                        {
                            if (!string.IsNullOrEmpty(responses))
                                responses = $"{responses} | ";
                            responses = $"{responses}{question.Description}";
                            foreach (QuestionOptionModel option in CurrentQuestions)
                            {
                                // Options are matched to their header by QuestionID, and break
                                // keeps only the first selected option of each question.
                                if (option.IsOption && option.IsSelected && option.QuestionID.Equals(question.QuestionID))
                                {
                                    responses = $"{responses} : {option.Description}";
                                    break;
                                }
                            }
                        }
                    }
                }

                requestParams.Add("ClientResponse", $"{responses}");
            }

            // The same ClientResponse string as for GETSLIDE, built again from CurrentQuestions,
            // sent with the token and the lesson ID but no slide ID.
            if (requestType == WebServiceRequestType.GETNERESOURCES)
            {
                String responses = "";
                if (CurrentQuestions != null)
                {
                    foreach (QuestionOptionModel question in CurrentQuestions)
                    {
                        if (!question.IsOption)
                        {
                            if (!string.IsNullOrEmpty(responses))
                                responses = $"{responses} | ";
                            responses = $"{responses}{question.Description}";
                            foreach (QuestionOptionModel option in CurrentQuestions)
                            {
                                if (option.IsOption && option.IsSelected && option.QuestionID.Equals(question.QuestionID))
                                {
                                    responses = $"{responses} : {option.Description}";
                                    break;
                                }
                            }
                        }
                    }
                }

                requestParams.Add("ClientResponse", $"{responses}");
                requestParams.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                requestParams.Add("LessonID", CurrentRALRIVELUserSingleton.SelectedLesson.LessonID);
            }

            if (requestType == WebServiceRequestType.GETLESSON)
            {
                requestParams.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                requestParams.Add("LessonID", CurrentRALRIVELUserSingleton.SelectedLesson.LessonID);
            }

            return requestParams;
        }

        private void GetImageFromBytes(byte[] byteArrayIn)
        {
        }

        /// <summary>
        /// Clears what the previous slide showed: visibility flags, description, external link,
        /// question lists, the Previous and Next state and the player. It leaves CurrentQuestions
        /// alone, so the answers are still there when AppendPayLoad builds the next request.
        /// </summary>
        public void ResetSlideState()
        {
            // Lets the list cell animations run again for the new slide; PlaySlideCommand sets
            // this static flag to true on pause.
            NutritionEducationListViewCell.StopAnimation = false;
            // Reset first, so the Next image goes off and the play/pause image is recomputed
            // before the other flags change.
            IsAudioPlayingComplete = false;
            IsSlideListViewVisible = false;
            SlideDescription = "";
            IsPreviousSlideAvailable = false;
            IsSlideListViewVisible = false;
            IsSlideQuestionVisible = false;
            IsNextSlideAvailable = false;
            IsSlideImageVisible = false;
            IsSlideVideoVisible = false;
            IsSlideExternalVisible = false;
            IsSlideQuestionVisible = false;
            IsSlideImageWithoutAudio = false;
            ExternalLink = "";
            // Questions was built from a copy of CurrentQuestions, so clearing its items leaves
            // the answers kept for the request intact.
            if (Questions != null && Questions.Items != null)
            {
                Questions.Items.Clear();
            }

            if (OriginalQuestions != null)
            {
                OriginalQuestions.Clear();
            }
            IsPlaying = false;
            IsNEResourcesRequest = false;
            ResetPlayer?.Invoke(true);



        }

        /// <summary>
        /// Loads the slide whose ID is in CurrentUserSingleton.SelectedSlideID and sends the
        /// current answers with it. Being async void, it returns to callers such as NavigateToSlide
        /// or the commands before the slide arrives. On a null response the page shows the default
        /// message.
        /// </summary>
        public async override void GetSlide()
        {
            ResetSlideState();
            IsBusy = true;

            // The old slide and list rows are removed before the request, so the view does not
            // keep showing them while it waits.
            if (Items2 != null && Items2.Items.Count() > 0)
            {
                Items2.Items.Clear();
            }

            if (ListItems != null && ListItems.Items.Count() > 0)
            {
                ListItems.Items.Clear();
            }

            OnPropertyChanged(nameof(ListItems));

            IsRefreshing = true;
            IsNotEmpty = false;
            ShowDefaultMessage = true;




            // The payload is built from CurrentQuestions at this point, which is why the answers
            // are cleared only after this await.
            SlideModel[] response = (SlideModel[])await ProcessWebServiceRequest(WebServiceRequestType.GETSLIDE);


            if (response == null)
            {
                System.Console.WriteLine("Service response is becoming null.......");
            }



            if (response != null)
            {
                // The response is indexed at 0 before the count check below, so a non-null
                // response must hold at least one slide. The lesson's ID is replaced with the one
                // the service returns.
                CurrentRALRIVELUserSingleton.SelectedLesson.LessonID = response[0].LessonID;

                // The first slide ID is added only once, however many slides of the lesson are
                // loaded.
                if (!slideIDList.Contains(response[0].FirstSlideID))
                    slideIDList.Add(response[0].FirstSlideID);

            }

            IsPreviousQARequest = false;

            // The answers have been sent with the request above, so they can now be discarded; a
            // question slide rebuilds them in HandleQuestionType.
            if (CurrentQuestions != null)
            {
                CurrentQuestions.Clear();
            }

            
            if (response != null)
            {
                // On a null response Items2 keeps the instance emptied earlier, so the count test
                // below shows the default message.
                Items2 = new SlidesItemList(new List<SlideModel>(response));
            }
            if (Items2 != null)
            {

                if (Items2.Items.Count() > 0)
                {

                    IsNotEmpty = true;
                    ShowDefaultMessage = false;
                    // Chooses the handler by SlideType. Each branch hides the content areas of the
                    // other types. A type that matches no branch leaves every content area hidden,
                    // as ResetSlideState left them, while IsNotEmpty stays true.
                    int slideType = response[0].SlideType.Value;
                    if (slideType == LessonSlideType.LISTITEMSLIDETYPE.Value)
                    {
                        HandleListType(response);
                        IsSlideImageVisible = false;
                        IsSlideVideoVisible = false;
                        IsSlideExternalVisible = false;
                        IsSlideQuestionVisible = false;
                    }
                    else if (slideType == LessonSlideType.IMAGESLIDETYPE.Value)
                    {
                        HandleImageType(response);
                        IsSlideListViewVisible = false;
                        IsSlideVideoVisible = false;
                        IsSlideExternalVisible = false;
                        IsSlideQuestionVisible = false;
                    }
                    else if (slideType == LessonSlideType.VIDEOSLIDETYPE.Value)
                    {
                        HandleVideoType(response);
                        IsSlideListViewVisible = false;
                        IsSlideImageVisible = false;
                        IsSlideImageWithoutAudio = false;
                        IsSlideExternalVisible = false;
                        IsSlideQuestionVisible = false;
                    }
                    else if (slideType == LessonSlideType.EXTERNALLINKSLIDETYPE.Value)
                    {
                        HandleExternalType(response);
                        IsSlideListViewVisible = false;
                        IsSlideImageVisible = false;
                        IsSlideImageWithoutAudio = false;
                        IsSlideVideoVisible = false;
                        IsSlideQuestionVisible = false;
                    }
                    else if (slideType == LessonSlideType.QASLIDETYPE.Value)
                    {
                        HandleQuestionType(response);
                        // Set only here, so after any other slide type it is false again.
                        IsPreviousQARequest = true;
                        IsSlideListViewVisible = false;
                        IsSlideImageVisible = false;
                        IsSlideImageWithoutAudio = false;
                        IsSlideVideoVisible = false;
                        IsSlideExternalVisible = false;
                    }
                }
                else
                {
                    IsNotEmpty = false;
                    ShowDefaultMessage = true;
                }
            }
            else
            {
                IsNotEmpty = false;
                ShowDefaultMessage = true;
            }

            // IsBusy is set back first and IsRefreshing after it; the IsRefreshing setter sets
            // IsBusy to false again.
            IsBusy = false;
            IsRefreshing = false;
        }

        /// <summary>
        /// Shows a list slide. It starts the audio file, fills the navigation state, prepares each
        /// row's index, spacing, timing and inline image, and then publishes the rows and raises
        /// OnSlideTypeChange.
        /// </summary>
        private void HandleListType(SlideModel[] response)
        {
            this.BackgroundImageSource = null;
            IHelper helper = DependencyService.Get<IHelper>();


            IsSlideListViewVisible = true;


            SlideDescription = response[0].SlideDescription;


            // With no audio, null, empty or the literal "AA==", the slide counts as finished at
            // once so Next can be enabled. Otherwise the flag stays false, as ResetSlideState left
            // it.
            if (string.IsNullOrEmpty(response[0].Audio) || response[0].Audio.Equals("AA=="))
                IsAudioPlayingComplete = true;

            // Called even when the audio is empty; the helper receives the raw audio string
            // together with the slide type and ID.
            helper.GenerateAudioFile(response[0].Audio, LessonSlideType.LISTITEMSLIDETYPE, response[0].SlideID);

            NextSlideID = response[0].NextSlideID;
            PausedSlideID = response[0].PausedSlideID;

            // The lesson's FirstSlideID is filled in only if it is still null, so the first list
            // response seen for the lesson sets it.
            if (CurrentRALRIVELUserSingleton.SelectedLesson.FirstSlideID == null)
                CurrentRALRIVELUserSingleton.SelectedLesson.FirstSlideID = response[0].FirstSlideID;

            IsNextSlideAvailable = true;

            CurrentSlideID = response[0].SlideID;

            // Previous is off on the lesson's first slide, and also when the lesson's
            // PausedSlideID is null or "0". It is on otherwise. The lesson's PausedSlideID is used
            // here, not the one in the response. The same rule is repeated in the other handlers.
            if (CurrentSlideID.Equals(CurrentRALRIVELUserSingleton.SelectedLesson.FirstSlideID))
            {
                IsPreviousSlideAvailable = false;
            }
            else if (CurrentRALRIVELUserSingleton.SelectedLesson.PausedSlideID == null)
            {
                IsPreviousSlideAvailable = false;
            }
            else if (CurrentRALRIVELUserSingleton.SelectedLesson.PausedSlideID.Equals("0"))
            {
                IsPreviousSlideAvailable = false;
            }
            else
            {
                IsPreviousSlideAvailable = true;
            }

            // HasBackGroundImage is compared with the string "1"; any other value removes the
            // background.
            if (response[0].HasBackGroundImage.Equals("1"))
            {
                BackgroundImageSource = CurrentUserSingleton.Instance.BackgroundImageSource2;
                OnPropertyChanged(nameof(BackgroundImageSource));
            }
            else
                BackgroundImageSource = null;


            // Copied into a new list, so the settings below are made on the row objects of this
            // copy before they are published.
            List<ListTextModel> originalListModel = new List<ListTextModel>(response[0].ListTexts);

            int count = 0;
            bool isLinePrevious = false;
            string previousSlideInterval = "0";

            foreach (ListTextModel list in originalListModel)
            {
                list.Index = count;

                // A row that follows a line row gets no top spacing. For example, rows [text,
                // line, text] leave IsTopSpacingRequired as it was on row 0 and set it to false on
                // row 2.
                if (isLinePrevious)
                {
                    list.IsTopSpacingRequired = false;
                    isLinePrevious = false;
                }
                if (list.IsLine)
                {
                    isLinePrevious = true;
                }

                // A row timing of "0" becomes the previous row's timing plus 3. For example, the
                // timings "0", "5", "0" become 3, 5 and 8. int.Parse throws if the previous timing
                // is not an integer.
                if (list.SlideInternalSecs.Equals("0"))
                {
                    list.SlideInternalSecs = $"{int.Parse(previousSlideInterval) + 3}";
                }

                // Rows of text type "5" whose image is not the literal "AA==" get their base64
                // image decoded; Convert.FromBase64String throws on text that is not valid base64.
                if (list.TextTypeID.Equals("5"))
                {
                    if (!list.ListTextImage.Equals("AA=="))
                    {
                        byte[] bytes = Convert.FromBase64String(list.ListTextImage);
                        list.IsImage = true;



                        // The lambda captures the decoded bytes and gives out a new stream on each
                        // call, so the row image can be loaded more than once.
                        list.ListImageSource = ImageSource.FromStream(() => {

                            return new System.IO.MemoryStream(bytes);
                        });

                    }
                }

                previousSlideInterval = list.SlideInternalSecs;
                count++;
            }


            // Shows as "current of last", for example SlideID "3" and LastSlideID "10" give "3 of
            // 10".
            SlideNumber = response[0].SlideID + " of " + response[0].LastSlideID;
            ListItems = new ListTextItemLists(originalListModel);


            OnPropertyChanged(nameof(ListItems));
            OnPropertyChanged(nameof(SlideNumber));

            CurrentUserSingleton.SelectedLessonID = response[0].LessonID;

            // Tells the view the type and ID of the new slide and passes the rows it should
            // animate.
            OnSlideTypeChange?.Invoke(Items2.Items[0].SlideType, Items2.Items[0].SlideID, ListItems);
        }

        /// <summary>
        /// Shows an image slide. It writes the image file (and the audio file when there is audio),
        /// fills the navigation state and decodes the base64 image into ImageSource2.
        /// </summary>
        private void HandleImageType(SlideModel[] response)
        {
            IHelper helper = DependencyService.Get<IHelper>();


            IsSlideImageVisible = true;
            
            SlideDescription = response[0].SlideDescription;

            // Because && binds tighter than ||, this is true when the image is not null and the
            // audio is "AA==", or whenever the audio is null or empty. In those cases only the
            // image file is written and the slide is marked as an image without audio.
            if (response[0].Image != null && response[0].Audio == "AA==" || string.IsNullOrEmpty(response[0].Audio))
            {
                IsSlideImageWithoutAudio = true;
                helper.GenerateImageFile(response[0].Image, LessonSlideType.IMAGESLIDETYPE, response[0].SlideID, "");
            }
            else
            {
                helper.GenerateImageFile(response[0].Image, LessonSlideType.IMAGESLIDETYPE, response[0].SlideID, "");
                helper.GenerateAudioFile(response[0].Audio, LessonSlideType.IMAGESLIDETYPE, response[0].SlideID);
            }

            NextSlideID = response[0].NextSlideID;
            PausedSlideID = response[0].PausedSlideID;
            IsNextSlideAvailable = true;

            CurrentSlideID = response[0].SlideID;

            if (CurrentSlideID.Equals(CurrentRALRIVELUserSingleton.SelectedLesson.FirstSlideID))
            {
                IsPreviousSlideAvailable = false;
            }
            else if (CurrentRALRIVELUserSingleton.SelectedLesson.PausedSlideID == null)
            {
                IsPreviousSlideAvailable = false;
            }
            else if (CurrentRALRIVELUserSingleton.SelectedLesson.PausedSlideID.Equals("0"))
            {
                IsPreviousSlideAvailable = false;
            }
            else
            {
                IsPreviousSlideAvailable = true;
            }

            ImageSource.FromResource(helper.GetPath(LessonSlideType.IMAGESLIDETYPE, ContentType.AUDIO));

            // The view can use either this file path or ImageSource2 below, which is built
            // straight from the response bytes.
            ImageTypeURL = helper.GetPath(LessonSlideType.IMAGESLIDETYPE, ContentType.IMAGE);

            // Decoded on every image slide whatever branch was taken above;
            // Convert.FromBase64String throws if Image is not valid base64.
            byte[] bytes = Convert.FromBase64String(response[0].Image);

            ImageSource2 = ImageSource.FromStream(()=>
            {
                
                return new System.IO.MemoryStream(bytes);
            });            

            SlideNumber = response[0].SlideID + " of " + response[0].LastSlideID;
            OnPropertyChanged(nameof(SlideNumber));
            
            
            CurrentUserSingleton.SelectedLessonID = response[0].LessonID;
            OnSlideTypeChange?.Invoke(Items2.Items[0].SlideType, Items2.Items[0].SlideID, ListItems);
        }

        /// <summary>
        /// Shows a video slide: the helper writes the video file, and the navigation state and
        /// slide number follow the same rules as the other slide types. IsAudioPlayingComplete is
        /// not touched here, so it stays false as ResetSlideState left it.
        /// </summary>
        private void HandleVideoType(SlideModel[] response)
        {
            IHelper helper = DependencyService.Get<IHelper>();


            IsSlideVideoVisible = true;

            SlideDescription = response[0].SlideDescription;

            helper.GenerateVideoFile(response[0].Video, LessonSlideType.VIDEOSLIDETYPE, response[0].SlideID);

            NextSlideID = response[0].NextSlideID;
            PausedSlideID = response[0].PausedSlideID;
            IsNextSlideAvailable = true;

            CurrentSlideID = response[0].SlideID;

            if (CurrentSlideID.Equals(CurrentRALRIVELUserSingleton.SelectedLesson.FirstSlideID))
            {
                IsPreviousSlideAvailable = false;
            }
            else if (CurrentRALRIVELUserSingleton.SelectedLesson.PausedSlideID == null)
            {
                IsPreviousSlideAvailable = false;
            }
            else if (CurrentRALRIVELUserSingleton.SelectedLesson.PausedSlideID.Equals("0"))
            {
                IsPreviousSlideAvailable = false;
            }
            else
            {
                IsPreviousSlideAvailable = true;
            }
            
            
            SlideNumber = response[0].SlideID + " of " + response[0].LastSlideID;
            
            OnPropertyChanged(nameof(SlideNumber));
            
            CurrentUserSingleton.SelectedLessonID = response[0].LessonID;
            OnSlideTypeChange?.Invoke(Items2.Items[0].SlideType, Items2.Items[0].SlideID, ListItems);
            
        }

        /// <summary>
        /// Shows one or more external links. It is used for an external slide from GetSlide and for
        /// the resource list from GetNEResources. Each SlideModel in the array becomes one tappable
        /// link row.
        /// </summary>
        private void HandleExternalType(SlideModel[] response)
        {
            IHelper helper = DependencyService.Get<IHelper>();


            IsSlideExternalVisible = true;
            // The first entry's SlideTypeID is overwritten with "4" for both callers.
            response[0].SlideTypeID = "4";
            // Resource entries carry no slide description, so a fixed "Resources" title is shown
            // instead.
            if (IsNEResourcesRequest)
            {
                SlideDescription = "Resources";
            }
            else
            {
                SlideDescription = response[0].SlideDescription;
            }

            ExternalLink = response[0].External;
            NextSlideID = response[0].NextSlideID;
            PausedSlideID = response[0].PausedSlideID;

            IsNextSlideAvailable = true;

            // Pages with no audio count as finished at once, which lets Next be enabled. Resource
            // entries always fall in this case, since they carry no audio.
            if (string.IsNullOrEmpty(response[0].Audio) || response[0].Audio.Equals("AA=="))
                IsAudioPlayingComplete = true;

            // Resource entries have no SlideID, so the slide number is blanked rather than showing
            // " of ".
            if (!string.IsNullOrEmpty(response[0].SlideID))
            {
                SlideNumber = response[0].SlideID + " of " + response[0].LastSlideID;
            }
            else
            {
                SlideNumber = "";
            }

            OnPropertyChanged(nameof(SlideNumber));

            CurrentSlideID = response[0].SlideID;

            List<ListTextModel> listModel = new List<ListTextModel>();

            
            // Every row is a link of text type "5" with a timing of "0", and a null description
            // becomes an empty label.
            foreach(SlideModel model in response)
            {
                ListTextModel listItem = new ListTextModel();
                listItem.Link = model.External;
                listItem.SlideInternalSecs = "0";
                listItem.TextTypeID = "5";
                listItem.IsLink = true;
                listItem.ListText = model.Description == null ? "" : model.Description;
                listModel.Add(listItem);
            }

            // Tested first, because resource entries have no SlideID, so CurrentSlideID is null
            // here and calling Equals on it would throw. On the resource page Previous is always
            // enabled.
            if (IsNEResourcesRequest)
            {
                IsPreviousSlideAvailable = true;
            }
            else
            {
                if (CurrentSlideID.Equals(CurrentRALRIVELUserSingleton.SelectedLesson.FirstSlideID))
                {
                    IsPreviousSlideAvailable = false;
                }
                else if (CurrentRALRIVELUserSingleton.SelectedLesson.PausedSlideID == null)
                {
                    IsPreviousSlideAvailable = false;
                }
                else if (CurrentRALRIVELUserSingleton.SelectedLesson.PausedSlideID.Equals("0"))
                {
                    IsPreviousSlideAvailable = false;
                }
                else
                {
                    IsPreviousSlideAvailable = true;
                }
            }

            // Numbers the link rows 0, 1, 2 and so on, in the order of the response.
            int externalLinkCount = 0;
            foreach (ListTextModel link in listModel)
            {
                link.Index = externalLinkCount;
                externalLinkCount++;
            }

            ListItems = new ListTextItemLists(listModel);
            OnPropertyChanged(nameof(ListItems));
            
            CurrentUserSingleton.SelectedLessonID = response[0].LessonID;
            OnSlideTypeChange?.Invoke(Items2.Items[0].SlideType, Items2.Items[0].SlideID, ListItems);
        }

        /// <summary>
        /// Starts a question slide with only its first question. It flattens that question into a
        /// header row followed by its option rows; later questions are added one at a time by
        /// OnQuestionOptionSelected.
        /// </summary>
        private void HandleQuestionType(SlideModel[] response)
        {
            IHelper helper = DependencyService.Get<IHelper>();
            // Clears any option left over from an earlier slide, so the CellAction message does
            // not act on it.
            CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel = null;

            IsSlideQuestionVisible = true;
            SlideDescription = response[0].SlideDescription;




            // OriginalQuestions and questionModels are two separate lists built from the same
            // response questions.
            OriginalQuestions = response[0].Questions.OfType<QuestionModel>().ToList();
            List<QuestionModel> questionModels = response[0].Questions.OfType<QuestionModel>().ToList();

            List<QuestionOptionModel> questionOptions = new List<QuestionOptionModel>();

            foreach (QuestionModel question in questionModels)
            {
                QuestionOptionModel q = new QuestionOptionModel();
                q.Description = question.Question;
                q.QuestionID = question.QuestionID;
                q.IsSelected = false;
                q.IsOption = false;
                // Header rows are marked by IsOption false and OptionID "0". AppendPayLoad and
                // OnQuestionOptionSelected tell headers from options by IsOption.
                q.OptionID = "0";
                q.QuestionOrder = question.QuestionOrder;



                questionOptions.Add(q);
                foreach (ResponseModel response1 in question.Responses)
                {
                    QuestionOptionModel option = new QuestionOptionModel();
                    option.QuestionID = question.QuestionID;
                    option.OptionID = response1.QuestionResponseID;
                    option.Description = response1.Response;
                    option.IsSelected = false;
                    option.IsOption = true;
                    option.QuestionOrder = question.QuestionOrder;
                    questionOptions.Add(option);
                }
                // Stops after the first question, so only it and its options are shown. For
                // example, with Q1 (2 options) and Q2 (3 options) the list starts with 3 rows.
                break;
            }

            // The answers for ClientResponse will be collected from this list, which the view's
            // Questions is copied from.
            CurrentQuestions = questionOptions;

            int count = 0;

            foreach (QuestionOptionModel question in questionOptions)
            {
                question.Index = count;
                count++;
            }
            // Built from a copy, so ResetSlideState can clear Questions.Items without losing
            // CurrentQuestions.
            Questions = new QuestionOptionLists(new List<QuestionOptionModel>(CurrentQuestions));


            NextSlideID = response[0].NextSlideID;
            PausedSlideID = response[0].PausedSlideID;


            IsNextSlideAvailable = true;

            CurrentSlideID = response[0].SlideID;

            if (CurrentSlideID.Equals(CurrentRALRIVELUserSingleton.SelectedLesson.FirstSlideID))
            {
                IsPreviousSlideAvailable = false;
            }
            else if (CurrentRALRIVELUserSingleton.SelectedLesson.PausedSlideID == null)
            {
                IsPreviousSlideAvailable = false;
            }
            else if (CurrentRALRIVELUserSingleton.SelectedLesson.PausedSlideID.Equals("0"))
            {
                IsPreviousSlideAvailable = false;
            }
            else
            {
                IsPreviousSlideAvailable = true;
            }
            
            SlideNumber = response[0].SlideID + " of " + response[0].LastSlideID;
            
            OnPropertyChanged(nameof(SlideNumber));
            
            CurrentUserSingleton.SelectedLessonID = response[0].LessonID;
            OnSlideTypeChange?.Invoke(Items2.Items[0].SlideType, Items2.Items[0].SlideID, ListItems);
        }

        public void OnSlideSelected(SlideModel lessionModel)
        {
        }

        /// <summary>
        /// Loads the slide in SelectedSlideID; callers set that ID first.
        /// </summary>
        public void NavigateToSlide()
        {
            GetSlide();
        }

        /// <summary>
        /// Shown after the last slide. It asks for the lesson's resource links, turns each into a
        /// SlideModel with only External and Description set, and shows them as an external-link
        /// page. If the service returns null, it goes straight to the success page.
        /// </summary>
        public async void GetNEResources()
        {
            ResetSlideState();
            // Set before the request, so HandleExternalType chooses the resource title and its
            // Previous rule.
            IsNEResourcesRequest = true;
            // Clears the last tapped link, so a CellAction message does not open it again on the
            // new page.
            CurrentUserSingleton.selectedResourceLink = null;

            IsBusy = true;

            if (Items2 != null && Items2.Items.Count() > 0)
            {
                Items2.Items.Clear();
            }

            IsRefreshing = true;
            IsNotEmpty = false;
            ShowDefaultMessage = true;

            // The payload carries the answers still held in CurrentQuestions, in the same format
            // as GETSLIDE.
            NEResourceModel[] response = (NEResourceModel[])await ProcessWebServiceRequest(WebServiceRequestType.GETNERESOURCES);

            // A null response ends the lesson here and leaves the busy and refreshing flags as
            // they were set above.
            if (response == null)
            {
                WCCPush(NavigationType.SLIDESUCCESSNAVIGATION);
                return;
            }

            // An empty array gives an empty Items2, so the default message is shown and no link
            // page is built.
            int count = response.Length;
            SlideModel[] slideModel = new SlideModel[count];

            for (int i = 0; i < count; i++)
            {
                SlideModel item = new SlideModel();
                item.External = response[i].ResourceLink;
                item.Description = response[i].ResourceName;
                slideModel[i] = item;
            }

            if (slideModel != null)
            {
                Items2 = new SlidesItemList(new List<SlideModel>(slideModel));
            }
            if (Items2 != null)
            {
                if (Items2.Items.Count() > 0)
                {
                    IsNotEmpty = true;
                    ShowDefaultMessage = false;
                    // Only entries with External and Description are passed, so SlideID,
                    // NextSlideID and the other slide fields are null in HandleExternalType.
                    HandleExternalType(slideModel);
                    IsSlideListViewVisible = false;
                    IsSlideImageVisible = false;
                    IsSlideVideoVisible = false;
                    IsSlideQuestionVisible = false;
                }
                else
                {
                    IsNotEmpty = false;
                    ShowDefaultMessage = true;
                }
            }
            else
            {
                IsNotEmpty = false;
                ShowDefaultMessage = true;
            }

            IsBusy = false;
            IsRefreshing = false;
        }

        /// <summary>
        /// Handles a tapped option on a question slide. It toggles the option and clears the others
        /// of that question, drops every row whose QuestionOrder is later than the tapped
        /// question's, then appends one follow-up question. The follow-up is the question that
        /// depends on this exact answer or, failing that, the next question by order.
        /// </summary>
        public void OnQuestionOptionSelected()
        {
            Boolean isSelected = false;
            QuestionOptionModel additionalQuestion = new QuestionOptionModel();
            foreach (QuestionOptionModel option in CurrentQuestions)
            {
                // The tapped option is matched by QuestionID and OptionID, and tapping a selected
                // option again deselects it. The other option rows of the same question are
                // deselected; header rows are left as they are.
                if (option.QuestionID.Equals(CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel.QuestionID) && option.OptionID.Equals(CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel.OptionID))
                {
                    option.IsSelected = !option.IsSelected;
                    isSelected = true;
                    String orderNumber = option.QuestionOrder;
                }
                else if (option.QuestionID.Equals(CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel.QuestionID) && option.IsOption)
                {
                    option.IsSelected = false;
                }
                // Rows are grouped by question, so once the tapped option has been handled and a
                // row of another question is reached, the rest of the list cannot match and the
                // loop stops.
                if (isSelected & !option.QuestionID.Equals(CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel.QuestionID))
                {
                    break;
                }
            }

            // For example, tapping an option of order "2" keeps every row of order 1 or 2 and
            // drops a follow-up of order 3 shown earlier, so changing an answer replaces what came
            // after it. With order "0" nothing is trimmed, and int.Parse throws on a non-numeric
            // order.
            if (!CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel.QuestionOrder.Equals("0"))
            {
                List<QuestionOptionModel> options = new List<QuestionOptionModel>();

                foreach (QuestionOptionModel option in CurrentQuestions)
                {
                    if (int.Parse(option.QuestionOrder) <= int.Parse(CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel.QuestionOrder))
                    {
                        options.Add(option);
                    }
                }
                CurrentQuestions = options;
            }

            additionalQuestion = new QuestionOptionModel();
            QuestionModel additionalQA = null;

            // A dependent question is matched on both the question ID and the chosen option ID, so
            // different answers can lead to different follow-ups.
            foreach (QuestionModel qaModel in OriginalQuestions)
            {
                if (qaModel.DependentQuestionID.Equals(CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel.QuestionID) && qaModel.DependentQuestionResponseID.Equals(CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel.OptionID))
                {
                    additionalQA = qaModel;
                    break;
                }
            }

            // With no dependent question, the fallback is the first question, in the service's
            // order, whose QuestionOrder is greater than the tapped one's.
            if (additionalQA == null)
            {
                foreach (QuestionModel qaModel in OriginalQuestions)
                {
                    if (int.Parse(qaModel.QuestionOrder) > int.Parse(CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel.QuestionOrder))
                    {
                        additionalQA = qaModel;
                        break;
                    }
                }
            }

            // The follow-up is added as a header with OptionID "0" and then its options, all given
            // its QuestionOrder, so the next tap can trim them again.
            if (additionalQA != null)
            {
                additionalQuestion.Description = additionalQA.Question;
                additionalQuestion.QuestionID = additionalQA.QuestionID;
                additionalQuestion.IsSelected = false;
                additionalQuestion.IsOption = false;
                additionalQuestion.OptionID = "0";
                additionalQuestion.QuestionOrder = additionalQA.QuestionOrder;

                CurrentQuestions.Add(additionalQuestion);
                foreach (ResponseModel response1 in additionalQA.Responses)
                {
                    QuestionOptionModel additionalquestionOption = new QuestionOptionModel();
                    additionalquestionOption.QuestionID = additionalQA.QuestionID;
                    additionalquestionOption.OptionID = response1.QuestionResponseID;
                    additionalquestionOption.Description = response1.Response;
                    additionalquestionOption.IsSelected = false;
                    additionalquestionOption.IsOption = true;
                    additionalquestionOption.QuestionOrder = additionalQA.QuestionOrder;
                    CurrentQuestions.Add(additionalquestionOption);
                    // A follow-up with options turns completion off, so Next stays off until a
                    // later answer leads nowhere further. A follow-up with no options leaves the
                    // flag as it was.
                    IsAudioPlayingComplete = false;
                }
            }
            else
            {
                // No further question means the form is finished, which can enable Next.
                IsAudioPlayingComplete = true;
            }

            // Indexes are renumbered after the list was trimmed and extended, so they run 0, 1, 2
            // and so on again.
            int count = 0;

            foreach (QuestionOptionModel option in CurrentQuestions)
            {
                option.Index = count;
                count++;
            }

            // The view gets a new copy of the list, and the extra notification below is raised
            // after the one from the setter.
            Questions = new QuestionOptionLists(new List<QuestionOptionModel>(CurrentQuestions));
            OnPropertyChanged(nameof(Questions));
        }

        /// <summary>
        /// Each read builds a new command. It acts only when Previous is enabled and the lesson has
        /// a PausedSlideID other than "0".
        /// </summary>
        public ICommand PreviousSlideCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    if (IsPreviousSlideAvailable)
                    {
                        // The same lesson check as the Previous rule; when it fails, no slide is
                        // loaded, but the ID is still added to the list below.
                        if (CurrentRALRIVELUserSingleton.SelectedLesson.PausedSlideID != null && !CurrentRALRIVELUserSingleton.SelectedLesson.PausedSlideID.Equals("0"))
                        {
                            ResetSlideState();
                            if (!string.IsNullOrEmpty(PausedSlideID))
                            {
                                // The PausedSlideID from the last response wins; PreviousSlideID,
                                // which NextSlideCommand recorded, is used only when it is empty.
                                CurrentUserSingleton.SelectedSlideID = PausedSlideID;
                            }
                            else
                            {
                                CurrentUserSingleton.SelectedSlideID = PreviousSlideID;
                            }
                            NavigateToSlide();
                        }
                        // Adds whatever SelectedSlideID now holds, whether or not a slide was
                        // loaded above.
                        slideIDList.Add(CurrentUserSingleton.SelectedSlideID);
                    }

                    
                });
            }
        }

        /// <summary>
        /// Reloads the slide in SelectedSlideID, which re-sends the current answers and restarts
        /// the slide's media.
        /// </summary>
        public ICommand ReplaySlideCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    GetSlide();
                });
            }
        }

        /// <summary>
        /// Uses the play/pause image name as the playback state. play_on starts playback, and
        /// pause_on pauses it and stops the list animations. pause_off and any other name do
        /// nothing.
        /// </summary>
        public ICommand PlaySlideCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    // Setting the completion flag to false switches the image to pause_on through
                    // its setter before the player is told to play.
                    if (PlayPauseImageString.Equals("play_on.png"))
                    {
                        IsAudioPlayingComplete = false;
                        OnPlayPauseChange?.Invoke(true);
                        NutritionEducationListViewCell.StopAnimation = false;
                    }
                    else if (PlayPauseImageString.Equals("pause_on.png"))
                    {
                        // The image is set straight to play_on here, without changing
                        // IsAudioPlayingComplete, so the next tap takes the play branch again.
                        PlayPauseImageString = "play_on.png";
                        OnPlayPauseChange?.Invoke(false);
                        NutritionEducationListViewCell.StopAnimation = true;
                    }

                });
            }
        }

        /// <summary>
        /// Moves forward. A null NextSlideID ends the lesson. "0" first loads the resource links
        /// and, when they are already on screen, ends the lesson. Any other ID loads that slide
        /// after recording the current one as PreviousSlideID.
        /// </summary>
        public ICommand NextSlideCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    if (NextSlideID == null)
                    {
                        WCCPush(NavigationType.SLIDESUCCESSNAVIGATION);
                    }
                    else if (NextSlideID.Equals("0"))
                    {
                        // A second Next on the resource page finishes the lesson instead of
                        // requesting the resources again.
                        if (IsNEResourcesRequest)
                        {
                            WCCPush(NavigationType.SLIDESUCCESSNAVIGATION);
                        }
                        else
                        {
                            // SelectedSlideID becomes "0" here; GetNEResources does not use it,
                            // but a later GetSlide would request that ID.
                            IsNEResourcesRequest = true;
                            PreviousSlideID = CurrentSlideID;
                            CurrentUserSingleton.SelectedSlideID = NextSlideID;
                            GetNEResources();
                        }
                    }
                    else
                    {
                        // The current ID is recorded before moving on, so Previous can return here
                        // when no PausedSlideID is given.
                        PreviousSlideID = CurrentSlideID;
                        CurrentUserSingleton.SelectedSlideID = NextSlideID;
                        NavigateToSlide();
                    }

                    // Runs on every branch, including the ones that go to the success page.
                    slideIDList.Add(CurrentUserSingleton.SelectedSlideID);
                });

            }
        }

        /// <summary>
        /// Opens the link held in CurrentUserSingleton.selectedResourceLink, which the view sets
        /// when a link row is tapped; GetNEResources clears it.
        /// </summary>
        public ICommand ExternalLinkCommand
        {

            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    // Only an absolute URI is opened. Opening it sets the refresh flag so the
                    // slide reloads when the page is refreshed.
                    Uri linkUri;
                    if (Uri.TryCreate(CurrentUserSingleton.selectedResourceLink, UriKind.Absolute, out linkUri))
                    {
                        Device.OpenUri(linkUri);
                        CurrentUserSingleton.isSlideRefresh = true;
                    }
                });
            }
        }

        /// <summary>
        /// Runs the question logic only when an option has been stored in the singleton; the
        /// CellAction message also checks this before it runs the command.
        /// </summary>
        public ICommand QuestionOptionCommand
        {

            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    if (CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel != null)
                    {
                        OnQuestionOptionSelected();
                    }
                });
            }
        }

        public ICommand VideoPlayCommand
        {
            get
            {
                return new Xamarin.Forms.Command(() =>
                {
                    
                });
            }
        }

        /// <summary>
        /// Pops the page from the navigation stack and does no cleanup here; cleanup comes from the
        /// "SlidePageCleanup" message.
        /// </summary>
        public ICommand BackCommand
        {
            get
            {
                return new Xamarin.Forms.Command(async () =>
                {
                    await _navigation.PopAsync();
                });
            }
        }

        /// <summary>
        /// Static, so the view's handlers are shared by every instance of this class. It starts
        /// with an empty delegate, so raising it needs no subscriber.
        /// </summary>
        public static event OnSlideTypeChange OnSlideTypeChange = delegate { };

        /// <summary>
        /// Raised with true to start playback and false to pause, from PlaySlideCommand.
        /// </summary>
        public static event OnPlayPause OnPlayPauseChange = delegate { };

        /// <summary>
        /// Raised with true by ResetSlideState and cleanup to reset the player before another slide
        /// is shown.
        /// </summary>
        public static event OnPlayPause ResetPlayer = delegate { };

    }
}
