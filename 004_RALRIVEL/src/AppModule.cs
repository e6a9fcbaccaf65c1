/*
 * Autofac module that wires the app's services, configuration, pages and view models into the
 * container. Each service and config type is exposed only through its interface, so consumers must
 * resolve the interface. Types with SingleInstance share one object for the container's lifetime,
 * while types without it get a fresh object per resolution. Several pages are per-resolution but
 * their view models are singletons, so view-model state outlives any one page. A Func<Page>
 * delegate is also registered to find the page currently on screen when it is called.
 */
using Autofac;
using Config;
using ExtendedViews;
using Interfaces;
using DraviRia.Views;
using Services;
using DraviRia.Views.FB;
using DraviRia.Views.Login;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using RALRIVEL.Config;
using RALRIVEL.Service.RALRIVELMobileServiceAgent;
using RALRIVEL.ViewModels;
using RALRIVEL.Views;
using Xamarin.Forms;

namespace RALRIVEL
{
    public class AppModule : Module
	{
        /// <summary>
        /// Autofac calls Load when this module is registered on a ContainerBuilder. Every
        /// registration below only takes effect once that builder is built.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {  
            //Services
            builder.RegisterType<RALRIVELService>().As<IWICService>().SingleInstance();
            builder.RegisterType<SoldaRex.Services.Service>().As<IService>().SingleInstance();
            builder.RegisterType<DialogService>().As<IDialogProvider>().SingleInstance();
            builder.RegisterType<Services.Navigator>().As<INavigator>().SingleInstance();
            // As singletons, these services hold shared state such as the app context for the
            // whole app run. A second resolution returns the same object.
            builder.RegisterType<MobileAppContext>().As<IAppContext>().SingleInstance();

            builder.RegisterType<BaseAnalyticsReport>().As<IAnalyticsReport>().SingleInstance();

            //Config
            builder.RegisterType<ThemeManager>().As<IThemeManager>().SingleInstance();
            builder.RegisterType<Configuration>().As<IConfiguration>().SingleInstance();
            builder.RegisterType<SecureStorage>().As<ISecureStorage>().SingleInstance();
            builder.RegisterType<Config.Menu>().As<IMenu>().SingleInstance();

            // The login view model is shared, but LoginPage and its base types are registered
            // per-dependency. Each new login page therefore binds to the same view model and sees
            // values left by the previous page.
            builder.RegisterType<LoginPageViewModel>().SingleInstance();
            builder.RegisterType<LoginPage>();
            builder.RegisterType<BaseLoginPage>();
            builder.RegisterType<BaseLoginGradientContentPage>();

            builder.RegisterType<BaseFacebookNonAuthPage>().SingleInstance();
            builder.RegisterType<FacebookNonAuthPageViewModel>().SingleInstance();

            builder.RegisterType<BaseRegisterPage>().SingleInstance();
            builder.RegisterType<RegisterPageViewModel>().SingleInstance();

            builder.RegisterType<ForgotPasswordPage>().SingleInstance();
            builder.RegisterType<ForgotPasswordPageViewModel>().SingleInstance();

            // RootPage is a singleton, so every resolution returns the same page instance and its
            // navigation state.
            builder.RegisterType<RootPage>().SingleInstance();
            builder.RegisterType<RootPageViewModel>().SingleInstance();

            builder.RegisterType<HomePage>().SingleInstance();
            builder.RegisterType<HomePageViewModel>().SingleInstance();

            builder.RegisterType<BaseMenuPage>().SingleInstance();
            builder.RegisterType<MenuPageViewModel>().SingleInstance();

            builder.RegisterType<BaseBroadcastMessagesPage>().SingleInstance();
            builder.RegisterType<BroadcastMessagesPageViewModel>().SingleInstance();

            builder.RegisterType<BaseMyAppointmentsPage>().SingleInstance();
            builder.RegisterType<MyAppointmentsPageViewModel>().SingleInstance();

            // This page type is created anew on each resolution while
            // MyBenefitsAPLBrandPageViewModel stays a singleton.
            builder.RegisterType<BaseMyBenefitsAPLBrandPage>();
            builder.RegisterType<MyBenefitsAPLBrandPageViewModel>().SingleInstance();

            builder.RegisterType<BaseMyBenefitsFuturePage>();
            builder.RegisterType<MyBenefitsFuturePageViewModel>().SingleInstance();

            builder.RegisterType<BaseMyBenefitsPage>().SingleInstance();
			builder.RegisterType<MyBenefitsPageViewModel>().SingleInstance();

