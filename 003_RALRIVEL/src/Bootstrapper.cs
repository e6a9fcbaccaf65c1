/*
 * Starts the app. Construction sets up encryption of the web service key and the font size.
 * ConfigureContainer adds AppModule to the Autofac container, and RegisterViews pairs each view
 * model with its page in the view factory. StartApplication then sets the application's main page
 * to a login navigation stack or to the signed-in root page. Static fields hold the application,
 * the shared instance, the view factory and the root navigation page, so later instances and
 * RebaseApplication work on the same state. RebaseApplication switches between signed-out and
 * signed-in by storing the flag and running StartApplication again.
 */
namespace RALRIVEL
{
    using Xamarin.Forms;
    using DraviRia;
    using global::Interfaces;
    using Factories;
    using DalsaNor.Interfaces;
    using Autofac;
    using RALRIVEL.ViewModels;
    using RALRIVEL.Views;
    using DraviRia.Views.FB;
    using ExtendedViews;
    using Newtonsoft.Json.Linq;
    using System;
    using DraviRia.ViewModels;
    using DraviRia.Views;

/// <summary>
/// Bootstrapper.
/// </summary>
    public class Bootstrapper : BaseBootstrapper, IBootStrapper
    {
        /// <summary>
        /// Assigned only by the first object built through the two-argument constructor.
        /// StartApplication sets this application's MainPage.
        /// </summary>
        public static Xamarin.Forms.Application _application;
        /// <summary>
        /// Shared instance returned by Instance(). The two-argument constructor fills it when it is
        /// empty.
        /// </summary>
        protected static Bootstrapper _instance;
        /// <summary>
        /// Static because RegisterViews writes it and StartApplication reads it. StartApplication
        /// can only resolve pages after RegisterViews has run.
        /// </summary>
        protected static IViewFactory _viewFactory;
        /// <summary>
        /// Picks the branch in StartApplication: false builds or resets the login stack, true shows
        /// RootPage.
        /// </summary>
        public bool _IsLoggedIn = false;
        /// <summary>
        /// Kept across sign-outs. Once created, each later signed-out start pops it back to its
        /// first page instead of building a new one.
        /// </summary>
        public static NavigationPage rootNavigation;
        private Xamarin.Forms.Page _rootPage;

        /// <summary>
        /// Wraps the static field, so every Bootstrapper instance reads and writes the same
        /// navigation page.
        /// </summary>
        public NavigationPage RootNavigation
        {
            get { return rootNavigation; }
            set
            {
                rootNavigation = value;
            }
        }

        public Xamarin.Forms.Page RootPage { get { return _rootPage; } set { _rootPage = value; } }
        public Bootstrapper()
        {

        }
        /// <summary>
        /// The two-argument constructor already stores itself in _instance, and this assignment
        /// stores the same object again. If no constructor has set _application yet, the new
        /// instance gets a null application.
        /// </summary>
        internal static Bootstrapper Instance()
        {

            if (_instance == null)
            {
                _instance = new Bootstrapper(_application, false);
            }
            return _instance;
        }
        /// <summary>
        /// The object built by this constructor is not stored anywhere. When no shared instance
        /// exists, a separate signed-out instance is created and becomes _instance. When one
        /// exists, nothing else happens.
        /// </summary>
        public Bootstrapper(Xamarin.Forms.Application application)
        {
            if (_instance == null)
            {
                _instance = new Bootstrapper(application ,false);
            }
        }
        public Bootstrapper(Xamarin.Forms.Application application , bool IsLoggedIn)
        {
            // Key encryption only runs when the platform provides an IEncrypt implementation and
            // the configured API key is non-empty.
            global::Interfaces.IEncrypt encrypt = DependencyService.Get<global::Interfaces.IEncrypt>();
            if (encrypt != null)
            {
                global::Interfaces.IConfiguration configuration = DependencyService.Get<IConfiguration>();
                if(!string.IsNullOrEmpty(configuration.WebServiceAPIKey))
                {
                    // Loads the passphrase, salt, hash algorithm, iterations, init vector and key
                    // size from BaseConfiguration. This must come before the CipherText calls
                    // below, which depend on it.
                    encrypt.EncryptInitialization(global::Config.BaseConfiguration.WebServiceAPIPassPhrase, global::Config.BaseConfiguration.WebServiceAPISaltValue,
                                   global::Config.BaseConfiguration.WebServiceAPIHashAlgorithm, global::Config.BaseConfiguration.WebServiceAPIPasswordIterations,
                                   global::Config.BaseConfiguration.WebServiceAPIInitVector, global::Config.BaseConfiguration.WebServiceAPIKeySize);
                    encrypt.CipherText(configuration.WebServiceAPIKey);
                    configuration.WebServiceAPIKey = ("<WEB_SERVICE_API_KEY>");

                    // Compares the stored public key URL with the encrypted current base URL. When
                    // they differ, the stored public key is emptied, so a key saved for another
                    // base URL is not kept.
                    if (!configuration.PublicKeyURL.Equals(encrypt.CipherText(configuration.ApplicationBaseURL)))
                    {
                        configuration.PublicKey = "";
                    }
                    
                }
            }
      
            // Runs on every construction, including constructions that do not become the shared
            // instance.
            global::Interfaces.IHelper helper = DependencyService.Get<global::Interfaces.IHelper>();
            if (helper != null)
            {
                helper.SetFontSize();
            }

            // Only the first instance records the application and becomes shared. Later instances
            // only set their own login flag.
            if (_instance == null)
            {
                _application = application;
                _IsLoggedIn = IsLoggedIn;
                _instance = this;
            }
            else
            {
                _IsLoggedIn = IsLoggedIn;
            }
        }
        /// <summary>
        /// Base registrations come first and AppModule second. For a service registered in both,
        /// Autofac's default makes the later registration the one resolved.
        /// </summary>
        protected override void ConfigureContainer(ContainerBuilder builder)
        {
            base.ConfigureContainer(builder);
            builder.RegisterModule<AppModule>();
        }

