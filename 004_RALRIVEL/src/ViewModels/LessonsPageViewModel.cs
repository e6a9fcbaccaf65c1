/*
 * Lists the lessons available in English or Spanish and opens the chosen one. refresh runs on the
 * "LessonsPage" message; it resets the language to English and calls GetLessons. GetLessons
 * requests lessons for CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage, rebuilds
 * Items2 and raises the static OnListChange event. The language commands store "en" or "es" in
 * that shared field before calling GetLessons, because AppendPayLoad reads it when the request is
 * built. Selecting a lesson stores it in CurrentRALRIVELUserSingleton.SelectedLesson and pushes
 * LessonInitialPageViewModel, which reads that lesson.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Windows.Input;
using RALRIVEL.Extensions;
using RALRIVEL.Models.Core;
using Config;
using RALRIVEL.Service.RALRIVELMobileServiceAgent;
using Factories;
using Interfaces;
using Services;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ViewModels;
using DalsaNor.Interfaces;
using System.Linq;

namespace RALRIVEL.ViewModels
{
    public class LessonsPageViewModel : RALRIVELViewModel, ILessonsPageViewModel
    {
        #region page members

        private bool _showDefaultMessage = false;
        /// <summary>
        /// Localized label indexed by LangNum. These labels have no setters, so refresh raises
        /// their notifications by name.
        /// </summary>
        public string TextNoLessonsAreAvailable
        {
            get { return BaseConfiguration.TextNoLessonsAreAvailable[BaseConfiguration.LangNum]; }
        }
        public string TextLoadMore
        {
            get { return BaseConfiguration.TextLoadMore[BaseConfiguration.LangNum]; }
        }
        public string TextLoading
        {
            get { return BaseConfiguration.TextLoading[BaseConfiguration.LangNum]; }
        }
        /// <summary>
        /// The language button captions are fixed strings and do not change with LangNum.
        /// </summary>
        public string TextEnglish
        {
            get { return "English"; }
        }

        public string TextSpanish
        {
            get { return "Español"; }
        }

        public string TextLessonProgress
        {
            // This text comes from RALRIVEL.Config.Configuration, not from BaseConfiguration.
            get { return RALRIVEL.Config.Configuration.TextInprogress[BaseConfiguration.LangNum]; }
        }
        public string WarningIcon
        {
            get { return BaseConfiguration.WarningIcon; }
        }

        public bool ShowDefaultMessage
        {
            set
            {
                _showDefaultMessage = value;
                OnPropertyChanged("ShowDefaultMessage");                
            }

            get
            {
                return _showDefaultMessage;
            }
        }

        private LessonsItemList _items;
        /// <summary>
        /// Holds the list the page binds to. GetLessons replaces it with a new LessonsItemList when
        /// the server returns lessons; otherwise it keeps the old instance.
        /// </summary>
        public LessonsItemList Items2
        {
            get
            {
                return _items;
            }

            set
            {
                _items = value;
                OnPropertyChanged("Items2");
            }
        }
        private bool _isNotEmpty = false;
        public bool IsNotEmpty
        {
            set
            {
                _isNotEmpty = value;
                OnPropertyChanged("IsNotEmpty");
            }

            get
            {
                return _isNotEmpty;
            }
        }

        private bool _isRefreshing = false;
        /// <summary>
        /// Setting this also assigns IsBusy, which on this page only refreshes busy-related
        /// bindings; see IsBusy.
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


        private bool _isLessonsVisible = false;
        public bool IsLessonsVisible
        {
            set
            {
                _isLessonsVisible = value;
                OnPropertyChanged("IsLessonsVisible");
            }

            get
            {
                return _isLessonsVisible;
            }
        }

        public string _textNoClassesAreAvailable = "";
        public string TextNoClassesAreAvailable
        {
            set
            {

                _textNoClassesAreAvailable = value;
                OnPropertyChanged("TextNoClassesAreAvailable");
            }

            get
            {
                return _textNoClassesAreAvailable;
            }
        }
        public ICommand LessonSelectedWithParameterCommand { get; private set; }

        private bool _IsLoadingLessonsBusy = false;
        /// <summary>
        /// Also raises IsBusy and NotIsBusy, since both are computed from this flag.
        /// </summary>
        public bool IsLoadingLessonsBusy
        {
            set
            {
                _IsLoadingLessonsBusy = value;
                OnPropertyChanged("IsLoadingLessonsBusy");
                OnPropertyChanged("IsBusy");
                OnPropertyChanged("NotIsBusy");
            }

            get
            {
                return _IsLoadingLessonsBusy;
            }
        }

        /// <summary>
        /// Inverse of IsLoadingLessonsBusy, for bindings that need the opposite state.
        /// </summary>
        public virtual bool NotIsBusy
        {
            get { return !IsLoadingLessonsBusy; }
        }

        /// <summary>
        /// Hides the base IsBusy. The getter returns IsLoadingLessonsBusy. The setter copies that
        /// flag into _isBusy and raises notifications for the busy, empty-state and button colour
        /// properties. The assigned value itself is not stored, so busy state here follows
        /// IsLoadingLessonsBusy alone.
        /// </summary>
        public new bool IsBusy //explicit new
        {
            set
            {
                _isBusy = IsLoadingLessonsBusy;
                OnPropertyChanged("IsBusy");
                OnPropertyChanged("NotIsBusy");
                OnPropertyChanged("IsNotEmpty");
                OnPropertyChanged("DarkButtonBackgroundColor");
                OnPropertyChanged("LightButtonBackgroundColor");
            }

            get
            {
                return IsLoadingLessonsBusy;
            }
        }


        string _slideCongratulations = "";

        public string SlideCongratulations
        {
            get { return _slideCongratulations; }
            set
            {
                _slideCongratulations = value;
                OnPropertyChanged("SlideCongratulations");
            }
        }

        bool _isEnglishLessonActive = false;

        public bool IsEnglishLessonActive
        {
            get { return _isEnglishLessonActive; }
            set
            {
                _isEnglishLessonActive = value;
                OnPropertyChanged("IsEnglishLessonActive");
                OnPropertyChanged("IsBusy");
                OnPropertyChanged("NotIsBusy");
            }
        }


        bool _isSpanishLessonActive = false;

        public bool IsSpanishLessonActive
        {
            get { return _isSpanishLessonActive; }
            set
            {
                _isSpanishLessonActive = value;
                OnPropertyChanged("IsSpanishLessonActive");
                OnPropertyChanged("IsBusy");
                OnPropertyChanged("NotIsBusy");
                
            }
        }

        /// <summary>
        /// These colours hold default(Color) until refresh or a language command assigns theme
        /// colours.
        /// </summary>
        Color _englishLessonbuttonColor;
        Color _spanishLessonbuttonColor;


        Color _englishButtonTextColor;
        Color _spanishButtonTextColor;



        public Color EnglishLessonbuttonColor
        {
            get { return _englishLessonbuttonColor; }
            set
            {
                _englishLessonbuttonColor = value;
                OnPropertyChanged("EnglishLessonbuttonColor");
                

            }
        }

        public Color SpanishLessonbuttonColor
        {
            get { return _spanishLessonbuttonColor; }
            set
            {
                _spanishLessonbuttonColor = value;
                OnPropertyChanged("SpanishLessonbuttonColor");
            }
        }

        public Color EnglishButtonTextColor
        {
            get { return _englishButtonTextColor; }
            set
            {
                _englishButtonTextColor = value;
                OnPropertyChanged("EnglishButtonTextColor");

            }
        }

        public Color SpanishButtonTextColor
        {
            get { return _spanishButtonTextColor; }
            set
            {
                _spanishButtonTextColor = value;
                OnPropertyChanged("SpanishButtonTextColor");
            }
        }

        bool _isLessonsInProgress = false;

        public bool IsLessonsInProgress
        {
            get { return _isLessonsInProgress; }
            set
            {
                _isLessonsInProgress = value;
                OnPropertyChanged("IsLessonsInProgress");

            }
        }


        #endregion
        //Create a static event
        public static event RALRIVEL.Interfaces.OnListChange OnListChange = (Items) => {
        };

        public object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// Only LESSIONNAVIGATION pushes a page. Any other type does nothing between the two IsBusy
        /// assignments.
        /// </summary>
        public override async void WCCPush(Enums.NavigationType type)
        {
            IsBusy = true;
            if (type.Value == Enums.NavigationType.LESSIONNAVIGATION.Value)
                await _navigation.PushAsync<LessonInitialPageViewModel>();

            IsBusy = false;
        }

        public LessonsPageViewModel(INavigator navigator, IWICService service,
                IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport,IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager,analyticsreport,appContext)
        {
            //intializing
            ShowDefaultMessage = false;
            // IsRefreshing also assigns IsBusy. GetLessons, run from refresh, later sets
            // IsRefreshing back to false.
            IsRefreshing = true;
            Title = BaseConfiguration.TextClasses[BaseConfiguration.LangNum];

            IsBusy = true;
            LessonSelectedWithParameterCommand = new Command<LessonModel>(OnLessonSelected);
            // The subscriber key is the literal "Refresh" and the message name is "LessonsPage";
            // cleanup listens for "LessonsPageCleanup". Unsubscribing needs the same string pair.
            MessagingCenter.Subscribe<string, string>("Refresh", "LessonsPage", delegate (string sender, string arg)
            {
                refresh();
            });

            MessagingCenter.Subscribe<string, string>("Cleanup", "LessonsPageCleanup", delegate (string sender, string arg)
            {
                cleanup();
            });


        }
        /// <summary>
        /// The parameterless constructor subscribes to no messages and sets no command, so
        /// LessonSelectedWithParameterCommand stays null.
        /// </summary>
        public LessonsPageViewModel()
        {
        }

        /// <summary>
        /// Empties both lists, but Items2 stays the same instance. When Items2 had items, listeners
        /// get OnListChange with the now-empty collection. OnListChange is declared with an empty
        /// handler, so invoking it needs no null check.
        /// </summary>
        private void cleanup()
        {
            if (Lessons != null)
            {
                Lessons.Clear();
                Lessons = null;
            }

            if (Items2 != null && Items2.Items != null && Items2.Items.Count() > 0)
            {
                Items2.Items.Clear();
                OnListChange(Items2.Items);
            }
            ShowDefaultMessage = false;
            IsLessonsInProgress = false;
            IsRefreshing = true;
            
        }


        #region instance Methods


        public override void refresh()
        {
            // FaTitle uses index 0 of TextClasses whatever LangNum is, while Title below follows
            // LangNum.
            FaTitle = BaseConfiguration.TextClasses[0];

            base.refresh();

            Title = BaseConfiguration.TextClasses[BaseConfiguration.LangNum];
            TextNoClassesAreAvailable = BaseConfiguration.TextNoClassesAreAvailable[BaseConfiguration.LangNum];

            OnPropertyChanged("TextNoLessonsAreAvailable");
            OnPropertyChanged("TextLessonProgress");
            OnPropertyChanged("IsLessonsInProgress");
          
            IsRefreshing = true;
            IsNotEmpty = false;
            ShowDefaultMessage = false;
            SlideCongratulations = "";
            // Each refresh returns the page to English. The flag, the shared screen language and
            // the button colours are reset before GetLessons, so the request asks for "en".
            IsEnglishLessonActive = true;
            CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage = "en";
            EnglishButtonTextColor = DarkButtonTextColor;
            SpanishButtonTextColor = LightButtonTextColor;
            EnglishLessonbuttonColor = NavigationBarBackground;
            // The active language button gets the navigation bar background and dark text. The
            // other button gets the light background and light text, and the language commands
            // swap the two.
            SpanishLessonbuttonColor = LightButtonBackgroundColor;

            GetLessons();

        }

        /// <summary>
        /// Method responsible for appending request params
        /// </summary>
        public override SoldaRex.Models.RequestParams AppendPayLoad(Enums.WebServiceRequestType requestType)
        {
            var requestparams = new SoldaRex.Models.RequestParams();

            // GETLESSIONS sends Token and Language, falling back to "en". GETLESSON sends only
            // Token and LessonID, and any other type gets an empty set.
            if (requestType == Enums.WebServiceRequestType.GETLESSIONS)
            {
                //The order the key values added here should be accounted for, as service depends on that
                requestparams.Add("Token", DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser.UserToken);
                requestparams.Add("Language", string.IsNullOrEmpty(RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage) ? "en" : RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage);
            }

            if (requestType == Enums.WebServiceRequestType.GETLESSON)
            {
                //The order the key values added here should be accounted for, as service depends on that
                requestparams.Add("Token", DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser.UserToken);
                requestparams.Add("LessonID", RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.SelectedLesson.LessonID);
            }

            return requestparams;
        }



        /// <summary>
        /// Fetches one lesson by the given model's ID and copies the returned LessonImage onto the
        /// Items2 entry with the same LessonID. Returns "1" when the call completes, even if the
        /// service returned null or no entry matched. Returns "0" after an exception, which is kept
        /// in _error.
        /// </summary>
        public override async Task<string> GetLessonImage(LessonModel lessonModel)
        {
            IsBusy = true;

            // Parameters are built here rather than through AppendPayLoad, because the lesson ID
            // comes from the argument, not from SelectedLesson.
            var requestparams = new SoldaRex.Models.RequestParams();
            var configuration = DependencyService.Get<IConfiguration>();

            //The order the key values added here should be accounted for, as service depends on that
            requestparams.Add("Token", DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser.UserToken);
            requestparams.Add("LessonID", lessonModel.LessonID);
            requestparams.Add("Language", string.IsNullOrEmpty(RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage) ? "en" : RALRIVEL.Extensions.CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage);
            try
            {
                if (lessonModel.LessonID.Equals("51"))
                {
                    System.Console.WriteLine("sd");
                }
                var lesonImage = (LessonModel[])

                    await _webservice.GetLesson(requestparams, "GetLesson", false, false);


                if (lessonModel.LessonID.Equals("51"))
                {
                    Console.WriteLine("{0}", lesonImage);
                }

                if (lesonImage != null)
                {

                    if (Items2 != null && Items2.Items.Count() > 0)
                    {
                        var item = ((LessonsItemList)Items2).Items.FirstOrDefault(i => i.LessonID == lessonModel.LessonID);

                        if (item != null)
                        {
                            // Only the first element of the reply is used. The existing item is
                            // updated in place, so the bound collection keeps the same object.
                            item.LessonImage = lesonImage[0].LessonImage;
                        }


                    }
                }
                else
                {
                    Console.WriteLine("NULL {0}", lessonModel.LessonID);
                }

                return "1";
            }
            catch (SoldaRex.Exceptions.TELMEVOLoginException ex)
            {
                _error = ex;
            }
            catch (FormatException ex)
            {
                _error = ex;
            }
            catch (Exception ex)
            {
                _error = ex;
            }
            finally
            {
                IsBusy = false;
            }
            IsBusy = false;
            IsBusy = false;
            return "0";
        }
        /// <summary>
        /// Clears the current list, requests lessons for the selected language and rebuilds Items2
        /// from the reply. Example: with three old items and an empty reply, the items are cleared
        /// and Items2 keeps the emptied instance, so the default message shows. With a non-empty
        /// reply, Items2 becomes a new list and OnListChange receives its items.
        /// </summary>
        public override async void GetLessons()
        {
            IsBusy = true;
            // Old items are cleared before the request, so lessons in the previous language are
            // not shown while the new ones load.
            if (Items2 != null && Items2.Items.Count() > 0)
            {
                Items2.Items.Clear();
            }
            IsRefreshing = true;
            IsNotEmpty = false;
            ShowDefaultMessage = false;

            IsLoadingLessonsBusy = true;
            var result = await ProcessWebServiceRequest(Enums.WebServiceRequestType.GETLESSIONS);
            IsLoadingLessonsBusy = true;
            IsRefreshing = false;
            var lessons = (LessonModel[])result;

            if (result != null)
            {

                if (IsEnglishLessonActive)
                {
                    var tempList = lessons.ToList();
                    if (tempList.Count() != 0)
                        Items2 = new LessonsItemList(new List<LessonModel>(tempList));
                }

                else
                {
                    var tempList = lessons.ToList();
                    if (tempList.Count() != 0)
                        Items2 = new LessonsItemList(new List<LessonModel>(tempList));
                }
            }

            // A null Items2 and an empty one both end with IsNotEmpty false and the default
            // message shown.
            if (Items2 != null)
            {
                if (Items2.Items.Count() > 0)
                {
                    IsNotEmpty = true;
                    ShowDefaultMessage = false;
                }
                else
                {
                    IsNotEmpty = false;
                    ShowDefaultMessage = true;
                    IsLoadingLessonsBusy = false;
                }
            }
            else
            {
                IsNotEmpty = false;
                ShowDefaultMessage = true;
                IsLoadingLessonsBusy = false;
            }

            if (Items2 != null)
            {
                if (Items2.Items.Count() > 0)
                {

                    IsLoadingLessonsBusy = true;
                    // Listeners get the collection only when it has items; the empty case is
                    // handled by ShowDefaultMessage.
                    OnListChange(Items2.Items);
                }

            }
            else
            {
                IsLoadingLessonsBusy = false;
            }
        }





        #endregion

        #region Navigation

        /// <summary>
        /// SelectedLesson is set before the push, because LessonInitialPageViewModel reads its
        /// Title in its constructor.
        /// </summary>
        public void OnLessonSelected(LessonModel lessionModel)
        {
            CurrentRALRIVELUserSingleton.SelectedLesson = lessionModel;
            WCCPush(Enums.NavigationType.LESSIONNAVIGATION);
        }

        public ICommand EnglishLessonsCommand
        {
            get
            {
                return new Command(async () =>
                {
                    EnglishButtonTextColor = DarkButtonTextColor;
                    SpanishButtonTextColor = LightButtonTextColor;
                    EnglishLessonbuttonColor = NavigationBarBackground;
                    SpanishLessonbuttonColor = LightButtonBackgroundColor;
                    // The screen language is set before GetLessons, so AppendPayLoad puts "en"
                    // into the request.
                    CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage = "en";
                    IsEnglishLessonActive = true;

                    OnPropertyChanged("EnglishButtonTextColor");
                    OnPropertyChanged("SpanishButtonTextColor");
                    OnPropertyChanged("EnglishLessonbuttonColor");
                    OnPropertyChanged("SpanishLessonbuttonColor");
                    OnPropertyChanged("IsEnglishLessonActive");
                    
                    GetLessons();

                });
            }
        }

        public ICommand SpanishLessonsCommand
        {
            get
            {
                return new Command(async () =>
                {
                    IsEnglishLessonActive = false;
                    EnglishButtonTextColor = LightButtonTextColor;
                    SpanishButtonTextColor = DarkButtonTextColor;
                    EnglishLessonbuttonColor = LightButtonBackgroundColor;
                    SpanishLessonbuttonColor = NavigationBarBackground;
                    IsSpanishLessonActive = true;

                    OnPropertyChanged("EnglishButtonTextColor");
                    OnPropertyChanged("SpanishButtonTextColor");
                    OnPropertyChanged("EnglishLessonbuttonColor");
                    OnPropertyChanged("SpanishLessonbuttonColor");
                    OnPropertyChanged("IsSpanishLessonActive");
                    
                    // Set before GetLessons, so the request built by AppendPayLoad asks for "es".
                    CurrentRALRIVELUserSingleton.Instance.SelectedScreenLanguage = "es";
                    GetLessons();

                });
            }
        }



        #endregion

        ObservableCollection<LessonModel> _lessons;

        /// <summary>
        /// Within this class, only cleanup writes this list, clearing it and then setting it to
        /// null.
        /// </summary>
        public ObservableCollection<LessonModel> Lessons
        {
            set
            {
                _lessons = value;
                OnPropertyChanged("Lessons");
            }

            get
            {
                return _lessons;
            }
        }



    }
}
