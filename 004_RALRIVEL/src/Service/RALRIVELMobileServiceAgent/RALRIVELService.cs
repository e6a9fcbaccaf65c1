/*
 * Fetches lessons, slides and NE resources from the web service, with every method following one
 * pattern. Each method resolves IMessages and calls the base web-service helper under a fixed
 * method name. A Status of "0" is treated as an expired session. The untyped response list is
 * turned into a typed array by serializing it and deserializing it again. Known WCC exceptions are
 * rewrapped before they propagate. A null or empty response list gives null rather than an empty
 * array, so callers must check for null.
 */
using System;
using System.Collections.Generic;
using RALRIVEL.Models.Core;
using SoldaRex.Services;
using SoldaRex.Models;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SoldaRex.Exceptions;
using Interfaces;
using Xamarin.Forms;

namespace RALRIVEL.Service.RALRIVELMobileServiceAgent
{
    public class RALRIVELService : SoldaRex.Services.Service, IWICService
    {
        /// <summary>
        /// The methodName parameter has no effect, because the call below assigns "GetAllLessons"
        /// to it before using it.
        /// </summary>
        public async Task<LessonModel[]> GetLessons(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            IMessages messages = DependencyService.Get<IMessages>();

            try
            {
                // The assignment inside the argument list makes the parameter's new value,
                // "GetAllLessons", the one passed to CallWebService2.
                var responseServiceResponse = await CallWebService2(requestParameters, methodName = "GetAllLessons", ignoreSessionValidation, ignoreAuthenticationValidation);

                // A Status of "0" means the session has ended; the thrown exception carries the
                // localized login-expired text.
                if (responseServiceResponse.Status.Equals("0"))
                {
                    throw new WCCSessionException(messages.TextForLoginSessionExpired);
                }

                LessonModel[] LessonsList = null;

                // A null or zero-length list leaves LessonsList null, and that null is what gets
                // returned.
                if (responseServiceResponse.ServiceResponseList != null && responseServiceResponse.ServiceResponseList.Length != 0)
                {
                    // The entries arrive as loosely typed data. Serializing them to JSON and
                    // deserializing that JSON maps them onto LessonModel through its JSON
                    // attributes.
                    LessonsList = JsonConvert.DeserializeObject<List<LessonModel>>(JsonConvert.SerializeObject(responseServiceResponse.ServiceResponseList)).ToArray();
                }

                return LessonsList;
            }
            catch (WCCInvalidResponseException exWCCInvalidResponseException)
            {
                // The new exception carries only the message, without the caught exception as its
                // inner exception.
                throw new WCCInvalidResponseException(exWCCInvalidResponseException.Message);
            }
            catch (WCCUnAuthorizedException exWCCUnAuthorizedException)
            {
                // The server's message is replaced with the localized unauthorized-access text,
                // and the original is kept as the inner exception.
                throw new WCCUnAuthorizedException(messages.TextForUnAuthorizedAccess, exWCCUnAuthorizedException);
            }
            catch (WCCException exWCCException)
            {
                // Any other WCCException is rewrapped with its own message and kept as the inner
                // exception.
                throw new WCCException(exWCCException.Message, exWCCException);
            }
        }

        /// <summary>
        /// Works like GetLessons but calls "GetLesson". It still returns an array, so a caller
        /// wanting one lesson takes an element from it.
        /// </summary>
        public async Task<LessonModel[]> GetLesson(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            IMessages messages = DependencyService.Get<IMessages>();
            try
            {
                // The passed methodName is overwritten with "GetLesson" before the call.
                var responseServiceResponse = await CallWebService2(requestParameters, methodName = "GetLesson", ignoreSessionValidation, ignoreAuthenticationValidation);

                if (responseServiceResponse.Status.Equals("0"))
                {
                    throw new WCCSessionException(messages.TextForLoginSessionExpired);
                }

                LessonModel[] LessonsList = null;

                if (responseServiceResponse.ServiceResponseList != null && responseServiceResponse.ServiceResponseList.Length != 0)
                {
                    LessonsList = JsonConvert.DeserializeObject<List<LessonModel>>(JsonConvert.SerializeObject(responseServiceResponse.ServiceResponseList)).ToArray();
                }

                return LessonsList;
            }
            catch (WCCInvalidResponseException exWCCInvalidResponseException)
            {
                throw new WCCInvalidResponseException(exWCCInvalidResponseException.Message);
            }
            catch (WCCUnAuthorizedException exWCCUnAuthorizedException)
            {
                throw new WCCUnAuthorizedException(messages.TextForUnAuthorizedAccess, exWCCUnAuthorizedException);
            }
            catch (WCCException exWCCException)
            {
                throw new WCCException(exWCCException.Message, exWCCException);
            }
        }

