/*
 * Shows the lesson stored in CurrentRALRIVELUserSingleton.SelectedLesson and lets the user start
 * it, resume it or start over. A "LessonInitialPage" message calls refresh, which fills the name,
 * duration, description and start flag from the shared lesson. refresh then calls GetLesson, which
 * fetches the server copy and stores it back into the shared state. The commands write the target
 * slide ID and a refresh flag into CurrentUserSingleton before pushing the slide page, so both are
 * set when that page is created. SelectedLesson must be non-null before construction and before
 * each refresh.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using System.Windows.Input;
using RALRIVEL.Extensions;
using RALRIVEL.Models.Core;
using Config;
using RALRIVEL.Service.RALRIVELMobileServiceAgent;
using Interfaces;
using Services;
using ViewModels;
using DalsaNor.Interfaces;
using Factories;

namespace RALRIVEL.ViewModels
{
    /// <summary>
    /// Start page for the lesson held in CurrentRALRIVELUserSingleton.SelectedLesson. It reads that
    /// shared lesson and replaces it with the server's copy, and it is driven by the
    /// "LessonInitialPage" and "LessonInitialPageCleanup" messages.
    /// </summary>
    public class LessonInitialPageViewModel : RALRIVELViewModel, ILessonInitialPageViewModel
    {
        #region page members

        private string _lessionDescription = "";
        /// <summary>
        /// Localized label. Each getter indexes a BaseConfiguration array by LangNum. These labels
        /// have no setters, so refresh raises their change notifications by name to show text for
        /// the current language.
        /// </summary>
        public string TextStartOver
        {
            get { return BaseConfiguration.TextStartOver[BaseConfiguration.LangNum]; }
        }
        public string TextStart
        
        {
            get { return BaseConfiguration.TextStart[BaseConfiguration.LangNum]; }
        }
        public string TextResume
         
        {
            get { return BaseConfiguration.TextResume[BaseConfiguration.LangNum]; }
        }
        
        public string LessonDescription
        {
            get
            {
                return _lessionDescription;
            }

            set
            {
                _lessionDescription = value;
                OnPropertyChanged("LessonDescription");
            }
        }

        private string _lessionName = "";
        public string LessonName
        {
            get
            {
                return _lessionName;
            }

            set
            {
                _lessionName = value;
                OnPropertyChanged("LessonName");
            }
        }

        private string _lessionDuration = "";
        public string LessionDuration
        {
            get
            {
                return _lessionDuration;
            }

            set
            {
                _lessionDuration = value;
                OnPropertyChanged("LessionDuration");
            }
        }

        private bool _isLessonStart = false;
        public bool IsLessonStart
        {
            set
            {
                _isLessonStart = value;
                OnPropertyChanged("IsLessonStart");
            }

            get
            {
                return _isLessonStart;
            }
        }
      
        private bool _isRefreshing = false;
        /// <summary>
        /// Setting this also assigns IsBusy the same value, so cleanup and refresh drive the busy
        /// indicator through this one property.
        /// </summary>
        public bool IsRefreshing
        {
            set
            {
                _isRefreshing = value;
                OnPropertyChanged("IsRefreshing");
                IsBusy = value;
            }

            get
            {
                return _isRefreshing;
            }
        }

        #endregion
        /// <summary>
        /// Returns this instance, the object the page binds to.
        /// </summary>
        public object GetViewModel()
        {
            return this;
        }

        public LessonInitialPageViewModel(INavigator navigator, IWICService service,
                IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport,IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager,analyticsreport,appContext)
        {
            // Reads the shared lesson during construction, so a lesson must already be selected
            // when this view model is built. LessonsPageViewModel.OnLessonSelected sets it before
            // pushing this page.
            Title = RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.SelectedLesson.Title;
            // The first argument is the subscriber key, here a literal string rather than this
            // instance, and the second is the message name. An unsubscribe must pass the same
            // string and message.
            MessagingCenter.Subscribe<string, string>("Refresh", "LessonInitialPage", delegate (string sender, string arg)
            {
                refresh();
            });

            MessagingCenter.Subscribe<string, string>("Cleanup", "LessonInitialPageCleanup", delegate (string sender, string arg)
            {
                cleanup();
            });

        }


        /// <summary>
        /// The parameterless constructor registers no message handlers and sets no Title. With this
        /// constructor, refresh and cleanup run only when called directly.
        /// </summary>
        public LessonInitialPageViewModel()
        {
        }

        /// <summary>
        /// Empties the name and description and sets IsRefreshing, which also sets IsBusy, so the
        /// page shows as busy until the next refresh ends. The duration and the start flag keep
        /// their values.
        /// </summary>
        private void cleanup()
        {
            IsRefreshing = true;
            LessonName = "";
            LessonDescription = "";
        }

        public override void refresh()
        {
            IsRefreshing = true;
            

            // FaTitle always uses index 0 of TextClass, whatever LangNum is, while Title follows
            // the shared lesson.
            FaTitle = BaseConfiguration.TextClass[0];
                          
            base.refresh();

            Title = RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.SelectedLesson.Title;

            LessonName = RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.SelectedLesson.Title;
            // Example: a Duration of 15 gives "Duration : 15 min". This label text does not change
            // with LangNum.
            LessionDuration = "Duration : " +  RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.SelectedLesson.Duration + " min";
            LessonDescription = RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.SelectedLesson.Description;    

            // A paused slide equal to the first slide counts as a lesson not yet started, so
            // IsLessonStart is true. Any other paused slide gives false.
            if (RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.SelectedLesson.FirstSlideID == RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.SelectedLesson.PausedSlideID)
            {
                IsLessonStart = true;
            }
            else
            {
                IsLessonStart = false;
            }
            
            // These properties have no setters, so they are raised here to re-read text for the
            // current LangNum.
            OnPropertyChanged("TextStartOver");
            OnPropertyChanged("TextStart");
            OnPropertyChanged("TextResume");
            OnPropertyChanged("IsLessonStart");

            // GetLesson is async void and not awaited. The next line runs as soon as GetLesson
            // yields at its first await, which can be before the server reply arrives. The fields
            // set above therefore come from the lesson held before that reply replaces it.
            GetLesson();
            IsRefreshing = false;

        }     

        /// <summary>
        /// Method responsible for appending request params
        /// </summary>
        public override SoldaRex.Models.RequestParams AppendPayLoad(Enums.WebServiceRequestType requestType)
        {
            var requestparams = new SoldaRex.Models.RequestParams();

            // Only GETLESSON adds keys; any other request type gets an empty parameter set.
            // Language falls back to "en" when no screen language is selected.
            if (requestType == Enums.WebServiceRequestType.GETLESSON)
            {
                //The order the key values added here should be accounted for, as service depends on that
                requestparams.Add("Token", DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser.UserToken);
                requestparams.Add("LessonID", RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.SelectedLesson.LessonID);
                requestparams.Add("Language", string.IsNullOrEmpty(RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage) ? "en" : RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage);
            }

            return requestparams;
        }

        /// <summary>
        /// Replaces the shared lesson with element 0 of the server result. It copies that lesson's
        /// ID and congratulations message into the user singletons; any further elements are
        /// ignored.
        /// </summary>
        public override async void GetLesson()
        {
            // IsBusy is set before the request and cleared after it, whether or not a lesson came
            // back.
            IsBusy = true;

            var result = await ProcessWebServiceRequest(Enums.WebServiceRequestType.GETLESSON);
            var ResultObj = (LessonModel [])result;

           
            if (result != null)
            {
                // The lesson is assigned first, so the background image check below reads the new
                // lesson's BackgroundImage.
                CurrentRALRIVELUserSingleton.SelectedLesson = ResultObj[0];

                DraviRia.Extensions.CurrentUserSingleton.SelectedLessonID = ResultObj[0].LessonID;

                RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.Instance.SlideCongratulationsMessage = ResultObj[0].CongratulationsMessage;

                // Convert.FromBase64String throws FormatException on malformed Base64 text. The
                // bytes are decoded once, and each stream request wraps them in a new
                // MemoryStream. A lesson without a background image keeps the current one.
                if (!string.IsNullOrEmpty(CurrentRALRIVELUserSingleton.SelectedLesson.BackgroundImage))
                {
                    var backgroundImageBytes = System.Convert.FromBase64String(CurrentRALRIVELUserSingleton.SelectedLesson.BackgroundImage);
                    DraviRia.Extensions.CurrentUserSingleton.Instance.BackgroundImageSource2 = ImageSource.FromStream(
                    () => new System.IO.MemoryStream(backgroundImageBytes));
                }

                
            }
           
            IsBusy = false;
        }

        #region Navigation

        public void OnLessonSelected(LessonModel lessionModel)
        {

        }

        public void OnLessonCompleted(LessonModel lessionModel)
        {

        }
        #endregion


        /// <summary>
        /// Each read of this property builds a new Command. Start and StartOver both navigate to
        /// FirstSlideID.
        /// </summary>
        public ICommand StartLessonCommand
        {
            get
            {
                return new Command(() =>
                {
                    NavigateToSlide(RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.SelectedLesson.FirstSlideID);
                    
                });
            }
        }

        /// <summary>
        /// Resume navigates to NextSlideID, not to the PausedSlideID that refresh compares.
        /// </summary>
        public ICommand ResumeLessonCommand
        {
            get
            {
                return new Command(() =>
                {
                    NavigateToSlide(RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.SelectedLesson.NextSlideID);
                   
                });
            }
        }


        public ICommand StartOverLessonCommand
        {
            get
            {
                return new Command(() =>
                {
                    NavigateToSlide(RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.SelectedLesson.FirstSlideID);
                   
                });
            }
        }



        /// <summary>
        /// Pops this page off the navigation stack.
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



        /// <summary>
        /// Only NEXTSLIDENAVIGATION pushes a page, the slide page. Other types only toggle IsBusy,
        /// and IsBusy is cleared once the push task finishes.
        /// </summary>
        public override async void WCCPush(Enums.NavigationType type)
        {
            IsBusy = true;
            if (type.Value == Enums.NavigationType.NEXTSLIDENAVIGATION.Value)
                await _navigation.PushAsync<SlidePageViewModel>();

            IsBusy = false;
        }



        /// <summary>
        /// The slide ID and the isSlideRefresh flag are written before WCCPush, so they are already
        /// set when the slide page is created.
        /// </summary>
        public void NavigateToSlide(string SlideID)
        {

            DraviRia.Extensions.CurrentUserSingleton.SelectedSlideID = SlideID;

            DraviRia.Extensions.CurrentUserSingleton.isSlideRefresh = true;
            WCCPush(Enums.NavigationType.NEXTSLIDENAVIGATION);
        }
    }
}
