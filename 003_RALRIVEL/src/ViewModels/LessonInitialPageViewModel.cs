/*
 * Shows the currently selected lesson. It reads the title, duration, description and a flag for
 * whether the lesson sits at its first slide from the static SelectedLesson. On a refresh it
 * copies those fields, then calls GetLesson, which requests the lesson with a token, lesson ID and
 * language built by AppendPayLoad. GetLesson replaces SelectedLesson with the first result and
 * decodes its background image. The start, resume and start-over commands each record a slide ID
 * in CurrentUserSingleton and push the slide page through WCCPush.
 */
using System;
using System.Windows.Input;
using DraviRia.Extensions;
using DalsaNor.Interfaces;
using SoldaRex.Models;
using SoldaRex.Services;
using RALRIVEL.Extensions;
using RALRIVEL.Models.Core;
using RALRIVEL.Service.RALRIVELMobileServiceAgent;
using RALRIVEL.ViewModels;
using Xamarin.Forms;

namespace RALRIVEL.ViewModels
{
    public class LessonInitialPageViewModel : RALRIVELViewModel, ILessonInitialPageViewModel
    {
        /// <summary>
        /// These fields back bindable properties. The setters raise change notifications, and the
        /// IsRefreshing setter also writes IsBusy.
        /// </summary>
        string _lessionDescription;
        string _lessionName;
        string _lessionDuration;
        /// <summary>
        /// Set in refresh: true when the paused slide is the first slide.
        /// </summary>
        bool _isLessonStart;
        bool _isRefreshing;

        /// <summary>
        /// Pushes only for NEXTSLIDENAVIGATION, matched by Value. IsBusy is true while the push is
        /// awaited.
        /// </summary>
        public override async void WCCPush(NavigationType type)
        {
            IsBusy = true;
            if (type.Value == NavigationType.NEXTSLIDENAVIGATION.Value)
            {
                await _navigation.PushAsync<SlidePageViewModel>();
            }
            IsBusy = false;
        }

        /// <summary>
        /// Each get rereads the table for the current LangNum. refresh raises change notifications
        /// for these labels so bound views fetch them again.
        /// </summary>
        public string TextStartOver
        {
            get
            {
                return global::Config.BaseConfiguration.TextStartOver[global::Config.BaseConfiguration.LangNum];
            }
        }
        public string TextStart
        {
            get
            {
              return global::Config.BaseConfiguration.TextStart[global::Config.BaseConfiguration.LangNum];
            }
        }

        public string TextResume
        {
            get
            {
                return global::Config.BaseConfiguration.TextResume[global::Config.BaseConfiguration.LangNum];
            }
        }
        public string LessonDescription
        {
            get { return _lessionDescription; }
            set { _lessionDescription = value; OnPropertyChanged("LessonDescription"); }
        }

        public string LessonName
        {
            get { return _lessionName; }
            set { _lessionName = value; OnPropertyChanged("LessonName"); }
        }

        /// <summary>
        /// Formatted in refresh. For example, a Duration of 15 becomes "Duration : 15 min".
        /// </summary>
        public string LessionDuration
        {
            get { return _lessionDuration; }
            set { _lessionDuration = value; OnPropertyChanged("LessionDuration"); }
        }

        public bool IsLessonStart
        {
            get { return _isLessonStart; }
            set { _isLessonStart = value; OnPropertyChanged("IsLessonStart"); }
        }

        /// <summary>
        /// Writes IsBusy with the same value, so setting IsRefreshing to false also clears IsBusy.
        /// </summary>
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { _isRefreshing = value; OnPropertyChanged("IsRefreshing"); IsBusy= value ; }
        }
        public LessonInitialPageViewModel(Services.INavigator navigator,
                                IWICService service, global::Interfaces.IDialogProvider dialogProvider,
                                Factories.IViewFactory viewFactory,
                                global::Interfaces.IThemeManager themeManager, IAnalyticsReport analyticsreport,
                                global::Interfaces.IAppContext appContext)
                                : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            // Reads SelectedLesson.Title, so a lesson must already be selected before this
            // constructor runs.
            Title = CurrentRALRIVELUserSingleton.SelectedLesson.Title;
            
            // Calls this class's refresh override when a string sender sends "LessonInitialPage".
            MessagingCenter.Subscribe<string, string>("Refresh", "LessonInitialPage", (sender, arg) =>
            {
                refresh();
            });

