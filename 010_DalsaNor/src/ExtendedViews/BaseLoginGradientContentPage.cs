using System;
using Interfaces;

namespace ExtendedViews
{
    /// <summary>
    /// Gradient page of the login screen. Its sign-in buttons call the On*SignIn/SignOut
    /// delegates, to which the platform renderer attaches the social sign-in services. Without a
    /// renderer they do nothing.
    /// </summary>
    public class BaseLoginGradientContentPage : BaseGradientContentPage
    {
        public EventHandler OnFacebookSignIn = delegate { };
        public EventHandler OnGoogleSignIn = delegate { };
        public EventHandler OnGoogleSignout = delegate { };
        public EventHandler OnTwitterSignIn = delegate { };
        public EventHandler OnTwitterSignout = delegate { };
        public EventHandler OnAppleSignIn = delegate { };

        public BaseLoginGradientContentPage(IAppContext iAppContext) : base(iAppContext)
        {
        }
    }
}
