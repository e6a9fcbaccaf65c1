/*
 * Drives a lesson slide player page. It asks a web service for one slide at a time, turns the
 * first returned SlideModel into bindable state for a list, image, video, external-link or
 * question layout, and tells the view through static events. GetSlide and GetNEResources each
 * start with ResetSlideState and send a request whose payload AppendPayLoad builds from shared
 * singletons and the current answers; they then pass the array to a Handle method that sets
 * visibility flags, navigation IDs and SlideNumber. Navigation commands write
 * CurrentUserSingleton.SelectedSlideID before reloading, and slideIDList records visited IDs so
 * Previous can look one up by slide number. The icon setters call each other in a chain, so
 * changing audio or next-slide state recomputes the Next, Refresh and Play/Pause icons together.
 */
using System;
using Autofac;
using Xamarin.Forms;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SoldaRex.Models;
using Newtonsoft.Json;
using Services;
using Enums;
using DraviRia.Extensions;
using Core;
using Interfaces;
using Factories;
using RALRIVEL.Extensions;
using RALRIVEL.Service.RALRIVELMobileServiceAgent;
using RALRIVEL.Models.Core;

namespace RALRIVEL.ViewModels
{
    // Delegate Event
    public delegate void OnSlideTypeChange(LessonSlideType lessonSlideModel, string slideID, ListTextItemLists listTextItems);
    /// <summary>
    /// Signature shared by OnPlayPauseChange and ResetPlayer. PlaySlideCommand passes true when
    /// playback should start and false when it should pause, while ResetSlideState and cleanup pass
    /// true to ResetPlayer.
    /// </summary>
    public delegate void OnPlayPause(bool canPlay);

    public class SlidePageViewModel : RALRIVELViewModel
    {
        /// <summary>
        /// Static, so every instance raises the same event and subscribers stay attached across
        /// instances. Each event starts with an empty delegate, so the handler methods can invoke
        /// it directly without a null check even when no view has subscribed.
        /// </summary>
        public static event OnSlideTypeChange OnSlideTypeChange = delegate { };
        public static event OnPlayPause OnPlayPauseChange = delegate { };
        public static event OnPlayPause ResetPlayer = delegate { };
        /// <summary>
        /// Visited slide IDs in visit order. GetSlide adds the lesson's FirstSlideID once, and
        /// NextSlideCommand appends each ID it selects. PreviousSlideCommand reads index
        /// CurrentSlideID minus 2, so after visiting "1", "2" and "3", standing on "3" reads index
        /// 1 and goes back to "2". cleanup empties it.
        /// </summary>
        List<string> slideIDList = new List<string>();
        private double _progressPercent;
        /// <summary>
        /// String facade over a 0..1 fraction so the view can bind text. An unparsable string
        /// leaves TryParse's result at 0, and the value is clamped, so "1.5" stores 1 and "-2"
        /// stores 0. Setting it updates Progress and raises Progress's change, not its own.
        /// </summary>
        public string ProgressPercent
        {
            get { return _progressPercent.ToString(); }
            set
            {
                double progress;
                double.TryParse(value, out progress);

                // The comparison uses the unclamped parsed value, so repeating an out-of-range
                // input such as "1.5" while 1 is stored still runs the rest and raises Progress
                // again.
                if (_progressPercent == progress)
                    return;

                _progressPercent = Math.Max(0, Math.Min(progress, 1));
                Progress = _progressPercent;
                OnPropertyChanged (nameof(Progress));
            }
        }

        private string _duration;
        public string Duration
        {
            get { return _duration; }
            set
            {
                _duration = value;
                OnPropertyChanged (nameof(Duration));
            }
        }

        private string _slideNumber;
        public string SlideNumber
        {
            get { return _slideNumber; }
            set
            {
                _slideNumber = value;
                OnPropertyChanged(nameof(SlideNumber));
            }
        }

        /// <summary>
        /// Clamped copy of ProgressPercent, written only by that setter.
        /// </summary>
        public double Progress { get; private set; }

        /// <summary>
        /// Each label indexes its per-language text array with the current LangNum, so it follows
        /// the language active when the property is read.
        /// </summary>
        public string TextPrevious => global::Config.BaseConfiguration.TextPrevious[global::Config.BaseConfiguration.LangNum];

        public string TextNext => global::Config.BaseConfiguration.TextNext[global::Config.BaseConfiguration.LangNum];

        public string TextResume => global::Config.BaseConfiguration.TextResume[global::Config.BaseConfiguration.LangNum];

        public string TextLoading => global::Config.BaseConfiguration.TextLoading[global::Config.BaseConfiguration.LangNum];