        /// <summary>
        /// Register Views
        /// </summary>
        /// <param name="viewFactory">View Factory.</param>
        protected override void RegisterViews(IViewFactory viewFactory)
        {
            // Keeps the factory for StartApplication, which resolves pages through it.
            _viewFactory = viewFactory;
            viewFactory.Register<RegisterPageViewModel, RegisterPage>();
            viewFactory.Register<LoginPageViewModel, LoginPage>();
            viewFactory.Register<FacebookNonAuthPageViewModel, BaseFacebookNonAuthPage>();
            viewFactory.Register<HomePageViewModel, HomePage>();
            viewFactory.Register<RootPageViewModel, RootPage>();
            viewFactory.Register<MenuPageViewModel, BaseMenuPage>();
            viewFactory.Register<ForgotPasswordPageViewModel, ForgotPasswordPage>();
            viewFactory.Register<OTPVerifyPageViewModel, OTPVerifyPage>();
            viewFactory.Register<EBTCardSelectPageViewModel, EBTCardSelectPage>();
            viewFactory.Register<AddEBTAccountPageViewModel, AddEBTAccountPage>();
            viewFactory.Register<ManageEBTAccountPageViewModel, ManageEBTAccountPage>();
            viewFactory.Register<EditNicknamePageViewModel, EditNicknamePage>();
            viewFactory.Register<WillowPageViewModel, WillowPage>();
            viewFactory.Register<MyAppointmentsPageViewModel, MyAppointmentsPage>();
            viewFactory.Register<MyBenefitsPageViewModel, MyBenefitsPage>();
            viewFactory.Register<MyBenefitsAPLBrandPageViewModel, MyBenefitsAPLBrandPage>();
            viewFactory.Register<MyBenefitsFuturePageViewModel, MyBenefitsFuturePage>();
            viewFactory.Register<ClinicsPageViewModel, BaseClinicsPage>();
            viewFactory.Register<StoresPageViewModel, BaseStoresPage>();
            // ClinicsPageViewModel.WCCPush pushes the base view models of these pages.
            viewFactory.Register<BaseClinicsPageViewModel, BaseClinicsPage>();
            viewFactory.Register<BaseStoresPageViewModel, BaseStoresPage>();
            viewFactory.Register<BaseSettingsPageViewModel, BaseSettingsPage>();
            viewFactory.Register<UPCScanPageViewModel, BaseUPCScanPage>();
            viewFactory.Register<RALRIVELResourcesPageViewModel, BaseRALRIVELResourcesPage>();
            viewFactory.Register<RALRIVELGroupResourcesPageViewModel, BaseRALRIVELGroupResourcesPage>();
            viewFactory.Register<BroadcastMessagesPageViewModel, BaseBroadcastMessagesPage>();
            viewFactory.Register<ChangePasswordPageViewModel, ChangePasswordPage>();
            // BaseSettingsPageViewModel and SettingsPageViewModel both map to BaseSettingsPage.
            // Which view model a settings page gets depends on which one is resolved. The same
            // pattern applies to the clinics and stores pages above.
            viewFactory.Register<SettingsPageViewModel, BaseSettingsPage>();
            viewFactory.Register<BaseSubmitUPCPageViewModel, BaseSubmitUPCPage>();
            viewFactory.Register<SubmitUPCPageViewModel, SubmitUPCPage>();
            viewFactory.Register<CustomUPCOverlayPageViewModel, BaseCustomUPCOverlayPage>();

            /*IBCLC Module*/
            viewFactory.Register<LessonsPageViewModel, LessonsPage>();
            viewFactory.Register<LessonInitialPageViewModel, LessonInitialPage>();
            viewFactory.Register<SlidePageViewModel, SlidePage>();
            viewFactory.Register<SlideSuccessPageViewModel, SlideSuccessPage>();
            viewFactory.Register<IBCLCTermsAndConditionsPageViewModel, IBCLCTermsAndConditionsPage>();
            viewFactory.Register<IBCLCClientInformationPageViewModel, IBCLCClientInformationPage>();
            viewFactory.Register<ReportIssuesPageViewModel, ReportIssuesPage>();
            viewFactory.Register<OnBoardingPermissionsPageViewModel, BaseOnBoardingPermissionsPage>();
            viewFactory.Register<AppVersionTrackingDetailsPageViewModel, BaseAppVersionTrackingDetailsPage>();
            viewFactory.Register<UploadDocumentsPageViewModel, BaseUploadDocumentPage>();
            viewFactory.Register<SubmitDocumentPageViewModel, BaseSubmitDocument>();
        }