			builder.RegisterType<BaseUPCScanPage>();
			builder.RegisterType<UPCScanPageViewModel>().SingleInstance();

			builder.RegisterType<BaseClinicsPage>();
			builder.RegisterType<ClinicsPageViewModel>().SingleInstance();

			builder.RegisterType<BaseStoresPage>();
			builder.RegisterType<StoresPageViewModel>().SingleInstance();

			builder.RegisterType<BaseRALRIVELResourcesPage>().SingleInstance();
            builder.RegisterType<RALRIVELGroupResourcesPage>();
            builder.RegisterType<RALRIVELGroupResourcesPageViewModel>().SingleInstance();
            builder.RegisterType<RALRIVELResourcesPageViewModel>().SingleInstance();

			builder.RegisterType<ChangePasswordPage>().SingleInstance();
			builder.RegisterType<ChangePasswordPageViewModel>().SingleInstance();

			builder.RegisterType<BaseSettingsPage>();
			builder.RegisterType<SettingsPage>();
			builder.RegisterType<SettingsPageViewModel>().SingleInstance();

			builder.RegisterType<BaseSubmitUPCPage>();
            builder.RegisterType<SubmitUPCPageViewModel>().SingleInstance();

            builder.RegisterType<BaseCustomUPCOverlayPage>();
            builder.RegisterType<CustomUPCOverlayPageViewModel>().SingleInstance();

            builder.RegisterType<BaseUploadDocumentPage>().SingleInstance();
            builder.RegisterType<UploadDocumentsPageViewModel>().SingleInstance();

            builder.RegisterType<BaseSubmitDocument>().SingleInstance();
            builder.RegisterType<SubmitDocumentPageViewModel>().SingleInstance();

            builder.RegisterType<LessonInitialPageViewModel>().SingleInstance();
            builder.RegisterType<LessonInitialPage>();
            
            builder.RegisterType<LessonsPageViewModel>().SingleInstance();
            builder.RegisterType<LessonsPage>().SingleInstance();

			builder.RegisterType<SlidePageViewModel>().SingleInstance();
			builder.RegisterType<SlidePageViewModel>().SingleInstance();
            builder.RegisterType<SlidePage>();

			builder.RegisterType<SlideSuccessPageViewModel>().SingleInstance();
			builder.RegisterType<SlideSuccessPage>().SingleInstance();

            builder.RegisterType<BaseRedemptionDashboardPage>();
			builder.RegisterType<RedemptionDashboardPageViewModel>().SingleInstance();

            builder.RegisterType<BaseContactRALRIVELClinicPage>().SingleInstance();
			builder.RegisterType<ContactRALRIVELClinicPageViewModel>().SingleInstance();

			builder.RegisterType<SignaturePageViewModel>().SingleInstance();
            builder.RegisterType<BaseSignaturePage>();

            builder.RegisterType<BaseBiometricAuthPromptPage>().SingleInstance();
            builder.RegisterType<BiometricAuthPromptPageViewModel>().SingleInstance();
            
            // Unlike most view models here, the signature detail and document view models have no
            // SingleInstance. Each resolution builds a new one, so no state carries over between
            // visits.
            builder.RegisterType<SignatureDetailPageViewModel>();
            builder.RegisterType<BaseSignatureDetailPage>();

            builder.RegisterType<SignatureDocumentPageViewModel>();
            builder.RegisterType<BaseSignatureDocumentPage>();

            // The lambda reads Application.Current.MainPage each time it is invoked, not at
            // registration, so callers get the page visible at call time.
            builder.RegisterInstance<System.Func<Page>>(() => {
                // A MasterDetailPage main page is unwrapped to its Detail. Otherwise MainPage
                // itself is used, which can be null, and then the delegate returns null.
                var masterDetailPage = Xamarin.Forms.Application.Current.MainPage as MasterDetailPage;
                Page detailPage = masterDetailPage != null ? masterDetailPage.Detail : Xamarin.Forms.Application.Current.MainPage;

                // Only one container level is unwrapped. Example: a MasterDetailPage whose Detail
                // is a NavigationPage with stack [HomePage, ClinicsPage] yields ClinicsPage. A
                // TabbedPage whose current tab is a NavigationPage yields that NavigationPage, not
                // its top page.
                var pageContainer = detailPage as IPageContainer<Page>;
                if (pageContainer == null) 
                {
                    return detailPage;
                }

                return pageContainer.CurrentPage;
            });
        }
    }
}