        /// <summary>
        /// Calls "GetSlide" and maps the response entries onto SlideModel, so each slide's
        /// SlideType is derived from its SlideTypeID.
        /// </summary>
        public async Task<SlideModel[]> GetSlide(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            IMessages messages = DependencyService.Get<IMessages>();
            try
            {
                // The caller's methodName is replaced with "GetSlide".
                var responseServiceResponse = await CallWebService2(requestParameters, methodName = "GetSlide", ignoreSessionValidation, ignoreAuthenticationValidation);

                if (responseServiceResponse.Status.Equals("0"))
                {
                    throw new WCCSessionException(messages.TextForLoginSessionExpired);
                }

                SlideModel[] SlidesList = null;

                if (responseServiceResponse.ServiceResponseList != null && responseServiceResponse.ServiceResponseList.Length != 0)
                {
                    SlidesList = JsonConvert.DeserializeObject<List<SlideModel>>(JsonConvert.SerializeObject(responseServiceResponse.ServiceResponseList)).ToArray();
                }

                return SlidesList;
            }
            catch (WCCInvalidResponseException exWCCInvalidResponseException)
            {
                throw new WCCInvalidResponseException(exWCCInvalidResponseException.Message);
            }
            catch (WCCUnAuthorizedException exWCCUnAuthorizedException)
            {
                throw new WCCUnAuthorizedException(messages.TextForUnAuthorizedAccess, exWCCUnAuthorizedException);
            }
            catch (WCCException exWCCException)
            {
                throw new WCCException(exWCCException.Message, exWCCException);
            }
        }

        /// <summary>
        /// Unlike the other three methods, this one has default arguments and goes through
        /// CallWebService rather than CallWebService2.
        /// </summary>
        public async Task<NEResourceModel[]> GetNEResources(RequestParams requestParameters, string methodName = "GetNEResources", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false)
        {
            IMessages messages = DependencyService.Get<IMessages>();
            try
            {
                // The default and any passed methodName are both overwritten with
                // "GetNEResources".
                var responseServiceResponse = await CallWebService(requestParameters, methodName = "GetNEResources", ignoreSessionValidation, ignoreAuthenticationValidation);

                if (responseServiceResponse.Status.Equals("0"))
                {
                    throw new WCCSessionException(messages.TextForLoginSessionExpired);
                }

                NEResourceModel[] NEResourceList = null;

                if (responseServiceResponse.ServiceResponseList != null && responseServiceResponse.ServiceResponseList.Length != 0)
                {
                    // Same JSON round trip as the other methods, here producing NEResourceModel
                    // entries.
                    NEResourceList = JsonConvert.DeserializeObject<List<NEResourceModel>>(JsonConvert.SerializeObject(responseServiceResponse.ServiceResponseList)).ToArray();
                }

                return NEResourceList;
            }
            catch (WCCInvalidResponseException exWCCInvalidResponseException)
            {
                throw new WCCInvalidResponseException(exWCCInvalidResponseException.Message);
            }
            catch (WCCUnAuthorizedException exWCCUnAuthorizedException)
            {
                throw new WCCUnAuthorizedException(messages.TextForUnAuthorizedAccess, exWCCUnAuthorizedException);
            }
            catch (WCCException exWCCException)
            {
                throw new WCCException(exWCCException.Message, exWCCException);
            }
        }
    }
}
