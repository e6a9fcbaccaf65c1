using Xamarin.Forms;
using DraviRia.MobileServiceAgent;
using MileTix.DTO;
using DraviRia.ServiceModels;
using Config;
using Config.Constants;
using Autofac;
using Interfaces;
using DraviRia.MobileServiceAgent.ServiceModels;
using Enums;
using DraviRia;
using DraviRia.Extensions;

namespace RALRIVEL.ViewModels
{
    /// <summary>
    /// Outcome of a login attempt, separating social login failure from RALRIVEL login error,
    /// unauthorized and authorized results.
    /// </summary>
    internal enum LoginResponseType
    {
        None,
        SocialLoginError,
        RALRIVELLoginError,
        RALRIVELLoginUnAuthorized,
        RALRIVELLoginAuthorized
    }
}
