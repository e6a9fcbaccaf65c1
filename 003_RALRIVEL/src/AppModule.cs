/*
 * Registers the app's services, pages and view models with the Autofac container, plus a delegate
 * that finds the page now on screen. Services are registered against their interfaces as single
 * shared instances, so every consumer of an interface gets the same object. Most view models are
 * also single instances, so their state survives leaving and reopening a page. Pages without a
 * lifetime call are rebuilt on each resolve. Bootstrapper.ConfigureContainer adds this module
 * after the base registrations, and Bootstrapper.RegisterViews pairs each view model here with its
 * page type.
 */
namespace RALRIVEL
{
    using Autofac;
    using DraviRia.Views.FB;
    using RALRIVEL.Service.RALRIVELMobileServiceAgent;
    using RALRIVEL.ViewModels;
    using RALRIVEL.Views;
    using DraviRia.ViewModels;
    using DraviRia.Views;
    using SoldaRex.Services;
    using RALRIVEL.Config;
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Services;

    /// <summary>
    /// App module.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class AppModule : Module
    {
        /// <summary>
        /// Registers the services, pages and view models with the container.
        /// </summary>
        /// <param name="builder">Container builder</param>
        protected override void Load(ContainerBuilder builder)
        {
            // SingleInstance creates the object on first resolve and then hands that same object
            // to every consumer of the interface for the container's lifetime.
            builder.RegisterType<RALRIVELService>().As<IWICService>().SingleInstance();
            builder.RegisterType<global::SoldaRex.Services.Service>().As<global::SoldaRex.Services.IService>().SingleInstance();

            // The shared services below are keyed by the global Interfaces and DalsaNor
            // interfaces, so consumers must ask for the interface, not the concrete class, to get
            // these objects.
            builder.RegisterType<DialogService>().As<global::Interfaces.IDialogProvider>().SingleInstance();
            builder.RegisterType<Navigator>().As<INavigator>().SingleInstance();
            builder.RegisterType<MobileAppContext>().As<global::Interfaces.IAppContext>().SingleInstance();
            builder.RegisterType<global::Config.BaseAnalyticsReport>().As<DalsaNor.Interfaces.IAnalyticsReport>().SingleInstance();
            builder.RegisterType<ThemeManager>().As<global::Interfaces.IThemeManager>().SingleInstance();
            builder.RegisterType<Config.Configuration>().As<global::Interfaces.IConfiguration>().SingleInstance();
            builder.RegisterType<RALRIVEL.Config.SecureStorage>().As<global::Interfaces.ISecureStorage>().SingleInstance();
            builder.RegisterType<RALRIVEL.Config.Menu>().As<global::Interfaces.IMenu>().SingleInstance();

            // Registered without As, so it is resolved by its own concrete type. As a single
            // instance, reopening the login page reuses this view model with whatever state it
            // held before.
            builder.RegisterType<LoginPageViewModel>().SingleInstance();
            // With no lifetime call, Autofac's default applies: each resolve builds a new
            // LoginPage.
            builder.RegisterType<LoginPage>();
            builder.RegisterType<ExtendedViews.BaseLoginGradientContentPage>();
            builder.RegisterType<BaseFacebookNonAuthPage>().SingleInstance();
            builder.RegisterType<FacebookNonAuthPageViewModel>().SingleInstance();
            builder.RegisterType<RegisterPage>();
            builder.RegisterType<RegisterPageViewModel>().SingleInstance();
            builder.RegisterType<ReportIssuesPage>();
            builder.RegisterType<ReportIssuesPageViewModel>().SingleInstance();
            builder.RegisterType<ForgotPasswordPage>();
            builder.RegisterType<ForgotPasswordPageViewModel>().SingleInstance();
            builder.RegisterType<OTPVerifyPage>();
            builder.RegisterType<OTPVerifyPageViewModel>().SingleInstance();
            builder.RegisterType<EBTCardSelectPage>();
            builder.RegisterType<EBTCardSelectPageViewModel>().SingleInstance();
            builder.RegisterType<AddEBTAccountPage>();
            builder.RegisterType<AddEBTAccountPageViewModel>().SingleInstance();
            builder.RegisterType<ManageEBTAccountPage>();
            builder.RegisterType<ManageEBTAccountPageViewModel>().SingleInstance();
            builder.RegisterType<EditNicknamePage>();
            builder.RegisterType<EditNicknamePageViewModel>().SingleInstance();
            builder.RegisterType<WillowPage>();
            builder.RegisterType<WillowPageViewModel>().SingleInstance();
            // RootPage, HomePage and BaseMenuPage stay single objects, so the signed-in shell is
            // one page tree that StartApplication can set as MainPage again on a later sign-in.
            builder.RegisterType<RootPage>().SingleInstance();
            builder.RegisterType<RootPageViewModel>().SingleInstance();
            builder.RegisterType<HomePage>().SingleInstance();
            builder.RegisterType<HomePageViewModel>().SingleInstance();
            builder.RegisterType<BaseMenuPage>().SingleInstance();
            builder.RegisterType<MenuPageViewModel>().SingleInstance();
            // A new page each time: the login bell pushes it while the menu's copy may still sit in
            // the signed-in detail, and a page cannot have two parents.
            builder.RegisterType<BaseBroadcastMessagesPage>();
            // The view model stays a single instance even though its page is rebuilt each time, so
            // a new page does not bring a new view model with it.
            builder.RegisterType<BroadcastMessagesPageViewModel>().SingleInstance();
            builder.RegisterType<MyAppointmentsPage>().SingleInstance();
            builder.RegisterType<MyAppointmentsPageViewModel>().SingleInstance();
            builder.RegisterType<MyBenefitsAPLBrandPage>();
            builder.RegisterType<MyBenefitsAPLBrandPageViewModel>().SingleInstance();
            builder.RegisterType<MyBenefitsFuturePage>();
            builder.RegisterType<MyBenefitsFuturePageViewModel>().SingleInstance();
            builder.RegisterType<MyBenefitsPage>().SingleInstance();
            builder.RegisterType<MyBenefitsPageViewModel>().SingleInstance();
            builder.RegisterType<BaseUPCScanPage>();
            builder.RegisterType<UPCScanPageViewModel>().SingleInstance();
            builder.RegisterType<BaseClinicsPage>();
            builder.RegisterType<ClinicsPageViewModel>().SingleInstance();
            builder.RegisterType<BaseStoresPage>();
            builder.RegisterType<StoresPageViewModel>().SingleInstance();
            // These base view models are singletons separate from ClinicsPageViewModel,
            // StoresPageViewModel and SettingsPageViewModel, so two view models mapped to the same
            // page type hold separate state.
            builder.RegisterType<DraviRia.ViewModels.BaseClinicsPageViewModel>().SingleInstance();
            builder.RegisterType<DraviRia.ViewModels.BaseStoresPageViewModel>().SingleInstance();
            builder.RegisterType<DraviRia.ViewModels.BaseSettingsPageViewModel>().SingleInstance();
            builder.RegisterType<BaseRALRIVELResourcesPage>();
            builder.RegisterType<RALRIVELResourcesPageViewModel>().SingleInstance();
            builder.RegisterType<BaseRALRIVELGroupResourcesPage>();
            builder.RegisterType<RALRIVELGroupResourcesPageViewModel>().SingleInstance();
            builder.RegisterType<ChangePasswordPage>().SingleInstance();
            builder.RegisterType<ChangePasswordPageViewModel>().SingleInstance();
            builder.RegisterType<BaseSettingsPage>();
            builder.RegisterType<SettingsPageViewModel>().SingleInstance();
            // SubmitUPCPage and BaseSubmitUPCPage are both registered, each with its own singleton
            // view model, and the view factory maps each view model to its own page.
            builder.RegisterType<SubmitUPCPage>();
            builder.RegisterType<BaseSubmitUPCPage>();
            builder.RegisterType<SubmitUPCPageViewModel>().SingleInstance();
            builder.RegisterType<BaseSubmitUPCPageViewModel>().SingleInstance();
            builder.RegisterType<BaseCustomUPCOverlayPage>();
            builder.RegisterType<CustomUPCOverlayPageViewModel>().SingleInstance();

            /*IBCLC Module*/
            builder.RegisterType<LessonInitialPageViewModel>().SingleInstance();
            builder.RegisterType<LessonInitialPage>();
            builder.RegisterType<LessonsPageViewModel>().SingleInstance();
            // In this group the lessons, terms, client information, onboarding and upload pages
            // are singletons reused on every visit, while the initial lesson, slide, success and
            // version-details pages are rebuilt on each resolve.
            builder.RegisterType<LessonsPage>().SingleInstance();
            builder.RegisterType<SlidePageViewModel>().SingleInstance();
            builder.RegisterType<SlidePage>();
            builder.RegisterType<SlideSuccessPageViewModel>().SingleInstance();
            builder.RegisterType<SlideSuccessPage>();
            builder.RegisterType<IBCLCTermsAndConditionsPageViewModel>().SingleInstance();
            builder.RegisterType<IBCLCTermsAndConditionsPage>().SingleInstance();
            builder.RegisterType<IBCLCClientInformationPageViewModel>().SingleInstance();
            builder.RegisterType<IBCLCClientInformationPage>().SingleInstance();            
            builder.RegisterType<OnBoardingPermissionsPageViewModel>().SingleInstance();
            builder.RegisterType<BaseOnBoardingPermissionsPage>().SingleInstance();
            builder.RegisterType<AppVersionTrackingDetailsPageViewModel>().SingleInstance();
            builder.RegisterType<BaseAppVersionTrackingDetailsPage>();
            builder.RegisterType<BaseUploadDocumentPage>().SingleInstance();
            builder.RegisterType<UploadDocumentsPageViewModel>().SingleInstance();
            // A new page each time: the one pushed on an earlier visit may still sit in an old
            // navigation stack, and a page cannot have two parents.
            builder.RegisterType<BaseSubmitDocument>();
            builder.RegisterType<SubmitDocumentPageViewModel>().SingleInstance();

            // Consumers that take a Func<Page> get this delegate. It works out the visible page
            // each time it is called, not when the consumer is built, so it follows navigation
            // that happens later.
            builder.RegisterInstance<Func<Page>>(() =>
            {
                // Only one level is unwrapped here: when MainPage is a MasterDetailPage its Detail
                // is used, otherwise MainPage itself.
                var page = Xamarin.Forms.Application.Current.MainPage is MasterDetailPage mainPage ? (mainPage).Detail : Xamarin.Forms.Application.Current.MainPage;
                // A container such as a NavigationPage yields its CurrentPage. For example, a
                // MasterDetailPage whose Detail is a NavigationPage showing HomePage returns
                // HomePage. A plain ContentPage is returned as it is.
                return page is IPageContainer<Page> pageContainer ? pageContainer.CurrentPage : page;
            });
        }
    }
}