        /// <summary>
        /// Called to switch between signed-out and signed-in: it stores the new flag and rebuilds
        /// the main page through StartApplication.
        /// </summary>
        public async override void RebaseApplication(bool IsLoggedIn)
        {
            _IsLoggedIn = IsLoggedIn;
            try
            {
                // StartApplication is async void, so only exceptions thrown before its first await
                // reach the catch below.
                StartApplication();
            }
			catch (Exception ex)
			{

            }
        }

        /// <summary>
        /// Starts the application.
        /// </summary>
        protected override async void StartApplication()
        {
            if (!_IsLoggedIn)
            {
                IThemeManager themeManager = DependencyService.Get<IThemeManager>();
                IAnalyticsReport analyticsReport = DependencyService.Get<IAnalyticsReport>();
                IAppContext _appContext = DependencyService.Get<IAppContext>();
                IConfiguration _config = DependencyService.Get<IConfiguration>();
                // Resolved on every signed-out start, but only used when the navigation page is
                // first created.
                var loginPage = _viewFactory.Resolve<LoginPageViewModel>();

                if (rootNavigation == null)
                {
                    rootNavigation = new NavigationPage(loginPage);

                }
                else
                { 
                    // Popping to root leaves the first login page, from when the stack was
                    // created, on top.
                    await rootNavigation.PopToRootAsync();
                }

                var barBackgroundColor = themeManager.NavigationBarBackgroundColor;
                var barTextColor = themeManager.NavigationBarTextColor;

                // Theme colours are reapplied on every signed-out start, including when the
                // navigation page is reused.
                rootNavigation.BarBackgroundColor = barBackgroundColor;
                rootNavigation.BarTextColor = barTextColor;
                rootNavigation.BackgroundColor = themeManager.GradientTopColor;
                // Shares the same navigation page with MobileAppContext, so other code can
                // navigate the signed-out stack.
                MobileAppContext._rootNavigation = rootNavigation;
                _application.MainPage = rootNavigation;         
            }
            else
            {
                // RootPage is a singleton, so each sign-in reuses the same page object. Its detail
                // is reconfigured before it becomes MainPage, and that call is not awaited here.
                var rootPage = _viewFactory.Resolve<RootPageViewModel>();
                ((RootPage)rootPage).ConfigureDetailPageAsync();
                _application.MainPage = rootPage;
            }
        }
        
    }
}
