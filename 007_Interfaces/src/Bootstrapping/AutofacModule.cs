/*
 * Registers the dialog, view-factory and navigator services as one shared instance each, then a
 * delegate that finds the page on screen and a single PageProxy exposed as IPage. The delegate
 * reads Application.Current.MainPage on every call rather than once, so it follows page changes
 * made after registration.
 */
using Autofac;
using Factories;
using Interfaces;
using Services;
using System;
using Views;
using Xamarin.Forms;

namespace Bootstrapping
{
    public class AutofacModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<DialogService>().As<IDialogProvider>().SingleInstance();
            builder.RegisterType<ViewFactory>().As<IViewFactory>().SingleInstance();
            builder.RegisterType<Navigator>().As<INavigator>().SingleInstance();

            // current page of the master detail page. The logic deals with master detail page when 
            // its there, and without it.
            Func<Page> getCurrentPage = () =>
            {
                var master = Xamarin.Forms.Application.Current.MainPage as MasterDetailPage;
                var parent = master != null
                    ? master.Detail
                    : Xamarin.Forms.Application.Current.MainPage;

                // A container such as a NavigationPage yields its visible child page; any other
                // page comes back unchanged, and a null main page gives null.
                return (parent as IPageContainer<Page>)?.CurrentPage ?? parent;
            };
            builder.RegisterInstance(getCurrentPage);
            builder.RegisterType<PageProxy>().As<IPage>().SingleInstance();
        }
    }
}
