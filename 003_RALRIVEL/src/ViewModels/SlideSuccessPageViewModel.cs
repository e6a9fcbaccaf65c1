/*
 * Drives the page shown after a slide lesson ends: it shows a congratulations heading and text,
 * language-dependent button labels and a busy state, and sends the user back to the navigation
 * root. The constructor reads the selected lesson title and the user token and subscribes to the
 * refresh and cleanup messages. Refresh rebuilds the labels and calls MakeCongratulationsMessage.
 * Cleanup clears the page and the shared congratulations message and screen language held in
 * CurrentRALRIVELUserSingleton. Most commands go through WCCPush, which pops to root only for the
 * SLIDESUCCESSNAVIGATION type.
 */
using Config;
using Enums;
using Factories;
using Interfaces;
using RALRIVEL.Models.Core;
using MvvmHelpers;
using Services;
using System;
using System.Windows.Input;
using DraviRia.Extensions;
using DraviRia.ViewModels;
using DalsaNor.Interfaces;
using RALRIVEL.Extensions;
using RALRIVEL.Models;
using RALRIVEL.Service.RALRIVELMobileServiceAgent;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace RALRIVEL.ViewModels
{
    public class SlideSuccessPageViewModel : RALRIVELViewModel
    {
        #region "  Global Variables  "
        private string _lessionDescription;
        private string _thanksRating;
        private string _feedbackEntry;
        private string _lessionName;

        private bool _isLessonStart;
        private bool _isLessonCompleted;
        
        private bool _isGivenRating;
        private bool _isRefreshing;
        private bool _isOnLoadAnimation;
        
        private bool _isNEResourcesRequest;

        /// <summary>
        /// Read once from the current user in the constructor; refresh does not read it again.
        /// </summary>
        private string Token;

        #endregion
        #region "  Properties  "
        /// <summary>
        /// Each label indexes a per-language array with BaseConfiguration.LangNum, so the text
        /// follows a language change only when PropertyChanged is raised for it, as refresh does
        /// for three of them.
        /// </summary>
        public string TextStartOver { get { return BaseConfiguration.TextStartOver[BaseConfiguration.LangNum]; } }
        public string TextStart { get { return BaseConfiguration.TextClasses[BaseConfiguration.LangNum]; } }
        public string TextResume { get { return BaseConfiguration.TextResume[BaseConfiguration.LangNum]; } }
        public string TextSubmit { get { return BaseConfiguration.TextSubmit[BaseConfiguration.LangNum]; } }
        public string TextClasses { get { return BaseConfiguration.TextClasses[BaseConfiguration.LangNum]; } }
        public string LessonDescription
        {
            get { return _lessionDescription; }
            set { _lessionDescription = value; OnPropertyChanged(); }
        }
        public string ThanksRating
        {
            get { return _thanksRating; }
            set { _thanksRating = value; OnPropertyChanged(); }
        }
        
        public string FeedbackEntry
        {
            get { return _feedbackEntry; }
            set { _feedbackEntry = value; OnPropertyChanged(); }
        }

        public string LessonName
        {
            get { return _lessionName; }
            set { _lessionName = value; OnPropertyChanged(); }
        }
        
        public bool IsLessonStart
        {
            get { return _isLessonStart; }
            set { _isLessonStart = value; OnPropertyChanged(); }
        }
        public bool IsLessonCompleted
        {
            get { return _isLessonCompleted; }
            set { _isLessonCompleted = value; OnPropertyChanged(); }
        }
        
        public bool IsGivenRating
        {
            get { return _isGivenRating; }
            set { _isGivenRating = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Setting this also sets IsBusy to the same value, so a busy indicator bound to IsBusy
        /// follows refreshes.
        /// </summary>
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { _isRefreshing = value; OnPropertyChanged(); IsBusy = value; }
        }

        /// <summary>
        /// Like IsRefreshing, this writes through to IsBusy; the constructor sets it false, which
        /// also clears IsBusy.
        /// </summary>
        public bool IsOnLoadAnimation
        {
            get { return _isOnLoadAnimation; }
            set { _isOnLoadAnimation = value; OnPropertyChanged(); IsBusy = value; }
        }
        
        public bool IsNEResourcesRequest
        {
            get { return _isNEResourcesRequest; }
            set { _isNEResourcesRequest = value; OnPropertyChanged(); }
        }

        #endregion

        #region "  Constructors  "

        public SlideSuccessPageViewModel(INavigator navigator,
                           IWICService service,
                           IDialogProvider dialogProvider,
                           IViewFactory viewFactory,
                           IThemeManager themeManager,
                           IAnalyticsReport analyticsreport,
                           IAppContext appContext
                           )
            : base(navigator,
                    service,
                    dialogProvider,
                    viewFactory,
                    themeManager,
                    analyticsreport,
                    appContext
                    )
        {

            // SelectedLesson is read through the type name, not Instance, and its Title is
            // dereferenced, so it has to be non-null before this view model is built.
            Title = CurrentRALRIVELUserSingleton.SelectedLesson.Title;
            IsOnLoadAnimation = false;
            
            IsLessonStart = true;
            IsGivenRating = true;
            
            // Index 0 is used here regardless of LangNum, so the rating thanks text always comes
            // from the first entry of the array.
            ThanksRating = BaseConfiguration.TextRatingSubmit[0];
            
            Token = CurrentUserSingleton.Instance.CurrentUser.UserToken;
            
            // The first argument is the MessagingCenter subscriber key, here the string "Refresh";
            // sending message "SlideSuccessPage" with a string sender and a string argument runs
            // refresh, and the argument is ignored.
            MessagingCenter.Subscribe<string, string>("Refresh", "SlideSuccessPage", (sender, arg) =>
            {
                refresh();
            });

             // The cleanup subscription uses the subscriber key "Cleanup" and is made here and
             // again on every refresh.
             MessagingCenter.Subscribe<string, string>("Cleanup", "SlideSuccessPageCleanup", (sender, arg) =>
            {
                cleanup();
            });
            
            
            
        }

        /// <summary>
        /// Runs none of the setup above: no title, token, label defaults or message subscriptions.
        /// </summary>
        public SlideSuccessPageViewModel()
        {

        }

        #endregion

        /// <summary>
        /// Empties the page text and both shared values in the singleton. With
        /// SlideCongratulationsMessage emptied, the next MakeCongratulationsMessage falls back to
        /// the built-in heading and text. IsRefreshing, and with it IsBusy, is left true here until
        /// the next refresh sets it false.
        /// </summary>
        void cleanup()
        {
            IsRefreshing = true;
            LessonName = "";
            LessonDescription = "";

            RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage = "";
            RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.Instance.SlideCongratulationsMessage = "";
        }

        public override void refresh()
        {
            // IsBusy stays true from here until IsRefreshing is reset below, covering base.refresh
            // and the title read.
            IsRefreshing = true;
            FaTitle = BaseConfiguration.TextClass[0];
            base.refresh();
            Title = CurrentRALRIVELUserSingleton.SelectedLesson.Title;
            IsLessonStart = true;
            
            // Raised by name because these getters have no backing field; a LangNum change made
            // elsewhere reaches the view only this way.
            OnPropertyChanged("TextStartOver");
            OnPropertyChanged("TextStart");
            OnPropertyChanged("TextResume");
            OnPropertyChanged("IsLessonStart");
            OnPropertyChanged("IsLessonCompleted");
            IsRefreshing = false;
            
            // Repeats the constructor's cleanup subscription on each refresh, under the same
            // subscriber key.
            MessagingCenter.Subscribe<string, string>("Cleanup", "SlideSuccessPageCleanup", (sender, arg) =>
            {
                cleanup();
            });

            // Run last, so the heading and text reflect the message as it stands at the end of
            // refresh.
            MakeCongratulationsMessage();
        }

        /// <summary>
        /// Splits SlideCongratulationsMessage at the two-character sequence backslash followed by n
        /// (a literal backslash, not a newline). The part before becomes LessonName and the part
        /// after becomes LessonDescription. For Great job\nYou finished written literally,
        /// LessonName is Great job and LessonDescription is You finished.
        /// </summary>
        void MakeCongratulationsMessage()
        {
            if (!string.IsNullOrEmpty(CurrentRALRIVELUserSingleton.Instance.SlideCongratulationsMessage) && CurrentRALRIVELUserSingleton.Instance.SlideCongratulationsMessage.Contains("\\n"))
            {
                int indexOfDelimiter = CurrentRALRIVELUserSingleton.Instance.SlideCongratulationsMessage.IndexOf("\\n");
                string name = CurrentRALRIVELUserSingleton.Instance.SlideCongratulationsMessage.Substring(0, indexOfDelimiter);
                // Adding 2 to indexOfDelimiter drops both delimiter characters. The shortened text
                // is written back to the singleton, so a later call sees only the remainder and
                // either splits again at its next delimiter or takes the default branch.
                CurrentRALRIVELUserSingleton.Instance.SlideCongratulationsMessage = CurrentRALRIVELUserSingleton.Instance.SlideCongratulationsMessage.Substring(indexOfDelimiter+2);
                LessonName = name;
                LessonDescription = CurrentRALRIVELUserSingleton.Instance.SlideCongratulationsMessage;
            }
            else
            {
                // Without a usable message, only the exact code "es" picks index 1 of the built-in
                // arrays; any other value, including the empty string left by cleanup, picks index
                // 0.
                if (CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage == "es")
                {
                    LessonName = BaseConfiguration.TextCongratulations[1];
                    LessonDescription = BaseConfiguration.TextSuccessfullyCompletedClass[1];
                }
                else
                {
                    LessonName = BaseConfiguration.TextCongratulations[0];
                    LessonDescription = BaseConfiguration.TextSuccessfullyCompletedClass[0];
                }
            }


            OnPropertyChanged("LessonName");
            OnPropertyChanged("LessonDescription");
        }
        #region "  Methods  "

        /// <summary>
        /// Declared async void, so callers cannot await it. IsBusy is cleared only after
        /// PopToRootAsync completes, and any other navigation type just sets and clears IsBusy.
        /// </summary>
        public override async void WCCPush(NavigationType type)
        {
            IsBusy = true;

            // Compared by Value, so any NavigationType carrying the same Value also pops to root.
            if (type.Value == NavigationType.SLIDESUCCESSNAVIGATION.Value)
            {
                await _navigation.PopToRootAsync();
            }

            IsBusy = false;
        }

        public void OnLessonSelected(RALRIVEL.Models.Core.LessonModel lessionModel)
        {

        }

        /// <summary>
        /// SlideID is not read; this does the same as StartLessonCommand.
        /// </summary>
        public void NavigateToSlide(string SlideID)
        {
            WCCPush(NavigationType.SLIDESUCCESSNAVIGATION);
        }


        #endregion

        #region "  Commands  "

        /// <summary>
        /// Each get builds a new Command. StartLessonCommand and ResumeLessonCommand both end in
        /// PopToRootAsync through WCCPush.
        /// </summary>
        public ICommand StartLessonCommand
        {
            get
            {
                return new Command(() =>
                {
                    WCCPush(NavigationType.SLIDESUCCESSNAVIGATION);
                });
            }
        }

        public ICommand ResumeLessonCommand
        {
            get
            {
                return new Command(() =>
                {
                    WCCPush(NavigationType.SLIDESUCCESSNAVIGATION);
                });
            }
        }

        public ICommand ClassesCommand
        {
            get
            {
                return new Command(() =>
                {
                    SLIDESUCCESSNAVIGATION();
                });
            }
        }

        /// <summary>
        /// Sets the shared completed flag on CurrentUserSingleton and refreshes Title before
        /// navigating, so the flag is already set when the pop to root starts.
        /// </summary>
        void SLIDESUCCESSNAVIGATION()
        {
            Title = CurrentRALRIVELUserSingleton.SelectedLesson.Title;
            CurrentUserSingleton.IsLessonCompelted = true;
            WCCPush(NavigationType.SLIDESUCCESSNAVIGATION);
            
        }

        /// <summary>
        /// Pops a single page, unlike the other commands that pop to root, and does not touch
        /// IsBusy.
        /// </summary>
        public ICommand BackCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await _navigation.PopAsync();
                });
            }
        }
        

        #endregion
    }
}
