/*
 * Declares the internal login result kinds and two public delegate types whose handlers get a
 * notification count as a string.
 */
using Autofac;


using Config;




using DraviRia.ServiceModels;

using DraviRia.ViewModels;

using RALRIVELEnums = Enums;
using Microsoft.AppCenter.Analytics;

namespace RALRIVEL.ViewModels
{
    enum LoginResponseType
    {
        /// <summary>
        /// Default value of the enum.
        /// </summary>
        None,
        SocialLoginError,
        RALRIVELLoginError,
        RALRIVELLoginUnAuthorized,
        RALRIVELLoginAuthorized
    }
    public delegate void OnAnonymousNotificationChange(string NotificationCount);
    public delegate void OnNotificationChange(string NotificationCount);
}
