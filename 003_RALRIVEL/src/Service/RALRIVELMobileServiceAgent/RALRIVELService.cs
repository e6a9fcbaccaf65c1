/*
 * Fetches lessons, slides, NE resources and grouped resource links from the web service. Each
 * method calls a service helper with the caller's method name and flags, and turns a Status of "0"
 * into a session-expired exception. It then converts the untyped ServiceResponseList into typed
 * models by a JSON round trip. It returns null when that list is null or empty. Each rethrows the
 * service exception types as new instances, with a localized message for unauthorized access.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SoldaRex.Exceptions;
using SoldaRex.Models;
using RALRIVEL.Models.Core;

namespace RALRIVEL.Service.RALRIVELMobileServiceAgent
{
    public class RALRIVELService : SoldaRex.Services.Service, IWICService
    {
        /// <summary>
        /// Returns every lesson the named service method sends back, or null rather than an empty
        /// array when nothing comes back, so callers must check for null before iterating.
        /// </summary>
        public async Task<LessonModel[]> GetLessons(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            // Resolved before the try block so the session check and the unauthorized catch can
            // both use the localized texts.
            global::Interfaces.IMessages messages = Xamarin.Forms.DependencyService.Get<global::Interfaces.IMessages>();

            try
            {

                // Calls the service method named by the caller in methodName, such as
                // "GetAllLessons".
                var response = await CallWebService2(requestParameters, methodName, ignoreSessionValidation, ignoreAuthenticationValidation);

                // Session validation
                if (response.Status.Equals("0")) /* No valid session exist */
                {
                    // To validate session
                    throw new TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }

                // Stays null unless the response list has at least one entry, and that null is
                // what gets returned.
                LessonModel[] _all_lesson_collection = null;

                // Validate Response
                if ((response.ServiceResponseList != null) && (response.ServiceResponseList.Length > 0))
                {
                    // The list is serialized back to JSON and read as List<LessonModel>, which
                    // maps each untyped entry onto LessonModel by its JSON property names; a
                    // response with two entries yields an array of length 2.
                    _all_lesson_collection = JsonConvert.DeserializeObject<List<LessonModel>>(JsonConvert.SerializeObject(response.ServiceResponseList)).ToArray();
                }

                // Return
                return _all_lesson_collection;
            }
            catch (TELMEVOInvalidResponseException wcc_ivre)
            {

                // Rebuilt from the original message alone, so the caught exception is not attached
                // as the inner exception.
                throw new TELMEVOInvalidResponseException(wcc_ivre.Message);

            }
            catch (TELMEVOUnAuthorizedException wcc_uae)
            {
                // The original message is replaced by the localized unauthorized-access text, and
                // the caught exception is kept as the inner exception.
                throw new TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, wcc_uae);
            }
            catch (TELMEVOException wcc_e)
            {

                // Catch clauses are tried in order, so this one only sees TELMEVOException
                // instances that the two clauses above did not take; it keeps the message and the
                // inner exception.
                throw new TELMEVOException(wcc_e.Message, wcc_e);

            }
        }

        /// <summary>
        /// Same flow as GetLessons; requestParameters selects the lesson, and the caller still
        /// receives an array, or null when the list is empty.
        /// </summary>
        public async Task<LessonModel[]> GetLesson(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            global::Interfaces.IMessages messages = Xamarin.Forms.DependencyService.Get<global::Interfaces.IMessages>();

            try
            {

                // Calls the method the caller names, such as "GetLesson". The result is still an
                // array, even though it is asked for one lesson.
                var response = await CallWebService2(requestParameters, methodName, ignoreSessionValidation, ignoreAuthenticationValidation);

                // Session validation
                if (response.Status.Equals("0")) /* No valid session exist */
                {
                    // To validate session
                    throw new TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }

                // Returned as null when the response carries no entries.
                LessonModel[] _lesson_collection = null;

                // Validate Response
                if ((response.ServiceResponseList != null) && (response.ServiceResponseList.Length > 0))
                {
                    // Same JSON round trip as in GetLessons, here producing LessonModel items for
                    // the requested lesson.
                    _lesson_collection = JsonConvert.DeserializeObject<List<LessonModel>>(JsonConvert.SerializeObject(response.ServiceResponseList)).ToArray();
                }

                // Return
                return _lesson_collection;
            }
            catch (TELMEVOInvalidResponseException wcc_ivre)
            {

                throw new TELMEVOInvalidResponseException(wcc_ivre.Message);

            }
            catch (TELMEVOUnAuthorizedException wcc_uae)
            {
                throw new TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, wcc_uae);
            }
            catch (TELMEVOException wcc_e)
            {

                throw new TELMEVOException(wcc_e.Message, wcc_e);

            }
        }


        /// <summary>
        /// Returns SlideModel items, whose SlideTypeID strings SlideModel.SlideType later matches
        /// against the LessonSlideType values, falling back to NONE.
        /// </summary>
        public async Task<SlideModel[]> GetSlide(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            global::Interfaces.IMessages messages = Xamarin.Forms.DependencyService.Get<global::Interfaces.IMessages>();

            try
            {

                // Calls the method the caller names in methodName, such as "GetSlide".
                var response = await CallWebService2(requestParameters, methodName, ignoreSessionValidation, ignoreAuthenticationValidation);

                // Session validation
                if (response.Status.Equals("0")) /* No valid session exist */
                {
                    // To validate session
                    throw new TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }

                SlideModel[] _slide_collection = null;

                // Validate Response
                if ((response.ServiceResponseList != null) && (response.ServiceResponseList.Length > 0))
                {
                    // Each entry is mapped onto SlideModel through its JsonProperty names; for
                    // example, CurrentSlide fills SlideID.
                    _slide_collection = JsonConvert.DeserializeObject<List<SlideModel>>(JsonConvert.SerializeObject(response.ServiceResponseList)).ToArray();
                }

                // Return
                return _slide_collection;
            }
            catch (TELMEVOInvalidResponseException wcc_ivre)
            {

                throw new TELMEVOInvalidResponseException(wcc_ivre.Message);

            }
            catch (TELMEVOUnAuthorizedException wcc_uae)
            {
                throw new TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, wcc_uae);
            }
            catch (TELMEVOException wcc_e)
            {

                throw new TELMEVOException(wcc_e.Message, wcc_e);

            }
        }

        /// <summary>
        /// Unlike the methods above, it defaults methodName to "GetNEResources" and both validation
        /// flags to false.
        /// </summary>
        public async Task<NEResourceModel[]> GetNEResources(SoldaRex.Models.RequestParams requestParameters, string methodName = "GetNEResources", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false)
        {

            global::Interfaces.IMessages messages = Xamarin.Forms.DependencyService.Get<global::Interfaces.IMessages>();

            try
            {

                // This method calls CallWebService, whereas the other four call CallWebService2.
                var response = await CallWebService(requestParameters, methodName, ignoreSessionValidation, ignoreAuthenticationValidation);

                // Session validation
                if (response.Status.Equals("0")) /* No valid session exist */
                {
                    // To validate session
                    throw new TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }

                Models.Core.NEResourceModel[] nEResourceModels = null;

                // Validate Response
                if ((response.ServiceResponseList != null) && (response.ServiceResponseList.Length > 0))
                {
                    // Entries become NEResourceModel objects by the same
                    // serialize-then-deserialize step; an empty list leaves the result null.
                    nEResourceModels = JsonConvert.DeserializeObject<List<Models.Core.NEResourceModel>>(JsonConvert.SerializeObject(response.ServiceResponseList)).ToArray();
                }

                // Return
                return nEResourceModels;
            }
            catch (TELMEVOInvalidResponseException wcc_ivre)
            {

                throw new TELMEVOInvalidResponseException(wcc_ivre.Message);

            }
            catch (TELMEVOUnAuthorizedException wcc_uae)
            {
                throw new TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, wcc_uae);
            }
            catch (TELMEVOException wcc_e)
            {

                throw new TELMEVOException(wcc_e.Message, wcc_e);

            }
        }

        /// <summary>
        /// Defaults methodName to "GetResourceLinks"; each returned group carries its own
        /// ResourceLinks list, which ResourceGroupViewModel expands into items.
        /// </summary>
        public async Task<global::Core.MobileGroupResourceLinkModel[]> GetResourceLinks(SoldaRex.Models.RequestParams requestParameters, string methodName = "GetResourceLinks", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false)
        {

            global::Interfaces.IMessages messages = Xamarin.Forms.DependencyService.Get<global::Interfaces.IMessages>();

            try
            {

                var response = await CallWebService2(requestParameters, methodName, ignoreSessionValidation, ignoreAuthenticationValidation);

                // Session validation
                if (response.Status.Equals("0")) /* No valid session exist */
                {
                    // To validate session
                    throw new TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }

                global::Core.MobileGroupResourceLinkModel[] mobileGroupResourceLinkModels = null;

                // Validate Response
                if ((response.ServiceResponseList != null) && (response.ServiceResponseList.Length > 0))
                {
                    // The JSON round trip maps each untyped group entry onto
                    // MobileGroupResourceLinkModel, including its nested links.
                    mobileGroupResourceLinkModels = JsonConvert.DeserializeObject<List<global::Core.MobileGroupResourceLinkModel>>(JsonConvert.SerializeObject(response.ServiceResponseList)).ToArray();
                }

                // Return
                return mobileGroupResourceLinkModels;
            }
            catch (TELMEVOInvalidResponseException wcc_ivre)
            {

                // As in the other methods, only the message is carried into the new exception.
                throw new TELMEVOInvalidResponseException(wcc_ivre.Message);

            }
            catch (TELMEVOUnAuthorizedException wcc_uae)
            {
                // The caller sees the localized unauthorized text instead of the service's own
                // message.
                throw new TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, wcc_uae);
            }
            catch (TELMEVOException wcc_e)
            {

                // Any other TELMEVOException is rewrapped with its message and kept as the inner
                // exception.
                throw new TELMEVOException(wcc_e.Message, wcc_e);

            }
        }
    }
}
