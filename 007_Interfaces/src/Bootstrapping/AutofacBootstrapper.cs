using Autofac;
using Factories;

namespace Bootstrapping
{
    /// <summary>
    /// Builds the Autofac container, lets the app register its pages with the view factory, then
    /// shows the first screen. The bootstrapper that ran is the one Instance returns.
    /// </summary>
    public abstract class AutofacBootstrapper
    {
        private static AutofacBootstrapper _runningInstance;
        private IContainer _container;

        /// <summary>
        /// The bootstrapper whose Run built the container, or null before any Run.
        /// </summary>
        public static AutofacBootstrapper Instance()
        {
            return _runningInstance;
        }

        /// <summary>
        /// The container built by Run.
        /// </summary>
        public IContainer Container
        {
            get
            {
                return _container;
            }
        }

        /// <summary>
        /// Builds the container, registers the views and starts the application.
        /// </summary>
        public void Run()
        {
            var builder = new ContainerBuilder();
            ConfigureContainer(builder);
            _container = builder.Build();

            var viewFactory = _container.Resolve<IViewFactory>();
            RegisterViews(viewFactory);

            _runningInstance = this;
            StartApplication();
        }

        /// <summary>
        /// Registers the framework services; derived bootstrappers add their modules after this.
        /// </summary>
        protected virtual void ConfigureContainer(ContainerBuilder builder)
        {
            builder.RegisterModule<AutofacModule>();
        }

        /// <summary>
        /// Pairs each view model with its page.
        /// </summary>
        protected abstract void RegisterViews(IViewFactory viewFactory);

        /// <summary>
        /// Shows the first screen.
        /// </summary>
        protected abstract void StartApplication();

        /// <summary>
        /// Shows the screen for the new sign-in state: the main screen when signed in, the login
        /// screen otherwise.
        /// </summary>
        public abstract void RebaseApplication(bool IsLoggedIn);
    }
}
