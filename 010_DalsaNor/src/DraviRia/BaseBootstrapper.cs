using Bootstrapping;

namespace DraviRia
{
    /// <summary>
    /// Bootstrapper base of the DraviRia apps: the Autofac start, whose running instance the app
    /// context asks to rebase the application when the sign-in state changes.
    /// </summary>
    public abstract class BaseBootstrapper : AutofacBootstrapper
    {
        /// <summary>
        /// The running bootstrapper of the app.
        /// </summary>
        public static new BaseBootstrapper Instance()
        {
            return (BaseBootstrapper)AutofacBootstrapper.Instance();
        }
    }
}