            // Blanks the displayed name and description on "LessonInitialPageCleanup".
            MessagingCenter.Subscribe<string, string>("Cleanup", "LessonInitialPageCleanup", (sender, arg) =>
            {
                cleanup();
            });
        }
        public LessonInitialPageViewModel() { }

        /// <summary>
        /// Leaves IsRefreshing, and therefore IsBusy, set to true; only refresh sets them back to
        /// false.
        /// </summary>
        void cleanup()
        {
            IsRefreshing = true;
            LessonName = "";
            LessonDescription = "";
        }
        /// <summary>
        /// Copies the lesson fields first and then starts GetLesson. The values shown come from the
        /// lesson as it was before the fetch, until the next refresh.
        /// </summary>
        public override void refresh()
        {
            IsRefreshing = true;
            // Uses index 0 of the TextClass table rather than LangNum.
            FaTitle = global::Config.BaseConfiguration.TextClass[0];
            base.refresh();
            Title = CurrentRALRIVELUserSingleton.SelectedLesson.Title;
            LessonName = CurrentRALRIVELUserSingleton.SelectedLesson.Title;
            LessionDuration =  "Duration : "+CurrentRALRIVELUserSingleton.SelectedLesson.Duration +" min";
            LessonDescription = CurrentRALRIVELUserSingleton.SelectedLesson.Description;
            // Compares the two IDs. For example, when PausedSlideID equals FirstSlideID the lesson
            // counts as not started, and IsLessonStart becomes true.
            if (CurrentRALRIVELUserSingleton.SelectedLesson.FirstSlideID == CurrentRALRIVELUserSingleton.SelectedLesson.PausedSlideID)
            {
                IsLessonStart = true;
            }
            else
            {
                IsLessonStart = false;
            }
            OnPropertyChanged("TextStartOver");
            OnPropertyChanged("TextStart");
            OnPropertyChanged("TextResume");
            OnPropertyChanged("IsLessonStart");

            // GetLesson is async void, so refresh does not wait for it to finish.
            GetLesson();

            // Runs as soon as GetLesson first yields. Because the setter writes IsBusy, IsBusy can
            // turn false while the request is still outstanding.
            IsRefreshing = false;
        }

        /// <summary>
        /// Fills the payload only for GETLESSON; every other request type gets an empty one. The
        /// token is null when there is no current user, and the language falls back to "en" when
        /// the selected screen language is null or empty.
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            var payload = new RequestParams();

            if (requestType == WebServiceRequestType.GETLESSON)
            {
                payload.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                payload.Add("LessonID", CurrentRALRIVELUserSingleton.SelectedLesson.LessonID);
                payload.Add("Language", String.IsNullOrEmpty(CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage) ? "en" : CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage);
            }
            return payload;
        }

        /// <summary>
        /// A non-null payload is cast to LessonModel[] and its first element is read, so it must
        /// hold at least one lesson. Its values go into three singletons.
        /// </summary>
        public override async void GetLesson()
        {
            IsBusy = true;
            var payload = await ProcessWebServiceRequest(WebServiceRequestType.GETLESSON);
            if (payload != null)
            {
                // Replacing SelectedLesson does not update the bound name, description or duration
                // until refresh runs again.
                CurrentRALRIVELUserSingleton.SelectedLesson = ((LessonModel[])payload)[0];
                CurrentUserSingleton.SelectedLessonID = ((LessonModel[])payload)[0].LessonID;
                CurrentRALRIVELUserSingleton.Instance.SlideCongratulationsMessage = ((LessonModel[])payload)[0].CongratulationsMessage;
                // BackgroundImage is decoded only when present; bad Base64 text makes
                // FromBase64String throw.
                if (!String.IsNullOrEmpty(CurrentRALRIVELUserSingleton.SelectedLesson.BackgroundImage))
                {
                var base64EncodedBytes = System.Convert.FromBase64String(CurrentRALRIVELUserSingleton.SelectedLesson.BackgroundImage);
                
                // The lambda returns a new MemoryStream over the same decoded bytes on each call,
                // so the image can be read more than once.
                CurrentUserSingleton.Instance.BackgroundImageSource2 = ImageSource.FromStream(() => { return new System.IO.MemoryStream(base64EncodedBytes); });
                }
            }
            IsBusy = false;
        }

        public void OnLessonSelected(LessonModel lessionModel)
        {

        }
        public void OnLessonCompleted(LessonModel lessionModel)
        {

        }
        /// <summary>
        /// Both static values are set before WCCPush, so they are already in place when the slide
        /// page is pushed.
        /// </summary>
        public void NavigateToSlide(string SlideID)
        {
            DraviRia.Extensions.CurrentUserSingleton.SelectedSlideID = SlideID;
            DraviRia.Extensions.CurrentUserSingleton.isSlideRefresh = true;
            WCCPush(NavigationType.NEXTSLIDENAVIGATION);
        }
        public object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// The start and start-over commands both go to FirstSlideID, while the resume command goes
        /// to NextSlideID.
        /// </summary>
        public ICommand StartLessonCommand
        {
            get { return new Command(() => { NavigateToSlide(CurrentRALRIVELUserSingleton.SelectedLesson.FirstSlideID); }); }
        }

        public ICommand ResumeLessonCommand
        {
            get { return new Command(() => { NavigateToSlide(CurrentRALRIVELUserSingleton.SelectedLesson.NextSlideID); }); }
        }

        public ICommand StartOverLessonCommand
        {
            get { return new Command(() => { NavigateToSlide(CurrentRALRIVELUserSingleton.SelectedLesson.FirstSlideID); }); }
        }

        /// <summary>
        /// Pops the current page off the navigation stack.
        /// </summary>
        public ICommand BackCommand
        {
            get { return new Command(async() => { await _navigation.PopAsync(); }); }
        }
    }
}
