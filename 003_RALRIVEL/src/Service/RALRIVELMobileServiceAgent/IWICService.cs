/*
 * Declares the service agent contract for fetching lessons, slides, nutrition education resources
 * and resource links, extending the shared SoldaRex service interface. Every method is
 * asynchronous and returns an array of its model type.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using Interfaces;
using Config;
using RALRIVEL.Models.Core;
using SoldaRex.Models;
using SoldaRex.Services;
using Core;

namespace RALRIVEL.Service.RALRIVELMobileServiceAgent
{
    public interface IWICService : SoldaRex.Services.IService
    {
        /// <summary>
        /// Each call defaults methodName to the server method it targets and leaves both ignore
        /// flags false, so a caller skips session or authentication validation only by passing
        /// true.
        /// </summary>
        Task<LessonModel[]> GetLessons(RequestParams requestParameters, string methodName = "GetAllLessons", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<SlideModel[]> GetSlide(RequestParams requestParameters, string methodName = "GetSlide", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<NEResourceModel[]> GetNEResources(RequestParams requestParameters, string methodName = "GetNEResources", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<RALRIVEL.Models.Core.LessonModel[]> GetLesson(RequestParams requestParameters, string methodName = "GetLesson", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileGroupResourceLinkModel[]> GetResourceLinks(RequestParams requestParameters, string methodName = "GetResourceLinks", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
    }
}