        private bool _isAudioPlayingComplete;
        /// <summary>
        /// Drives the Next and Play/Pause icons. The field is stored first because the setters
        /// reached below read IsAudioPlayingComplete back: NextImageString's setter recomputes
        /// RefreshImageString, whose setter recomputes PlayPauseImageString from this flag.
        /// </summary>
        public bool IsAudioPlayingComplete
        {
            get { return _isAudioPlayingComplete; }
            set
            {
                _isAudioPlayingComplete = value;

                // Next lights up only when the audio is done and a next slide exists;
                // IsNextSlideAvailable's setter applies the same rule from the other side.
                if (value && IsNextSlideAvailable)
                {
                    NextImageString = "next_on.png";
                }
                else
                {
                    NextImageString = "next_off.png";
                }

                // Question slides keep whatever Play/Pause icon they already had. Otherwise busy
                // wins over playback state, so while loading the icon is pause_off whatever value
                // is being set.
                if (!IsSlideQuestionVisible)
                {
                    if (IsBusy)
                    {
                        PlayPauseImageString = "pause_off.png";
                    }
                    else if (value)
                    {
                        PlayPauseImageString = "play_on.png";
                    }
                    else
                    {
                        PlayPauseImageString = "pause_on.png";
                    }
                }

                // Refresh is disabled for as long as IsBusy is true.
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

        private string _pausedSlideID;
        public string PausedSlideID
        {
            get { return _pausedSlideID; }
            set
            {
                _pausedSlideID = value;
                OnPropertyChanged(nameof(PausedSlideID));
            }
        }

        private string _nextSlideID;
        public string NextSlideID
        {
            get { return _nextSlideID; }
            set
            {
                _nextSlideID = value;
                OnPropertyChanged(nameof(NextSlideID));
            }
        }

        private string _currentSlideID;
        public string CurrentSlideID
        {
            get { return _currentSlideID; }
            set
            {
                _currentSlideID = value;
                OnPropertyChanged(nameof(CurrentSlideID));
            }
        }

        private string _lessionDescription;
        public string SlideDescription
        {
            get { return _lessionDescription; }
            set
            {
                _lessionDescription = value;
                OnPropertyChanged(nameof(SlideDescription));
            }
        }

        private string _slideName;
        public string SlideName
        {
            get { return _slideName; }
            set
            {
                _slideName = value;
                OnPropertyChanged(nameof(SlideName));
            }
        }

        private bool _isSlideStart;
        public bool IsSlideStart
        {
            get { return _isSlideStart; }
            set
            {
                _isSlideStart = value;
                OnPropertyChanged(nameof(IsSlideStart));
            }
        }

        private SlidesItemList _items;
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

        private ListTextItemLists _listItems;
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

        private bool _isNotEmpty;
        public bool IsNotEmpty
        {
            get { return _isNotEmpty; }
            set
            {
                _isNotEmpty = value;
                OnPropertyChanged(nameof(IsNotEmpty));
            }
        }

        private bool _isRefreshing;
        /// <summary>
        /// Also drives IsBusy, so turning IsRefreshing off at the end of GetSlide, GetNEResources
        /// or refresh clears the busy state too.
        /// </summary>
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set
            {
                _isRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
                IsBusy = value;
            }
        }

        private bool _showDefaultMessage;
        public bool ShowDefaultMessage
        {
            get { return _showDefaultMessage; }
            set
            {
                _showDefaultMessage = value;
                OnPropertyChanged(nameof(ShowDefaultMessage));
            }
        }

        private bool _isSlideListViewVisible;
        public bool IsSlideListViewVisible
        {
            get { return _isSlideListViewVisible; }
            set
            {
                _isSlideListViewVisible = value;
                OnPropertyChanged(nameof(IsSlideListViewVisible));
            }
        }

        private bool _isSlideImageVisible;
        public bool IsSlideImageVisible
        {
            get { return _isSlideImageVisible; }
            set
            {
                _isSlideImageVisible = value;
                OnPropertyChanged(nameof(IsSlideImageVisible));
            }
        }

        private bool _isSlideImageWithoutAudio;
        public bool IsSlideImageWithoutAudio
        {
            get { return _isSlideImageWithoutAudio; }
            set
            {
                _isSlideImageWithoutAudio = value;
                OnPropertyChanged(nameof(IsSlideImageWithoutAudio));
            }
        }

        private bool _isSlideVideoVisible;
        public bool IsSlideVideoVisible
        {
            get { return _isSlideVideoVisible; }
            set
            {
                _isSlideVideoVisible = value;
                OnPropertyChanged(nameof(IsSlideVideoVisible));
            }
        }

        private bool _isSlideExternalVisible;
        public bool IsSlideExternalVisible
        {
            get { return _isSlideExternalVisible; }
            set
            {
                _isSlideExternalVisible = value;
                OnPropertyChanged(nameof(IsSlideExternalVisible));
            }
        }

        private bool _isSlideQuestionVisible;
        public bool IsSlideQuestionVisible
        {
            get { return _isSlideQuestionVisible; }
            set
            {
                _isSlideQuestionVisible = value;
                OnPropertyChanged(nameof(IsSlideQuestionVisible));
            }
        }

        private bool _isPreviousSlideAvailable;
        /// <summary>
        /// Swaps the Previous icon to match. Assigning PreviousImageString also recomputes the
        /// Refresh icon and, through it, the Play/Pause icon.
        /// </summary>
        public bool IsPreviousSlideAvailable
        {
            get { return _isPreviousSlideAvailable; }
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

        private bool _isNextSlideAvailable;
        /// <summary>
        /// Next lights up only if the audio is also complete; otherwise the icon stays off even
        /// with a next slide available.
        /// </summary>
        public bool IsNextSlideAvailable
        {
            get { return _isNextSlideAvailable; }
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

        private string _imageTypeURL;
        public string ImageTypeURL
        {
            get { return _imageTypeURL; }
            set
            {
                _imageTypeURL = value;
                OnPropertyChanged(nameof(ImageTypeURL));
            }
        }

        private ImageSource _imageSource2;
        public ImageSource ImageSource2
        {
            get { return _imageSource2; }
            set
            {
                _imageSource2 = value;
                OnPropertyChanged(nameof(ImageSource2));
            }
        }

        private string _externalLink;
        public string ExternalLink
        {
            get { return _externalLink; }
            set
            {
                _externalLink = value;
                OnPropertyChanged(nameof(ExternalLink));
            }
        }

        private QuestionOptionLists _questions;
        /// <summary>
        /// Bindable wrapper built from a copy of CurrentQuestions. It is replaced rather than
        /// edited whenever the visible rows change, and cleanup and ResetSlideState clear its
        /// Items.
        /// </summary>
        public QuestionOptionLists Questions
        {
            get { return _questions; }
            set
            {
                _questions = value;
                OnPropertyChanged(nameof(Questions));
            }
        }

        private List<QuestionModel> _originalQuestions;
        /// <summary>
        /// Every QuestionModel of the current question slide as received. OnQuestionOptionSelected
        /// searches it for the next question to reveal.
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

        private List<QuestionOptionModel> _currentQuestions;
        /// <summary>
        /// Flat rows currently shown: each question row (IsOption false, OptionID "0") followed by
        /// its option rows. AppendPayLoad turns the selected rows into ClientResponse, so the list
        /// is cleared only after a request has been built or when going back.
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

        private QuestionOptionModel _selectedQuestionOptionModel;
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

        private string _previousImageString;
        /// <summary>
        /// Besides storing the icon name, recomputes the Refresh icon from IsBusy; that assignment
        /// in turn recomputes Play/Pause.
        /// </summary>
        public string PreviousImageString
        {
            get { return _previousImageString; }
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

        private string _nextImageString;
        /// <summary>
        /// Same cascade as PreviousImageString: the Refresh icon and then Play/Pause are recomputed
        /// whenever the Next icon changes.
        /// </summary>
        public string NextImageString
        {
            get { return _nextImageString; }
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

        private string _refreshImageString;
        /// <summary>
        /// Recomputes Play/Pause from IsBusy and IsAudioPlayingComplete unless a question slide is
        /// visible. This is why setting almost any icon ends up refreshing Play/Pause as well.
        /// </summary>
        public string RefreshImageString
        {
            get { return _refreshImageString; }
            set
            {
                _refreshImageString = value;

                if (!IsSlideQuestionVisible)
                {
                    if (IsBusy)
                    {
                        PlayPauseImageString = "pause_off.png";
                    }
                    else if (IsAudioPlayingComplete)
                    {
                        PlayPauseImageString = "play_on.png";
                    }
                    else
                    {
                        PlayPauseImageString = "pause_on.png";
                    }
                }

                OnPropertyChanged(nameof(RefreshImageString));
            }
        }

        private string _playPauseImageString;
        public string PlayPauseImageString
        {
            get { return _playPauseImageString; }
            set
            {
                _playPauseImageString = value;
                OnPropertyChanged(nameof(PlayPauseImageString));
            }
        }

        private bool _isPlaying;
        /// <summary>
        /// Leaves PlayPauseImageString unchanged but raises its change along with the Refresh icon,
        /// so the view re-reads both icons after playback state flips.
        /// </summary>
        public bool IsPlaying
        {
            get { return _isPlaying; }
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

        private bool _isNEResourcesRequest;
        public bool IsNEResourcesRequest
        {
            get { return _isNEResourcesRequest; }
            set
            {
                _isNEResourcesRequest = value;
                OnPropertyChanged(nameof(IsNEResourcesRequest));
            }
        }

        private bool _isPreviousQARequest;
        public bool IsPreviousQARequest
        {
            get { return _isPreviousQARequest; }
            set
            {
                _isPreviousQARequest = value;
                OnPropertyChanged(nameof(IsPreviousQARequest));
            }
        }

        private ImageSource _backgroundImageSource;
        public ImageSource BackgroundImageSource
        {
            get { return _backgroundImageSource; }
            set
            {
                _backgroundImageSource = value;
                OnPropertyChanged(nameof(BackgroundImageSource));
            }
        }

        /// <summary>
        /// User token read at construction. AppendPayLoad writes it back into the current user if
        /// that user's token is empty by the time a request is built.
        /// </summary>
        string Token;

        /// <summary>
        /// Title comes from the selected lesson, so CurrentRALRIVELUserSingleton.SelectedLesson
        /// must be set before this constructor runs.
        /// </summary>
        public SlidePageViewModel(INavigator navigator, IWICService service,
                                  IDialogProvider dialogProvider,
                                  IViewFactory viewFactory,
                                  IThemeManager themeManager,
                                  DalsaNor.Interfaces.IAnalyticsReport analyticsreport,
                                  IAppContext appContext)
         : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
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

            // The "SlidePage" message, with a string sender and string argument, reloads the page
            // through refresh; the first argument is the subscriber object for this subscription.
            MessagingCenter.Subscribe<string, string>("Refresh", "SlidePage", (sender, arg) =>
            {
                refresh ();
            });

            // For the "SlidePageExternal" message, a pending question-option selection takes
            // priority. The return keeps a resource link from also being opened for the same
            // message.
            MessagingCenter.Subscribe<string, string>("CellAction", "SlidePageExternal", (sender, arg) =>
            {
                if (CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel != null)
                {
                    QuestionOptionCommand.Execute(null);
                    return;
                }

                if (CurrentUserSingleton.selectedResourceLink != null)
                {
                    ExternalLinkCommand.Execute(null);
                }
            });

            // The "SlidePageCleanup" message resets the whole page through cleanup.
            MessagingCenter.Subscribe<string, string>("Cleanup", "SlidePageCleanup", (sender, arg) =>
            {
                cleanup();
            });
        }

        /// <summary>
        /// Builds an instance with no services, no initial state and no message subscriptions.
        /// </summary>
        public SlidePageViewModel()
        {
        }

        /// <summary>
        /// Full teardown for leaving the page. Beyond ResetSlideState's work, it also clears the
        /// slide number, progress, CurrentQuestions, the selected option and the visited-slide
        /// history. IsRefreshing is set to true, which also sets IsBusy, and both stay on until the
        /// next refresh or GetSlide turns them off.
        /// </summary>
        private void cleanup()
        {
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
            // Parses to 0, so progress and Progress return to the start.
            ProgressPercent = "0";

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
            ResetPlayer(true);
            // Emptied so PreviousSlideCommand cannot pick up IDs from an earlier visit when the
            // page is reused.
            slideIDList.Clear();
        }

        /// <summary>
        /// Reloads the slide only when isSlideRefresh is set, which ExternalLinkCommand does after
        /// opening a link. Clearing the flag first makes later refreshes skip the reload. GetSlide
        /// is async void, so IsRefreshing is turned off here as soon as GetSlide reaches its first
        /// await, and GetSlide clears it again when it finishes.
        /// </summary>
        public override void refresh()
        {
            IsRefreshing = true;
            // Uses index 0 of TextClass rather than LangNum.
            FaTitle = global::Config.BaseConfiguration.TextClass[0];
            base.refresh();
            Title = CurrentRALRIVELUserSingleton.SelectedLesson.Title;

            if(CurrentUserSingleton.isSlideRefresh)
            {
                CurrentUserSingleton.isSlideRefresh = false;                
                GetSlide();
            }
            
            IsRefreshing = false;
        }

        /// <summary>
        /// Only SLIDESUCCESSNAVIGATION, compared by Value, pushes a page; any other type just sets
        /// and clears IsBusy.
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
        /// Builds the service payload for the three request types this page sends; any other type
        /// gets an empty RequestParams. GETSLIDE and GETNERESOURCES both carry a ClientResponse
        /// built from CurrentQuestions: each question row's Description, then " : " and that
        /// question's first selected option, with questions joined by " | ". For Q1 answered A and
        /// Q2 unanswered the result is "Q1 : A | Q2"; with no questions it is "".
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            RequestParams requestParams = new RequestParams();

            // Restores the token captured in the constructor if the current user's token is empty,
            // so every request built below carries one.
            if (string.IsNullOrEmpty(CurrentUserSingleton.Instance.CurrentUser.UserToken))
            {
                CurrentUserSingleton.Instance.CurrentUser.UserToken = Token;
            }

            if (requestType == WebServiceRequestType.GETSLIDE)
            {
                requestParams.Add("Token", CurrentUserSingleton.Instance.CurrentUser.UserToken);
                requestParams.Add("LessonID", CurrentRALRIVELUserSingleton.SelectedLesson.LessonID);
                requestParams.Add("SlideID", CurrentUserSingleton.SelectedSlideID);
                // Falls back to "en" when no screen language is selected.
                requestParams.Add("Language", string.IsNullOrEmpty(CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage) ? "en" : CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage);
                string answerResponse = "";
                if (CurrentQuestions != null)
                {
                    foreach (QuestionOptionModel questionOption in CurrentQuestions)
                    {
                        // Question rows only; their options are picked up by the inner loop.
                        if (!questionOption.IsOption)
                        {
                            if (!string.IsNullOrEmpty(answerResponse))
                            {
                                answerResponse = string.Format("{0} | ", answerResponse);
                            }
                            answerResponse = string.Format("{0}{1}", answerResponse, questionOption.Description);

                            // Scans the whole list for this question's selected option. The break
                            // keeps at most one option per question even if several are flagged.
                            foreach (QuestionOptionModel selectedOption in CurrentQuestions)
                            {
                                if (selectedOption.IsOption && selectedOption.IsSelected && selectedOption.QuestionID.Equals(questionOption.QuestionID))
                                {
                                    answerResponse = string.Format("{0} : {1}", answerResponse, selectedOption.Description);
                                    break;
                                }
                            }
                        }
                    }
                }

                requestParams.Add("ClientResponse", string.Format("{0}", answerResponse));
            }


            // Same ClientResponse text as GETSLIDE, but sent without SlideID or Language.
            if (requestType == WebServiceRequestType.GETNERESOURCES)
            {
                string answerResponse = "";
                if (CurrentQuestions != null)
                {
                    foreach (QuestionOptionModel questionOption in CurrentQuestions)
                    {
                        if (!questionOption.IsOption)
                        {
                            if (!string.IsNullOrEmpty(answerResponse))
                            {
                                answerResponse = string.Format("{0} | ", answerResponse);
                            }
                            answerResponse = string.Format("{0}{1}", answerResponse, questionOption.Description);

                            foreach (QuestionOptionModel selectedOption in CurrentQuestions)
                            {
                                if (selectedOption.IsOption && selectedOption.IsSelected && selectedOption.QuestionID.Equals(questionOption.QuestionID))
                                {
                                    answerResponse = string.Format("{0} : {1}", answerResponse, selectedOption.Description);
                                    break;
                                }
                            }
                        }
                    }
                }

                requestParams.Add("ClientResponse", string.Format("{0}", answerResponse));
                requestParams.Add("Token", CurrentUserSingleton.Instance.CurrentUser.UserToken);
                requestParams.Add("LessonID", CurrentRALRIVELUserSingleton.SelectedLesson.LessonID);
            }

            // GETLESSON needs only the token and the lesson ID.
            if (requestType == WebServiceRequestType.GETLESSON)
            {
                requestParams.Add("Token", CurrentUserSingleton.Instance.CurrentUser.UserToken);
                requestParams.Add("LessonID", CurrentRALRIVELUserSingleton.SelectedLesson.LessonID);
            }

            return requestParams;
        }

        void GetImageFromBytes(byte[] byteArrayIn)
        {
        }

        /// <summary>
        /// Returns the per-slide UI to a blank state before a new slide or resource list loads. It
        /// leaves CurrentQuestions, slideIDList and SlideNumber alone, so answers from a question
        /// slide are still present when AppendPayLoad builds the next request.
        /// IsAudioPlayingComplete and IsNextSlideAvailable both go false, which turns Next off, and
        /// ResetPlayer is raised with true.
        /// </summary>
        public void ResetSlideState()
        {
            // Static flag on the list cell; clearing it lets the list animation run for the new
            // slide.
            ExtendedViews.NutritionEducationListViewCell.StopAnimation = false;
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
            ResetPlayer(true);
        }

        /// <summary>
        /// Loads the slide named by CurrentUserSingleton.SelectedSlideID. After resetting state and
        /// clearing the bound lists in place, it sends GETSLIDE, records the lesson and first slide
        /// ID, replaces Items2 and dispatches on the first slide's type to a Handle method. It ends
        /// with IsBusy and IsRefreshing false; a null response shows the default message instead.
        /// </summary>
        public override async void GetSlide()
        {
            ResetSlideState();
            IsBusy = true;

            // Cleared in place, so the view sees the same list object emptied until Items2 is
            // replaced below.
            if (Items2 != null && Items2.Items.Count() > 0)
            {
                Items2.Items.Clear();
            }

            if (ListItems != null && ListItems.Items.Count() > 0)
            {
                ListItems.Items.Clear();
            }

            // Raised explicitly because clearing in place does not change the ListItems reference,
            // so its setter never ran.
            OnPropertyChanged(nameof(ListItems));

            IsRefreshing = true;
            IsNotEmpty = false;
            ShowDefaultMessage = true;

            // The as cast yields null both when the service returns nothing and when it returns
            // another type, and both take the empty-state path. The payload is built before
            // CurrentQuestions is cleared further down, so the previous slide's answers travel
            // with this request.
            var response = await ProcessWebServiceRequest(WebServiceRequestType.GETSLIDE) as SlideModel[];

            if (response == null)
            {
                Console.WriteLine("Service response is becoming null.......");
            }

            if (response != null)
            {
                // Only response[0] is read, so a non-null response needs at least one element. The
                // lesson ID the server reports is kept, and the lesson's first slide is added to
                // slideIDList only once.
                CurrentRALRIVELUserSingleton.SelectedLesson.LessonID = response[0].LessonID;
                if (!slideIDList.Contains(response[0].FirstSlideID))
                {
                    slideIDList.Add(response[0].FirstSlideID);
                }
            }

            // Set back to true only when the response turns out to be a question slide.
            IsPreviousQARequest = false;

            if(CurrentQuestions != null)
            {
                // Cleared after the request, so the old answers have already been sent;
                // HandleQuestionType assigns a fresh list if this is a question slide.
                CurrentQuestions.Clear();
            }

            if (response != null)
            {
                // Copies the array into a new list, so the bound item list does not share the
                // response array.
                Items2 = new SlidesItemList(new List<SlideModel>(response));
            }

            if (Items2 != null)
            {
                if (Items2.Items.Count() > 0)
                {
                    IsNotEmpty = true;
                    ShowDefaultMessage = false;

                    // Picks the layout from the first slide's type. After its handler runs, each
                    // case hides the other views. A type matching no case leaves every view flag
                    // as ResetSlideState set it, while IsNotEmpty is already true.
                    switch (response[0].SlideType.Value)
                    {
                        case (int)SlideTypeEnum.LISTTYPE:
                            HandleListType(response);
                            IsSlideImageVisible = false;
                            IsSlideVideoVisible = false;
                            IsSlideExternalVisible = false;
                            IsSlideQuestionVisible = false;
                            break;

                        case (int)SlideTypeEnum.IMAGETYPE:
                            HandleImageType(response);
                            IsSlideListViewVisible = false;
                            IsSlideVideoVisible = false;
                            IsSlideExternalVisible = false;
                            IsSlideQuestionVisible = false;
                            break;

                        case (int)SlideTypeEnum.VIDEOTYPE:
                            HandleVideoType(response);
                            IsSlideListViewVisible = false;
                            IsSlideImageVisible = false;
                            IsSlideImageWithoutAudio = false;
                            IsSlideExternalVisible = false;
                            IsSlideQuestionVisible = false;
                            break;

                        case (int)SlideTypeEnum.EXTERNALTYPE:
                            HandleExternalType(response);
                            IsSlideListViewVisible = false;
                            IsSlideImageVisible = false;
                            IsSlideImageWithoutAudio = false;
                            IsSlideVideoVisible = false;
                            IsSlideQuestionVisible = false;
                            break;

                        case (int)SlideTypeEnum.QUESTIONTYPE:
                            HandleQuestionType(response);
                            IsPreviousQARequest = true;
                            IsSlideListViewVisible = false;
                            IsSlideImageVisible = false;
                            IsSlideImageWithoutAudio = false;
                            IsSlideVideoVisible = false;
                            IsSlideExternalVisible = false;
                            break;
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

            IsBusy = false;
            IsRefreshing = false;
        }

        /// <summary>
        /// Shows a list slide: audio, navigation IDs, Previous state, an optional background and
        /// the processed text rows. It then raises OnSlideTypeChange with the new rows for the
        /// view.
        /// </summary>
        private void HandleListType(SlideModel[] response)
        {
            BackgroundImageSource = null;

            IHelper helper = DependencyService.Get<IHelper>();
            IsSlideListViewVisible = true;
            SlideDescription = response[0].SlideDescription;

            // A slide whose audio is empty or the "AA==" value counts as already played, so Next
            // can light up at once.
            if (string.IsNullOrEmpty(response[0].Audio) || response[0].Audio.Equals("AA=="))
            {
                IsAudioPlayingComplete = true;
            }

            // Called even when there is no audio, passing the helper whatever Audio holds.
            helper.GenerateAudioFile(response[0].Audio, LessonSlideType.LISTITEMSLIDETYPE, response[0].SlideID);

            NextSlideID = response[0].NextSlideID;
            PausedSlideID = response[0].PausedSlideID;

            // The first slide seen for the lesson becomes its FirstSlideID. Later slides keep that
            // value, so only that slide disables Previous.
            if (CurrentRALRIVELUserSingleton.SelectedLesson.FirstSlideID == null)
            {
                CurrentRALRIVELUserSingleton.SelectedLesson.FirstSlideID = response[0].FirstSlideID;
            }
            IsNextSlideAvailable = true;
            CurrentSlideID = response[0].SlideID;


            if (CurrentSlideID.Equals(CurrentRALRIVELUserSingleton.SelectedLesson.FirstSlideID))
            {
                IsPreviousSlideAvailable = false;
            }
            else
            {
                IsPreviousSlideAvailable = true;
            }

            // The flag arrives as a string, and only "1" applies the shared background image.
            if (response[0].HasBackGroundImage.Equals("1"))
            {
                BackgroundImageSource = CurrentUserSingleton.Instance.BackgroundImageSource2;
                OnPropertyChanged("BackgroundImageSource");
            }
            else
            {
                BackgroundImageSource = null;
            }

            List<ListTextModel> listTextItems = new List<ListTextModel>(response[0].ListTexts);
            int count = 0;
            bool isBreakLineEncountered = false;
            string previousQuestionDelay = "0";

            // Numbers the rows from 0 and fills in delays. A row that follows a line row loses its
            // top spacing. A delay of "0" becomes the previous row's delay plus 3, so delays "0",
            // "0", "5", "0" become "3", "6", "5", "8". Each delay must parse as an integer, since
            // the next row runs it through int.Parse.
            foreach (ListTextModel listTextModel in listTextItems)
            {
                listTextModel.Index = count;

                if (isBreakLineEncountered)
                {
                    listTextModel.IsTopSpacingRequired = false;
                    isBreakLineEncountered = false;
                }

                if (listTextModel.IsLine)
                {
                    isBreakLineEncountered = true;
                }

                if (listTextModel.SlideInternalSecs.Equals("0"))
                {
                    listTextModel.SlideInternalSecs = $"{int.Parse(previousQuestionDelay) + 3}";
                }

                // TextTypeID "5" marks an image row. Its base64 text is decoded unless it is the
                // "AA==" value.
                if (listTextModel.TextTypeID.Equals("5") && !listTextModel.ListTextImage.Equals("AA=="))
                {
                    byte[] imageByteArray = Convert.FromBase64String(listTextModel.ListTextImage);
                    listTextModel.IsImage = true;
                    // The decoded bytes are captured once, and each stream request gets a fresh
                    // MemoryStream over them, so the image can be loaded more than once.
                    listTextModel.ListImageSource = ImageSource.FromStream(() =>
                    {
                        return new MemoryStream(imageByteArray);
                    });
                }

                previousQuestionDelay = listTextModel.SlideInternalSecs;
                count++;
            }

            // Shown as "SlideID of LastSlideID", for example "2 of 7".
            SlideNumber = response[0].SlideID + " of " + response[0].LastSlideID;
            ListItems = new ListTextItemLists(listTextItems);
            OnPropertyChanged(nameof(ListItems));
            OnPropertyChanged(nameof(SlideNumber));
            CurrentUserSingleton.SelectedLessonID = response[0].LessonID;
            // Items2.Items[0] is the first slide of this response, so the event carries its type
            // and ID together with the rows just built.
            OnSlideTypeChange(Items2.Items[0].SlideType, Items2.Items[0].SlideID, ListItems);
        }

        /// <summary>
        /// Shows an image slide. It writes the image, and the audio when present, through the
        /// platform helper, sets navigation state, then decodes the image into ImageSource2 for
        /// binding.
        /// </summary>
        private void HandleImageType(SlideModel[] response)
        {
            IHelper helper = DependencyService.Get<IHelper>();
            IsSlideImageVisible = true;
            SlideDescription = response[0].SlideDescription;

            // Because && binds tighter than ||, this branch runs when Image is non-null with the
            // "AA==" audio, or whenever Audio is null or empty whatever Image holds. It marks the
            // slide as image-only and writes just the image file.
            if (response[0].Image != null && response[0].Audio == "AA==" || string.IsNullOrEmpty(response[0].Audio))
            {
                IsSlideImageWithoutAudio = true;
                helper.GenerateImageFile(response[0].Image, LessonSlideType.IMAGESLIDETYPE, response[0].SlideID, "");
            }
            else
            {
                helper.GenerateImageFile(response[0].Image, LessonSlideType.IMAGESLIDETYPE, response[0].SlideID, "");
                // Audio is written only in this branch, next to the image file for the same
                // SlideID.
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
            else
            {
                IsPreviousSlideAvailable = true;
            }

            string audioFilePath = helper.GetPath(LessonSlideType.IMAGESLIDETYPE, ContentType.AUDIO, "", false);
            
            ImageSource audiosource = ImageSource.FromResource(audioFilePath);

            // Path the helper gives for the image slide's image file, exposed to the view.
            ImageTypeURL = helper.GetPath(LessonSlideType.IMAGESLIDETYPE, ContentType.IMAGE, "", false);

            byte[] imageByteArray = Convert.FromBase64String(response[0].Image);
            // Same fresh-stream-per-request pattern as the list images.
            ImageSource2 = ImageSource.FromStream(() =>
            {
                return new MemoryStream(imageByteArray);
            });

            SlideNumber = response[0].SlideID + " of " + response[0].LastSlideID;
            OnPropertyChanged(nameof(SlideNumber));
            CurrentUserSingleton.SelectedLessonID = response[0].LessonID;
            // ListItems is passed as GetSlide left it, emptied in place or null, since image
            // slides build no rows.
            OnSlideTypeChange(Items2.Items[0].SlideType, Items2.Items[0].SlideID, ListItems);
        }

        /// <summary>
        /// Shows a video slide by handing the video data to the platform helper and setting
        /// navigation state and the slide number; the audio-complete flag is not touched here.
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
            else
            {
                IsPreviousSlideAvailable = true;
            }
            
            SlideNumber = response[0].SlideID + " of " + response[0].LastSlideID;
            OnPropertyChanged("SlideNumber");
            CurrentUserSingleton.SelectedLessonID = response[0].LessonID;
            OnSlideTypeChange(Items2.Items[0].SlideType, Items2.Items[0].SlideID, ListItems);
        }

        /// <summary>
        /// Serves both a single external-link slide from GETSLIDE and the resource list built by
        /// GetNEResources. Each SlideModel in the array becomes one link row with TextTypeID "5",
        /// IsLink set and delay "0", so three resources yield three rows.
        /// </summary>
        private void HandleExternalType(SlideModel[] response)
        {
            IHelper helper = DependencyService.Get<IHelper>();
            IsSlideExternalVisible = true;
            // The first model's type ID is set to "4" whatever it held, including resource models
            // built locally.
            response[0].SlideTypeID = "4";            

            // Resource lists get a fixed heading instead of a slide description.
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

            // As with list slides, missing or "AA==" audio counts as already played, so Next can
            // light up.
            if (string.IsNullOrEmpty(response[0].Audio) || response[0].Audio.Equals("AA=="))
            {
                IsAudioPlayingComplete = true;
            }

            // GetNEResources sets no SlideID on its models, so resource lists usually land in the
            // blank branch.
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

            List<ListTextModel> listTextItems = new List<ListTextModel>();

            foreach (SlideModel slideDTO in response)
            {
                ListTextModel listTextDTO = new ListTextModel
                {
                    Link = slideDTO.External,
                    SlideInternalSecs = "0",
                    TextTypeID = "5",
                    IsLink = true,
                    ListText = slideDTO.Description == null ? "" : slideDTO.Description
                };

                listTextItems.Add(listTextDTO);
            }

            // Checked before the FirstSlideID comparison, so resource lists, whose models carry no
            // SlideID, never call Equals on CurrentSlideID; Previous stays enabled for them.
            if (IsNEResourcesRequest)
            {
                IsPreviousSlideAvailable = true;
            }
            else if (CurrentSlideID.Equals(CurrentRALRIVELUserSingleton.SelectedLesson.FirstSlideID))
            {
                IsPreviousSlideAvailable = false;
            }
            else
            {
                IsPreviousSlideAvailable = true;
            }

            int count = 0;

            foreach (ListTextModel listTextModel in listTextItems)
            {
                listTextModel.Index = count;
                count++;
            }

            ListItems = new ListTextItemLists(listTextItems);
            OnPropertyChanged("ListItems");
            CurrentUserSingleton.SelectedLessonID = response[0].LessonID;
            OnSlideTypeChange(Items2.Items[0].SlideType, Items2.Items[0].SlideID, ListItems);
        }

        /// <summary>
        /// Shows a question slide. Only the first question of the response becomes rows, the
        /// question row followed by its options, because the loop breaks after one pass;
        /// OnQuestionOptionSelected adds later questions as answers come in. For a first question
        /// Q1 with responses R1 and R2, the rows are Q1, R1 and R2 with Index 0, 1 and 2.
        /// </summary>
        private void HandleQuestionType(SlideModel[] response)
        {
            IHelper helper = DependencyService.Get<IHelper>();
            // Clears any earlier selection, so the "SlidePageExternal" message does not replay an
            // old answer on this slide.
            CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel = null;
            IsSlideQuestionVisible = true;
            SlideDescription = response[0].SlideDescription;
            // OriginalQuestions and the local list are separate lists built from the same
            // QuestionModel objects.
            OriginalQuestions = response[0].Questions.OfType<QuestionModel>().ToList();
            List<QuestionModel> questions = response[0].Questions.OfType<QuestionModel>().ToList();
            List<QuestionOptionModel> listQuestionModels = new List<QuestionOptionModel>();

            foreach (QuestionModel questionModel in questions)
            {
                QuestionOptionModel questionOptionModel = new QuestionOptionModel
                {
                    Description = questionModel.Question,
                    QuestionID = questionModel.QuestionID,
                    IsSelected = false,
                    IsOption = false,
                    OptionID = "0",
                    QuestionOrder = questionModel.QuestionOrder
                };

                listQuestionModels.Add(questionOptionModel);

                foreach (ResponseModel response_ in questionModel.Responses)
                {
                    QuestionOptionModel questionOptionModelResponses = new QuestionOptionModel
                    {
                        QuestionID = questionModel.QuestionID,
                        OptionID = response_.QuestionResponseID,
                        Description = response_.Response,
                        IsSelected = false,
                        IsOption = true,
                        QuestionOrder = questionModel.QuestionOrder
                    };

                    listQuestionModels.Add(questionOptionModelResponses);
                }
                break;
            }

            CurrentQuestions = listQuestionModels;

            int count = 0;

            foreach (QuestionOptionModel questionOptionModel in listQuestionModels)
            {
                questionOptionModel.Index = count;
                count++;
            }

            // Questions wraps a copy, so later edits to CurrentQuestions do not show until
            // Questions is rebuilt.
            Questions = new QuestionOptionLists(new List<QuestionOptionModel>(listQuestionModels));
            NextSlideID = response[0].NextSlideID;
            IsNextSlideAvailable = true;
            CurrentSlideID = response[0].SlideID;

            if (CurrentSlideID.Equals(CurrentRALRIVELUserSingleton.SelectedLesson.FirstSlideID))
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
            OnSlideTypeChange(Items2.Items[0].SlideType, Items2.Items[0].SlideID, ListItems);
        }

        public void OnSlideSelected(SlideModel lessionModel)
        {

        }

        /// <summary>
        /// Loads whichever slide SelectedSlideID names at that moment.
        /// </summary>
        public void NavigateToSlide()
        {
            GetSlide();
        }

        /// <summary>
        /// Loads the lesson's resource links after its last slide and shows them as an
        /// external-link list. The flag is set before the request, so HandleExternalType formats
        /// the result as resources. A null response goes straight to the success page; otherwise
        /// each NEResourceModel becomes a SlideModel holding only its link and name.
        /// </summary>
        public async void GetNEResources()
        {
            ResetSlideState();
            IsNEResourcesRequest = true;
            // Clears any link chosen earlier, so ExternalLinkCommand does not open a stale one.
            DraviRia.Extensions.CurrentUserSingleton.selectedResourceLink = null;
            IsBusy = true;

            if (Items2 != null && Items2.Items.Count() > 0)
            {
                Items2.Items.Clear();
            }

            IsRefreshing = true;
            IsNotEmpty = false;
            ShowDefaultMessage = true;

            var responseModel = await ProcessWebServiceRequest(WebServiceRequestType.GETNERESOURCES) as NEResourceModel[];

            if (responseModel == null)
            {
                // With no resources returned, the lesson ends here and the success page is pushed
                // through WCCPush.
                WCCPush(NavigationType.SLIDESUCCESSNAVIGATION);
                return;
            }

            // An empty array gives an empty Items2, which shows the default message without
            // calling HandleExternalType.
            int size = responseModel.Length;
            var response = new SlideModel[size];

            for (int index = 0; index < size; index++)
            {
                SlideModel model = new SlideModel();
                model.External = responseModel[index].ResourceLink;
                model.Description = responseModel[index].ResourceName;
                response[index] = model;
            }

            if (response != null)
            {
                Items2 = new SlidesItemList(new List<SlideModel>(response));
            }

            if (Items2 != null)
            {
                if (Items2.Items.Count() > 0)
                {
                    IsNotEmpty = true;
                    ShowDefaultMessage = false;

                    // The handler shows the external view; the lines after it hide the other
                    // layouts.
                    HandleExternalType(response);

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
        /// Applies a tap on a question option. It toggles the tapped row, keeps one selected option
        /// per question, trims rows of later questions and reveals the next question. Every row is
        /// matched against CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel, which must be
        /// non-null, as QuestionOptionCommand checks.
        /// </summary>
        public void OnQuestionOptionSelected()
        {
            bool canAddQuestionAndItsOption = false;
            QuestionOptionModel optionModel = new QuestionOptionModel();

            foreach (QuestionOptionModel questionOption in CurrentQuestions)
            {
                // The tapped row flips, and every other option of the same question is cleared, so
                // a question has at most one selected option.
                if (questionOption.QuestionID.Equals(CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel.QuestionID)
                    && questionOption.OptionID.Equals(CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel.OptionID))
                {
                    questionOption.IsSelected = !questionOption.IsSelected;
                    canAddQuestionAndItsOption = true;
                }
                else if (questionOption.QuestionID.Equals(CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel.QuestionID) && questionOption.IsOption)
                {
                    questionOption.IsSelected = false;
                }

                // Rows of one question sit together, so the first row of another question after
                // the tapped one ends the scan.
                if (canAddQuestionAndItsOption && (!questionOption.QuestionID.Equals(CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel.QuestionID)))
                {
                    break;
                }
            }          

            // Re-answering an earlier question drops every row with a higher order. For example,
            // with rows for orders 1, 2 and 3, a tap on an order-1 option keeps only the order-1
            // rows before the next question is added again. A QuestionOrder of "0" skips this
            // trimming.
            if (!CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel.QuestionOrder.Equals("0"))
            {
                List<QuestionOptionModel> questionOptionModels = new List<QuestionOptionModel>();

                foreach (QuestionOptionModel questionOption in CurrentQuestions)
                {
                    if (int.Parse(questionOption.QuestionOrder) <= int.Parse(CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel.QuestionOrder))
                    {
                        questionOptionModels.Add(questionOption);
                    }
                }

                CurrentQuestions = questionOptionModels;
            }

            QuestionOptionModel questionOptionModelOption = new QuestionOptionModel();

            QuestionModel dependentQuestionModel = null;

            // First choice is a question that depends on exactly this question and this option.
            foreach (QuestionModel questionModel in OriginalQuestions)
            {
                if (questionModel.DependentQuestionID.Equals(CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel.QuestionID)
                    && questionModel.DependentQuestionResponseID.Equals(CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel.OptionID))
                {
                    dependentQuestionModel = questionModel;
                    break;
                }
            }

            // Otherwise the next question is the first one in OriginalQuestions order with a
            // higher order. For a tap at order 1 with no dependent match, that is the first listed
            // question whose order is above 1.
            if (dependentQuestionModel == null)
            {
                foreach (QuestionModel questionModel in OriginalQuestions)
                {
                    if (int.Parse(questionModel.QuestionOrder) > int.Parse(CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel.QuestionOrder))
                    {
                        dependentQuestionModel = questionModel;
                        break;
                    }
                }
            }

            // Appends the chosen question and its options. Next stays off while a question with
            // options is pending; when no further question exists, the slide counts as complete.
            if (dependentQuestionModel != null)
            {
                questionOptionModelOption.Description = dependentQuestionModel.Question;
                questionOptionModelOption.QuestionID = dependentQuestionModel.QuestionID;
                questionOptionModelOption.IsSelected = false;
                questionOptionModelOption.IsOption = false;
                questionOptionModelOption.OptionID = "0";
                questionOptionModelOption.QuestionOrder = dependentQuestionModel.QuestionOrder;

                CurrentQuestions.Add(questionOptionModelOption);

                foreach (ResponseModel response_ in dependentQuestionModel.Responses)
                {
                    QuestionOptionModel questionOptionModelResponses = new QuestionOptionModel
                    {
                        QuestionID = dependentQuestionModel.QuestionID,
                        OptionID = response_.QuestionResponseID,
                        Description = response_.Response,
                        IsSelected = false,
                        IsOption = true,
                        QuestionOrder = dependentQuestionModel.QuestionOrder
                    };

                    CurrentQuestions.Add(questionOptionModelResponses);

                    // NOTE!!! Dont bypass slide for next question
                    IsAudioPlayingComplete = false;
                }
            }
            else
            {
                IsAudioPlayingComplete = true;
            }

            int count = 0;

            // Indexes are renumbered from 0 because rows may have been removed and appended.
            foreach (QuestionOptionModel questionOptionModel in CurrentQuestions)
            {
                questionOptionModel.Index = count;
                count++;
            }

            Questions = new QuestionOptionLists(new List<QuestionOptionModel>(CurrentQuestions));
            OnPropertyChanged("Questions");
        }

        /// <summary>
        /// Moves back using slideIDList. A new Command is created each time this property is read.
        /// </summary>
        public ICommand PreviousSlideCommand => new Command(() =>
        {
            if (IsPreviousSlideAvailable)
            {
                // A null CurrentSlideID makes the comparison null rather than false, so nothing
                // happens; on the first slide nothing happens either.
                if (CurrentSlideID?.Equals(CurrentRALRIVELUserSingleton.SelectedLesson.FirstSlideID) == false)
                {
                    // Slide IDs are numeric here. One is subtracted for the previous slide and one
                    // more for the zero-based list, so slide "4" reads index 2.
                    int currentID = Convert.ToInt32(CurrentSlideID) - 2;
                    try
                    {
                        // An index outside the list throws, which is caught and ends the command
                        // with no state changed.
                        CurrentUserSingleton.SelectedSlideID = slideIDList[currentID];
                    }
                    catch (Exception)
                    {
                        return;
                    }

                    ResetSlideState();

                    // Emptied so going back sends an empty ClientResponse rather than repeating
                    // the answers.
                    if (CurrentQuestions != null)
                    {
                        CurrentQuestions.Clear();
                    }

                    NavigateToSlide();
                }
            }
        });

        /// <summary>
        /// Reloads the slide SelectedSlideID still names, fetching it again from the service.
        /// </summary>
        public ICommand ReplaySlideCommand => new Command(() =>
        {
            GetSlide();
        });

        /// <summary>
        /// The current icon name stands for the play state. "play_on.png" starts playback: marking
        /// the audio incomplete switches the icon to pause_on when not busy, subscribers get true
        /// and the list animation resumes. "pause_on.png" pauses and stops the animation. Any other
        /// icon, such as pause_off while busy, does nothing.
        /// </summary>
        public ICommand PlaySlideCommand => new Command(() =>
        {
            if (PlayPauseImageString.Equals("play_on.png"))
            {
                IsAudioPlayingComplete = false;
                OnPlayPauseChange(true);
                ExtendedViews.NutritionEducationListViewCell.StopAnimation = false;
            }
            else if (PlayPauseImageString.Equals("pause_on.png"))
            {
                PlayPauseImageString = "play_on.png";
                OnPlayPauseChange(false);
                ExtendedViews.NutritionEducationListViewCell.StopAnimation = true;
            }
        });

        /// <summary>
        /// A null NextSlideID ends the lesson. "0" marks the last slide: the first time it loads
        /// the resource list, and once resources are showing it ends the lesson. Any other ID loads
        /// that slide.
        /// </summary>
        public ICommand NextSlideCommand => new Command(() =>
        {
            if (NextSlideID == null)
            {
                WCCPush(NavigationType.SLIDESUCCESSNAVIGATION);
            }
            else if (NextSlideID.Equals("0"))
            {
                if (IsNEResourcesRequest)
                {
                    WCCPush(NavigationType.SLIDESUCCESSNAVIGATION);
                }
                else
                {

                    IsNEResourcesRequest = true;
                    CurrentUserSingleton.SelectedSlideID = NextSlideID;
                    GetNEResources();
                }
            }
            else
            {
                CurrentUserSingleton.SelectedSlideID = NextSlideID;
                NavigateToSlide();
            }
            // Runs after every branch, so the list also receives "0" when resources load and the
            // unchanged SelectedSlideID when the success page is pushed.
            slideIDList.Add(CurrentUserSingleton.SelectedSlideID);

        });

        /// <summary>
        /// Opens the link chosen in the resource list and sets isSlideRefresh, so the next refresh
        /// reloads the current slide when the page comes back.
        /// </summary>
        public ICommand ExternalLinkCommand => new Command(() =>
        {
            if (!string.IsNullOrEmpty(DraviRia.Extensions.CurrentUserSingleton.selectedResourceLink))
            {
                Device.OpenUri(new Uri(DraviRia.Extensions.CurrentUserSingleton.selectedResourceLink));
                CurrentUserSingleton.isSlideRefresh = true;
            }
        });

        /// <summary>
        /// Ignores the call when no option is selected, which OnQuestionOptionSelected relies on.
        /// </summary>
        public ICommand QuestionOptionCommand => new Command(() =>
        {
            if (CurrentRALRIVELUserSingleton.SelectedQuestionOptionModel != null)
            {
                OnQuestionOptionSelected();
            }
        });

        public ICommand VideoPlayCommand => new Command(() =>
        {
        });

        /// <summary>
        /// Pops this page from the navigation stack.
        /// </summary>
        public ICommand BackCommand => new Command(async () =>
        {
            await this._navigation.PopAsync();
        });
    }
}
