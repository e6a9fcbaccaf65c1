/*
 * Wraps a JSON web service for the app. Most public methods hand their RequestParams to
 * CallWebService, directly or through GetSParamValue, then check the reply envelope's Status and
 * turn its ServiceResponseList into typed model arrays, one MobileUser or the first server
 * message. Get is the transport underneath: it serializes the parameters and posts them on the
 * single HttpClient this instance keeps. CallWebService and its two variants add the reachability
 * check and the API token, and map failures to TELMEVO exceptions or WebException. Messages,
 * configuration, reachability and encryption come from the Xamarin.Forms DependencyService on each
 * call.
 */
using DataObjects;
using Enums;
using SoldaRex.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using SoldaRex.Models;
using Xamarin.Forms;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Interfaces;
using Core;

namespace SoldaRex.Services
{
    /// <summary>
    /// The only state of its own is httpClient. The public key, the version values and the flags it
    /// reads and writes live on the IConfiguration service, which DependencyService hands out as
    /// one shared instance by default. So two Service objects share that configuration but send on
    /// separate HttpClient objects.
    /// </summary>
    public class Service : IService
    {
        #region Private Properties

        /// <summary>
        /// Created once in the constructor and used by Get for every post from CallWebService,
        /// CallWebService2 and CallWebService3. GetFacebookProfileInformation builds its own client
        /// instead, so CancelPendingRequests does not reach that request.
        /// </summary>
        HttpClient httpClient { get; set; }

        #endregion
        /// <summary>
        /// Each Service owns one client for its lifetime, so headers and cancellation apply per
        /// instance rather than across the app.
        /// </summary>
        public Service()
        {
            httpClient = new HttpClient();
            // The Accept header is set once here, before any request uses the shared client.
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        /// <summary>
        /// Cancels every request still running on the shared client. A caller awaiting a service
        /// method through CallWebService sees the cancellation as that method's WebException, not
        /// as an OperationCanceledException. Requests started afterwards run normally.
        /// </summary>
        public void CancelPendingRequests()
        {
            // The constructor is the only shown code that assigns httpClient, so after
            // construction this check passes.
            if (httpClient != null)
            {
                httpClient.CancelPendingRequests();
            }
        }

        #region Base Service Access
        /// <summary>
        /// Calls the web service.
        /// </summary>
        /// <returns>The web service.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        /// <param name="escapeSpecialCharacters">When Set To <c>true</c> then Escape Special Characters in the Request.</param>
        protected async Task<WebServiceResponse> CallWebService(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation, bool escapeSpecialCharacters = false)
        {
            // Fetched first because the offline exception and both catch blocks take their texts
            // from IMessages.
            var messages = DependencyService.Get<IMessages>();
            // The reachability check sits outside the try. Its TELMEVOInternetException, and the
            // NotImplementedException that IsInternetIsAvailable throws when no IReachable is
            // registered, therefore reach the caller unchanged instead of becoming WebException.
            var isNetworkReach = IsInternetIsAvailable();
            if (!isNetworkReach)
            {
                // No request is attempted when offline, so nothing is added to requestParameters
                // in this case.
                throw new Exceptions.TELMEVOInternetException(messages.TextForInternetConnectionIsNotAvailable);
            }
            var configuration = DependencyService.Get<IConfiguration>();
            // The method name is appended with no separator. A base ending in a slash plus
            // UPCLookup gives that base followed directly by UPCLookup; a base without the
            // trailing slash would run the two words together.
            var URL = configuration.ApplicationBaseURL + methodName;
            try
            {
                // Only the presence of an IEncrypt implementation is checked; the encryption
                // object itself is not called. When ignoreAuthenticationValidation is true, no
                // token is added and the 401 check further down is also skipped.
                if (!ignoreAuthenticationValidation)
                {
                    var encryption = DependencyService.Get<IEncrypt>();
                    if (encryption != null)
                    {
                        // The token value is WebServiceAPIKey from configuration, added to
                        // requestParameters under the key APIToken before serialization. It
                        // therefore becomes part of the JSON body, not a header.
                        requestParameters.Add("APIToken", configuration.WebServiceAPIKey);
                    }
                    else
                    {
                        // With no IEncrypt registered, the method returns null and Get is never
                        // called, so no request leaves the device.
                        return null;
                    }
                }
                // Get throws HttpRequestException for a non-success HTTP status. That exception, a
                // cancellation from CancelPendingRequests and a malformed URL all fall to the
                // catch-all below.
                string result = await Get(requestParameters, URL, escapeSpecialCharacters);
                // The body is read as the common envelope: a string Status plus
                // ServiceResponseList, which the public methods convert further.
                var webServiceResult = JsonConvert.DeserializeObject<WebServiceResponse>(result);
                // This is the Status field inside a successful body, not the HTTP status; an HTTP
                // 401 has already failed in Get and ends as WebException. With
                // ignoreAuthenticationValidation set, a body Status of 401 is returned as a normal
                // reply. A body that parses to null, or has no Status, throws
                // NullReferenceException here, which the catch-all converts as well.
                if (webServiceResult.Status.Equals("401") && !ignoreAuthenticationValidation)
                {
                    throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess);
                }

                return webServiceResult;
            }
            catch (Exceptions.TELMEVOUnAuthorizedException)
            {
                // Rethrown as is so that the unauthorized exception keeps its type and stack.
                // Without this clause the catch-all below would turn it into WebException.
                throw;
            }
            catch (Exception)
            {
                // Every other exception raised inside the try leaves as a WebException with the
                // generic failure text. This includes HTTP errors and JSON errors, so callers
                // never see the inner type from here.
                throw new System.Net.WebException(messages.TextForFailedToGetResponseFromTheServer);
            }
        }
        /// <summary>
        /// Same flow as CallWebService, with two differences: it never escapes special characters,
        /// and when offline it throws the base TELMEVOException rather than the internet-specific
        /// one.
        /// </summary>
        protected async Task<WebServiceResponse> CallWebService2(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            // Same reachability check as CallWebService, also outside the try, so the offline
            // TELMEVOException and a missing IReachable reach the caller directly.
            var isNetworkReach = IsInternetIsAvailable();
            if (!isNetworkReach)
            {
                throw new Exceptions.TELMEVOException(messages.TextForInternetConnectionIsNotAvailable);
            }
            var configuration = DependencyService.Get<IConfiguration>();
            var URL = configuration.ApplicationBaseURL + methodName;
            try
            {
                // Token rules match CallWebService. A missing IEncrypt returns null with nothing
                // sent; otherwise APIToken is added unless authentication is ignored.
                if (!ignoreAuthenticationValidation)
                {
                    var encryption = DependencyService.Get<IEncrypt>();
                    if (encryption != null)
                    {
                        requestParameters.Add("APIToken", configuration.WebServiceAPIKey);
                    }
                    else
                    {
                        return null;
                    }
                }
                // Get runs with its default flag, so neither quotation-mark replacement is applied
                // to this body.
                string result = await Get(requestParameters, URL);
                var webServiceResult = JsonConvert.DeserializeObject<WebServiceResponse>(result);
                // A body Status of 401 becomes TELMEVOUnAuthorizedException only when
                // authentication is not ignored, exactly as in CallWebService.
                if (webServiceResult.Status.Equals("401") && !ignoreAuthenticationValidation)
                {
                    throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess);
                }

                return webServiceResult;
            }
            catch (Exceptions.TELMEVOUnAuthorizedException)
            {
                throw;
            }
            catch (Exception)
            {
                // Everything else raised inside the try, including HTTP errors, a null body and
                // JSON errors, leaves as WebException with the generic failure text.
                throw new System.Net.WebException(messages.TextForFailedToGetResponseFromTheServer);
            }
        }
        /// <summary>
        /// Posts to the RALRIVELHealthOrg base URL instead of the application base URL. It adds no API
        /// token and does not check for a 401 status. The reply is parsed straight into
        /// MobileRALRIVELHealthResponse, with no envelope.
        /// </summary>
        protected async Task<MobileRALRIVELHealthResponse> CallWebService3(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation, bool escapeSpecialCharacters = false)
        {
            var messages = DependencyService.Get<IMessages>();
            // Offline raises TELMEVOInternetException outside the try, the same type
            // CallWebService uses.
            var isNetworkReach = IsInternetIsAvailable();
            if (!isNetworkReach)
            {
                throw new Exceptions.TELMEVOInternetException(messages.TextForInternetConnectionIsNotAvailable);
            }
            var configuration = DependencyService.Get<IConfiguration>();
            // The RALRIVELHealthOrgURL base takes the place of ApplicationBaseURL; the method name
            // is still appended with no separator.
            var URL = configuration.RALRIVELHealthOrgURL + methodName;
            try
            {
                // escapeSpecialCharacters is passed through, so the quotation-mark replacements in
                // Get can apply to this post.
                string result = await Get(requestParameters, URL, escapeSpecialCharacters);
                // Nothing here reads a field of the parsed object. A body containing just the JSON
                // null therefore gives a null result rather than an exception.
                var webServiceResult = JsonConvert.DeserializeObject<MobileRALRIVELHealthResponse>(result);

                return webServiceResult;
            }
            catch (Exception)
            {
                // There is no unauthorized clause here, so every failure inside the try, HTTP or
                // JSON, becomes WebException.
                throw new System.Net.WebException(messages.TextForFailedToGetResponseFromTheServer);
            }
        }

        #endregion

        #region Login API Methods
        /// <summary>
        /// Login request to verify the users credentials.
        /// </summary>
        /// <returns>The result.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileUser> Login(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            // A Status of 0 is treated as the server refusing the credentials, and its first
            // message becomes a TELMEVOLoginException. Any other Status counts as success: the
            // first user in the list is returned, with a fallback EBT card number filled in when
            // the server sends none.
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Both flags pass straight through, so with ignoreAuthenticationValidation false a
                // missing IEncrypt makes CallWebService return null before any request.
                var serviceResponse = await CallWebService(requestParameters, methodName, ignoreSessionValidation, ignoreAuthenticationValidation);
                // Status is compared as a string; a numeric 0 is matched only through its text
                // form in the envelope.
                if (serviceResponse.Status.Equals("0"))
                {
                    // A null list serializes to the text null and parses back to null, which leads
                    // to the default-text TELMEVOLoginException below.
                    var serviceResponseList = JsonConvert.SerializeObject(serviceResponse.ServiceResponseList);
                    if (serviceResponseList != null)
                    {
                        var list = JsonConvert.DeserializeObject<List<ResponseMessages>>(serviceResponseList);
                        if (list != null)
                        {
                            // An empty list makes this index throw ArgumentOutOfRangeException,
                            // which none of the catch clauses in this method handle.
                            var responseResult = list[0];
                            // The server's own message is used when present;
                            // TextForInvalidLoginCredentials is used only when Message is null.
                            throw new Exceptions.TELMEVOLoginException(responseResult.Message == null ? messages.TextForInvalidLoginCredentials : responseResult.Message);
                        }

                        throw new Exceptions.TELMEVOLoginException(messages.TextForInvalidLoginCredentials);
                    }

                    throw new Exceptions.TELMEVOInvalidResponseException(messages.TextForInvalidLoginCredentials);
                }

                // On a non-zero Status, a missing list is treated as a malformed reply rather than
                // an empty result.
                if (serviceResponse.ServiceResponseList == null)
                {
                    throw new Exceptions.TELMEVOInvalidResponseException(messages.TextForInvalidServiceResponse);
                }
                var configuration = DependencyService.Get<IConfiguration>();
                // ServiceResponseList is written back to JSON and read again as List of
                // MobileUser; this round trip is how the envelope's entries become typed users.
                var response = JsonConvert.DeserializeObject<List<MobileUser>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                MobileUser currentResponse = new MobileUser();
                // Only the first user is kept. An empty list makes First throw
                // InvalidOperationException, which escapes the TELMEVO catch clauses.
                currentResponse = response.ToArray().First<MobileUser>();
                // PadRight appends zeros up to 16 characters and leaves longer strings alone. An
                // EBTDigits17 value of 1234 gives 1234000000000000, while a value of 16 or more
                // characters is used unchanged.
                if (string.IsNullOrEmpty(currentResponse.EBTCardNumber))
                {
                    currentResponse.EBTCardNumber = configuration.EBTDigits17.PadRight(16, '0');
                }
                else
                {
                    currentResponse.EBTCardNumber = currentResponse.EBTCardNumber;
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOLoginException exception)
            {
                // The new TELMEVOLoginException carries only the message; the original is not
                // attached as inner exception.
                throw new Exceptions.TELMEVOLoginException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                // The unauthorized case is rethrown with the fixed TextForUnAuthorizedAccess text
                // and the original attached as inner exception.
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                // Other TELMEVO exceptions keep their message and gain the original as inner
                // exception. A WebException from CallWebService matches none of these clauses and
                // reaches the caller unchanged.
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion

        #region Utility Methods
        /// <summary>
        /// Determines whether this instance is internet is available.
        /// </summary>
        public static bool IsInternetIsAvailable()
        {
            // Reachability is delegated to the platform's IReachable. DependencyService.Get
            // returns null when no implementation is registered, which is the case the else branch
            // handles.
            var connection = DependencyService.Get<IReachable>();
            var messages = DependencyService.Get<IMessages>();
            if (connection != null)
            {
                // Only NOTREACHABLE counts as offline; every other NetworkStatusType value makes
                // this return true.
                return connection.LocalWifiConnectionStatus() != NetworkStatusType.NOTREACHABLE;
            }
            else
            {
                // Missing reachability support is reported as an exception rather than as false,
                // so callers never mistake it for being offline.
                throw new NotImplementedException(messages.TextForInternetReachabilityVerificationUnAvailable);
            }
        }
        #endregion
        /// <summary>
        /// SignUp.
        /// </summary>
        /// <returns>The result.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileUser> Signup(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            // Same shape as Login, but failures are reported as TELMEVOInvalidResponseException.
            // The returned user's EBT card number is taken from the request instead of from the
            // reply.
            var messages = DependencyService.Get<IMessages>();
            try
            {
                var serviceResponse = await CallWebService(requestParameters, methodName, ignoreSessionValidation, ignoreAuthenticationValidation);

                // Status 0 means the registration was refused; any other Status is read as
                // success.
                if (serviceResponse.Status.Equals("0"))
                {
                    var serviceResponseList = JsonConvert.SerializeObject(serviceResponse.ServiceResponseList);
                    if (serviceResponseList != null)
                    {
                        var list = JsonConvert.DeserializeObject<List<ResponseMessages>>(serviceResponseList);
                        if (list != null)
                        {
                            // ErrorID 1015 on the first message replaces the server's text with
                            // TextForFamilyIDWithEBTCard. Any other ErrorID, or none, falls
                            // through to the server's message, or to
                            // TextForInvalidRegistrationInformation when that is null.
                            if (list[0].ErrorID != null)
                            {
                                if (list[0].ErrorID.Equals("1015"))
                                {
                                    throw new Exceptions.TELMEVOInvalidResponseException(messages.TextForFamilyIDWithEBTCard);
                                }
                            }
                            var responseResult = list[0];
                            // As in Login, an empty list has already thrown
                            // ArgumentOutOfRangeException when list[0] was read, before this
                            // message is chosen.
                            throw new Exceptions.TELMEVOInvalidResponseException(responseResult.Message == null ? messages.TextForInvalidRegistrationInformation : responseResult.Message);
                        }

                        throw new Exceptions.TELMEVOInvalidResponseException(messages.TextForInvalidRegistrationInformation);
                    }

                    throw new Exceptions.TELMEVOInvalidResponseException(messages.TextForInvalidRegistrationInformation);
                }

                if (serviceResponse.ServiceResponseList == null)
                {
                    throw new Exceptions.TELMEVOInvalidResponseException(messages.TextForInvalidServiceResponse);
                }
                // The JSON round trip turns the envelope's entries into MobileUser objects. Only
                // the first is returned, and an empty list makes First throw
                // InvalidOperationException, which escapes these catch clauses.
                var response = JsonConvert.DeserializeObject<List<MobileUser>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                MobileUser currentResponse = new MobileUser();
                currentResponse = response.ToArray().First<MobileUser>();
                string signUPEBTcardnumber;
                // The EBTCard entry of the request overwrites whatever the server put in
                // EBTCardNumber, so the returned user carries the number that was sent.
                requestParameters.TryGetValue("EBTCard", out signUPEBTcardnumber);
                currentResponse.EBTCardNumber = signUPEBTcardnumber;
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                // Rethrown with the message only, so the original is not kept as inner exception.
                // The unauthorized and general TELMEVO clauses below do attach it.
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                // The caller sees TextForUnAuthorizedAccess whatever text the original
                // unauthorized exception held.
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #region Next Appointment
        /// <summary>
        /// Gets the next appointment.
        /// </summary>
        /// <returns>The next appointment.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileAppointment[]> GetNextAppointment(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            // This is the pattern the list readers below follow. Post through CallWebService and
            // treat Status 0 as an expired session. Return null both when the list is missing and
            // when it is empty, so callers never receive an empty array. Any other Status with
            // entries returns every entry, in order, as a typed array.
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // methodName is used as the caller passes it, unlike most readers below, which
                // overwrite it with a fixed endpoint name.
                var serviceResponse = await CallWebService(requestParameters, methodName, ignoreSessionValidation, ignoreAuthenticationValidation);
                // Status 0 here means an expired session, not an empty result.
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                // Null stands for no appointments; it stays null unless the list has at least one
                // entry.
                MobileAppointment[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        // The round trip through JSON converts the envelope's entries into
                        // MobileAppointment objects and keeps their order.
                        var response = JsonConvert.DeserializeObject<List<MobileAppointment>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                // A null return covers both a missing list and an empty one.
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                // TELMEVOInvalidResponseException is rethrown with its message only. The two
                // clauses after it attach the original as inner exception, and a transport
                // WebException passes all three.
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                // Whatever the original text, the caller gets TextForUnAuthorizedAccess with the
                // original kept as inner exception.
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                // Rewrapped with the same message, so the caller's text is unchanged but the type
                // is the base TELMEVOException.
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region Current Benefits
        /// <summary>
        /// Gets the Benefits.
        /// </summary>
        /// <returns>The benefits.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileBenefit[]> GetCurrentMonthBenefits(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            // Reads benefit entries in the same way GetNextAppointment reads appointments.
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // The assignment inside the argument list replaces methodName, so the post always
                // goes to GetCurrentBenefits whatever name the caller passes.
                var serviceResponse = await CallWebService(requestParameters, methodName = "GetCurrentBenefits", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                // Status 0 has already thrown the session exception, so reaching here means a
                // non-zero Status; null is still returned for a missing or empty list.
                MobileBenefit[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        // Each entry is parsed as MobileBenefit, the same type GetBenefitsForMonth
                        // and GetBenefitForUPC return.
                        var response = JsonConvert.DeserializeObject<List<MobileBenefit>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                // Same rethrow rules as the other readers: message only for invalid responses,
                // original kept as inner for the remaining TELMEVO cases.
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion

        #region GetBenefitsForMonth
        /// <summary>
        /// Gets the Benefits.
        /// </summary>
        /// <returns>The benefits.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileBenefit[]> GetBenefitsForMonth(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // methodName is forced to GetFutureBenefits. Any selection the server needs must
                // therefore travel inside requestParameters, since the name passed in has no
                // effect.
                var serviceResponse = await CallWebService(requestParameters, methodName = "GetFutureBenefits", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                // Null again stands for both a missing and an empty list.
                MobileBenefit[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileBenefit>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                // A WebException from the transport matches none of these clauses and reaches the
                // caller unchanged.
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion

        #region GetBenefitMonths
        /// <summary>
        /// Gets the benefit months.
        /// </summary>
        /// <returns>The benefit months.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileBenefitList[]> GetBenefitMonths(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to the GetFutureBenefitList endpoint; the caller's methodName is replaced
                // before the call.
                var serviceResponse = await CallWebService(requestParameters, methodName = "GetFutureBenefitList", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                MobileBenefitList[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        // Entries become MobileBenefitList objects, a different model from the
                        // MobileBenefit entries that the benefit readers return.
                        var response = JsonConvert.DeserializeObject<List<MobileBenefitList>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion

        #region Benefit For UPC
        /// <summary>
        /// Gets the Benefit For UPC.
        /// </summary>
        /// <returns>The Benefit for UPC.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileBenefit[]> GetBenefitForUPC(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to UPCLookup. No escaping flag is passed, so typographic quotes in the
                // parameters stay as their JSON escapes.
                var serviceResponse = await CallWebService(requestParameters, methodName = "UPCLookup", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                MobileBenefit[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        // All matching entries are returned, not just the first, so a lookup can
                        // yield several MobileBenefit objects.
                        var response = JsonConvert.DeserializeObject<List<MobileBenefit>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region Clinic
        /// <summary>
        /// Gets the Clinic.
        /// </summary>
        /// <returns>The clinic.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileClinic[]> GetClinics(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to GetNearbyClinics regardless of the caller's methodName.
                var serviceResponse = await CallWebService(requestParameters, methodName = "GetNearbyClinics", ignoreSessionValidation, ignoreAuthenticationValidation);
                // Unlike the session-based readers, Status 0 raises
                // TELMEVOInvalidResponseException with TextForInvalidServiceResponse, and the
                // first catch clause rethrows it with the message only.
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOInvalidResponseException(messages.TextForInvalidServiceResponse);
                }
                MobileClinic[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileClinic>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                // The Status 0 exception raised above arrives here and leaves as a new exception
                // with the same text.
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region Clinic Info
        /// <summary>
        /// Gets the signed-in user's own clinic: one clinic, or null when the server has none.
        /// </summary>
        public async Task<MobileClinic[]> GetClinicInfo(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // The caller's methodName is used unchanged.
                var serviceResponse = await CallWebService(requestParameters, methodName, ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                MobileClinic[] currentResponse = null;
                // One combined condition gives the usual rule: null for a missing or empty list,
                // otherwise every entry as MobileClinic.
                if (serviceResponse.ServiceResponseList != null && serviceResponse.ServiceResponseList.Length != 0)
                {
                    currentResponse = JsonConvert.DeserializeObject<List<MobileClinic>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList)).ToArray();
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                // Only the unauthorized case is caught here. The session exception from Status 0
                // and the transport WebException are not handled in this method.
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
        }
        #endregion
        #region Report Issue
        /// <summary>
        /// Gets the issue types a report can be filed under.
        /// </summary>
        public async Task<MobileIssueType[]> GetIssuesTypes(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // The caller's methodName is used, and Status 0 is reported as an invalid response
                // rather than an expired session.
                var serviceResponse = await CallWebService(requestParameters, methodName, ignoreSessionValidation, ignoreAuthenticationValidation);
                // The resulting TELMEVOInvalidResponseException is not caught in this method and
                // reaches the caller as thrown.
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOInvalidResponseException(messages.TextForInvalidServiceResponse);
                }
                MobileIssueType[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null && serviceResponse.ServiceResponseList.Length != 0)
                {
                    currentResponse = JsonConvert.DeserializeObject<List<MobileIssueType>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList)).ToArray();
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                // Only TELMEVOUnAuthorizedException is rewrapped; every other exception leaves
                // this method untouched.
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
        }

        /// <summary>
        /// Submits an issue report. A Status of "0" returns null; otherwise the first server
        /// message is returned.
        /// </summary>
        public async Task<string[]> ReportIssueSubmit(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // The final true turns on the quotation-mark replacement in Get. A typographic
                // apostrophe or closing double quote in the report therefore reaches the server as
                // its plain ASCII form.
                var serviceResponse = await CallWebService(requestParameters, methodName, ignoreSessionValidation, ignoreAuthenticationValidation, true);
                // Here Status 0 is not an error: the method returns null without reading the list.
                if (serviceResponse.Status.Equals("0"))
                {
                    return null;
                }
                // A null or empty list also gives null, the same result as Status 0, so null alone
                // does not tell the caller which case occurred.
                if (serviceResponse.ServiceResponseList != null && serviceResponse.ServiceResponseList.Length != 0)
                {
                    var messageResponse = JsonConvert.DeserializeObject<List<ResponseMessages>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                    // Only the first message's text is returned, wrapped in a one-element array.
                    return new string[] { messageResponse.First().Message };
                }
                return null;
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
        }
        #endregion
        #region Stores
        /// <summary>
        /// Gets the Stores.
        /// </summary>
        /// <returns>The Stores.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileAuthorizedStore[]> GetStores(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to GetNearbyAuthorizedStores; location or filter values have to be in
                // requestParameters.
                var serviceResponse = await CallWebService(requestParameters, methodName = "GetNearbyAuthorizedStores", ignoreSessionValidation, ignoreAuthenticationValidation);
                // As in GetClinics, Status 0 is treated as an invalid reply with
                // TextForInvalidServiceResponse rather than as an expired session.
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOInvalidResponseException(messages.TextForInvalidServiceResponse);
                }
                // Null when there is no list or the list is empty; otherwise every store entry in
                // order.
                MobileAuthorizedStore[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileAuthorizedStore>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion

        #region ValidateUser
        /// <summary>
        /// Validates a user.
        /// </summary>
        /// <returns>The response message.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<String[]> ValidateUser(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // The caller's methodName is used unchanged.
                var serviceResponse = await CallWebService(requestParameters, methodName, ignoreSessionValidation, ignoreAuthenticationValidation);
                String[] selectedMessage = null;
                // Status 0 returns null before any message is used. A non-zero reply without
                // entries also returns null, so a caller seeing null cannot tell these apart.
                if (serviceResponse.Status.Equals("0"))
                {
                    var serviceResponseList = JsonConvert.SerializeObject(serviceResponse.ServiceResponseList);
                    var list = JsonConvert.DeserializeObject<List<ResponseMessages>>(serviceResponseList);
                    return null;
                }

                // A non-zero Status with entries yields the first server message as a one-element
                // array.
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var serviceResponseList = JsonConvert.SerializeObject(serviceResponse.ServiceResponseList);
                        var list = JsonConvert.DeserializeObject<List<ResponseMessages>>(serviceResponseList);
                        // The message text is taken whether or not it is null, so the array can
                        // hold a single null entry.
                        var responseResult = list.ToArray().First<ResponseMessages>();
                        return new string[] { responseResult.Message };
                    }
                }
                return selectedMessage;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region GetUserID
        /// <summary>
        /// Looks up the sign-in user ID (e-mail) of the account that the EBT card, ZIP code and
        /// birth date belong to. The first entry is the user ID, or "0" when the server finds no
        /// such account; null when the server sends no message.
        /// </summary>
        public async Task<String[]> GetUserID(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // The caller's methodName is used. Only the unauthorized case is handled here; a
                // WebException or a missing IReachable passes through.
                var serviceResponse = await CallWebService(requestParameters, methodName, ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    return new string[] { "0" };
                }

                // One combined check covers both a null and an empty list before the first message
                // is read.
                if (serviceResponse.ServiceResponseList != null && serviceResponse.ServiceResponseList.Length != 0)
                {
                    var list = JsonConvert.DeserializeObject<List<ResponseMessages>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                    return new string[] { list.First().Message };
                }
                return null;
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
        }
        #endregion
        #region ChangePassword
        /// <summary>
        /// Change the Password for a user.
        /// </summary>
        /// <returns>The user.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileUser> ChangePassword(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // The caller's methodName is used unchanged.
                var callWebServiceResult = await CallWebService(requestParameters, methodName, ignoreSessionValidation, ignoreAuthenticationValidation);
                // A refused change and a missing list are both reported with the same
                // TextForInvalidServiceResponse text.
                if (callWebServiceResult.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOInvalidResponseException(messages.TextForInvalidServiceResponse);
                }

                // Unlike the list readers, a successful Status without a list is an error here,
                // because a user object is expected back.
                if (callWebServiceResult.ServiceResponseList == null)
                {
                    throw new Exceptions.TELMEVOInvalidResponseException(messages.TextForInvalidServiceResponse);
                }
                var response = JsonConvert.DeserializeObject<List<MobileUser>>(JsonConvert.SerializeObject(callWebServiceResult.ServiceResponseList));
                MobileUser currentResponse = new MobileUser();
                // The first user in the list is returned. An empty list makes First throw
                // InvalidOperationException, which none of the TELMEVO clauses catch.
                currentResponse = response.ToArray().First<MobileUser>();
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region Message
        /// <summary>
        /// Dicts to string.
        /// </summary>
        /// <returns>The to string.</returns>
        /// <param name="items">Items.</param>
        /// <param name="format">Format.</param>
        public string DictToString<T, V>(IEnumerable<KeyValuePair<T, V>> items, string format)
        {
            // An empty or null format falls back to key="value" followed by a space, with the key
            // filling {0} and the value {1}. For the pairs (a, 1) and (b, 2) the default gives
            // a="1" b="2" with a trailing space; an empty sequence gives an empty string.
            format = string.IsNullOrEmpty(format) ? "{0}=\"{1}\" " : format;
            StringBuilder sb = new StringBuilder();
            // Pairs are written in the order the sequence yields them; a format with other
            // placeholder numbers throws FormatException from AppendFormat.
            foreach (KeyValuePair<T, V> item in items)
            {
                sb.AppendFormat(format, item.Key, item.Value);
            }
            return sb.ToString();
        }
        #endregion
        /// <summary>
        /// Gets the specified request parameters.
        /// </summary>
        /// <returns>The get.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="URL">URL.</param>
        /// <param name="escapeSpecialCharacters">When Set To <c>true</c> then Escape Special Characters in the Request.</param>
        public async Task<String> Get(RequestParams requestParameters, String URL, bool escapeSpecialCharacters = false)
        {
            var configuration = DependencyService.Get<IConfiguration>();
            // result holds the JSON body from here on, first as serialized and then after the
            // optional replacements.
            var result = "";
            var serializerSettings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                StringEscapeHandling = StringEscapeHandling.EscapeNonAscii
            };
            // requestParameters, including any APIToken added by CallWebService, becomes the whole
            // request body, with no indentation.
            result = JsonConvert.SerializeObject(requestParameters, Formatting.None, serializerSettings);

            //For handling Special Characters in the Email ID
            if (escapeSpecialCharacters)
            {
                result = result.Replace("u2019", "u0027"); //This is to escape the u2019 (Unicode: U+2019) Character
                result = result.Replace("u201d", "u0022"); //This is to escape the u201d (Unicode: U+201D) Character
            }

            // new Uri throws UriFormatException when the base URL plus method name is not an
            // absolute URI; CallWebService converts that into WebException.
            Uri u = new Uri(URL);
            // StringContent sends the body as UTF-8 with a Content-Type of application/json.
            HttpContent content = new StringContent(result, Encoding.UTF8, "application/json");

            // Every call goes out as an HTTP POST on the shared client, so CancelPendingRequests
            // can end it.
            HttpResponseMessage httpresponse =
                await httpClient.PostAsync(u, content);
            // Any non-2xx status throws HttpRequestException here, before the body is read. The
            // callers therefore only ever parse bodies of successful replies.
            httpresponse.EnsureSuccessStatusCode();
            // The raw body text is returned unparsed; CallWebService and CallWebService3 choose
            // the type to parse it into.
            return httpresponse.Content.ReadAsStringAsync().Result;
        }

        #region Get Broadcast
        /// <summary>
        /// Gets the broadcast messages.
        /// </summary>
        /// <returns>The broadcast messages.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileBroadcastMessage[]> GetBroadcastMessages(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to GetBroadcastMsgs; the caller's methodName has no effect on the
                // endpoint.
                var serviceResponse = await CallWebService(requestParameters, methodName = "GetBroadcastMsgs", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                // Null means no broadcast messages, whether the list was missing or empty.
                MobileBroadcastMessage[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileBroadcastMessage>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region Signatures
        /// <summary>
        /// Gets the signatures.
        /// </summary>
        /// <returns>The signatures.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileSignature[]> GetSignatures(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to GetSignaturesList; Status 0 is read as an expired session.
                var serviceResponse = await CallWebService(requestParameters, methodName = "GetSignaturesList", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                MobileSignature[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileSignature>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region getSignature
        /// <summary>
        /// Gets the signature document.
        /// </summary>
        /// <returns>The signature.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileSignature[]> GetSignature(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to GetSignatureDoc. The reply follows the same envelope rules as
                // GetSignatures.
                var serviceResponse = await CallWebService(requestParameters, methodName = "GetSignatureDoc", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                MobileSignature[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileSignature>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        // All entries are returned as MobileSignature objects, the same type
                        // GetSignatures uses, so a document and a list entry share one model.
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        /// <summary>
        /// Gets the Facebook profile information for the access token.
        /// </summary>
        /// <returns>The user.</returns>
        /// <param name="accessToken">Access token.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileUser> GetFacebookProfileInformation(string accessToken, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            // The reachability check runs outside the try, and offline raises the base
            // TELMEVOException rather than TELMEVOInternetException.
            var isNetworkReach = IsInternetIsAvailable();
            if (!isNetworkReach)
            {
                throw new Exceptions.TELMEVOException(messages.TextForInternetConnectionIsNotAvailable);
            }

            var configuration = DependencyService.Get<IConfiguration>();
            // The access token is appended to FacebookAccessTokenURL as is, with no URL encoding.
            var URL = configuration.FacebookAccessTokenURL + accessToken;
            try
            {
                // A new HttpClient is created for this one call. The shared client's Accept header
                // and CancelPendingRequests do not apply to it.
                HttpClient facebookClient = new HttpClient();
                // GetStringAsync sends a GET and throws HttpRequestException on a non-success
                // status. That exception, and a JsonReaderException from parsing, match none of
                // the TELMEVO catch clauses and reach the caller unchanged.
                var result = await facebookClient.GetStringAsync(URL);
                // The profile's id, e-mail and names fill the user; missing fields stay null.
                var profile = Newtonsoft.Json.Linq.JObject.Parse(result);
                MobileUser user = new MobileUser();
                // The login type is set here so the rest of the app can tell this user apart from
                // one created by Login.
                user.UserLoginType = UserLoginType.FACEBOOK;
                user.UserID = (string)profile["id"];
                user.Email = (string)profile["email"];
                user.FirstName = (string)profile["first_name"];
                user.LastName = (string)profile["last_name"];
                return user;
            }
            catch (Exceptions.TELMEVOInvalidResponseException e)
            {
                // Nothing inside the try raises a TELMEVO exception, so these three clauses only
                // rewrap what the called library code might throw.
                throw new Exceptions.TELMEVOInvalidResponseException(e.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException e1)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, e1);
            }
            catch (Exceptions.TELMEVOException e2)
            {
                throw new Exceptions.TELMEVOException(e2.Message, e2);
            }
        }
        #region GetUPCStatus
        /// <summary>
        /// Gets the UPC status.
        /// </summary>
        /// <returns>The UPC status.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileUPCStatus[]> GetUPCStatus(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to UPCLookupStatus; the status entries are returned in server order.
                var serviceResponse = await CallWebService(requestParameters, methodName = "UPCLookupStatus", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                MobileUPCStatus[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileUPCStatus>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region UPCSubmit
        /// <summary>
        /// UPCs the submit.
        /// </summary>
        /// <returns>The submit.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<string[]> UPCSubmit(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to UPCSubmit with the quotation-mark replacement on.
                var serviceResponse = await CallWebService(requestParameters, methodName = "UPCSubmit", ignoreSessionValidation, ignoreAuthenticationValidation, true);
                string[] responseMessage = null;
                // Status 0 and Status 1 both return the first server message when the list has
                // entries, so the result alone does not show which status came back. Status 0 with
                // an empty list skips both blocks and returns null, and so does any Status other
                // than 0 or 1.
                if (serviceResponse.Status.Equals("0") && serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var messageResponse = JsonConvert.DeserializeObject<List<ResponseMessages>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        // A list that parses to null, or has no entries, returns null right away
                        // without checking the Status 1 branch.
                        if (messageResponse != null)
                        {
                            if (messageResponse.Count > 0)
                            {
                                return new string[] { messageResponse.ToArray().First<ResponseMessages>().Message };
                            }
                            return null;
                        }
                        return null;
                    }
                }
                // Reached for Status 1, or for Status 0 when the list was empty; only Status 1
                // with entries gives a message here.
                if (serviceResponse.Status.Equals("1") && serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var messageResponse = JsonConvert.DeserializeObject<List<ResponseMessages>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        return new string[] { messageResponse.ToArray().First<ResponseMessages>().Message };
                    }
                }
                // Always null at this point, since every path that found a message has already
                // returned.
                return responseMessage;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region GetAppVersion
        /// <summary>
        /// Gets the app version.
        /// </summary>
        /// <returns>The app version.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileSParams[]> GetAppVersion(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Posts to the GetSParamValue endpoint with the same reply handling as
                // GetSParamValue below; which parameter comes back depends only on
                // requestParameters.
                var serviceResponse = await CallWebService(requestParameters, methodName = "GetSParamValue", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                MobileSParams[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileSParams>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region SubmitFeedback
        /// <summary>
        /// Submits the feedback.
        /// </summary>
        /// <returns>The feedback.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<string[]> SubmitFeedback(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to UpdateFeedback with the quotation-mark replacement on, so typographic
                // quotes in feedback text reach the server as plain ASCII.
                var serviceResponse = await CallWebService(requestParameters, methodName = "UpdateFeedback", ignoreSessionValidation, ignoreAuthenticationValidation, true);
                string[] responseMessage = null;
                // Status 0 returns null immediately; no message is read.
                if (serviceResponse.Status.Equals("0"))
                {
                    return null;
                }
                // Any other Status returns the first message when there is one, and null
                // otherwise.
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var messageResponse = JsonConvert.DeserializeObject<List<ResponseMessages>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        return new string[] { messageResponse.ToArray().First<ResponseMessages>().Message };
                    }
                }
                return responseMessage;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion

        #region Add Account
        /// <summary>
        /// AddAccount.
        /// </summary>
        /// <returns>The result.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileAddAccount[]> AddAccount(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to AddAccount; the caller's methodName is ignored.
                var serviceResponse = await CallWebService(requestParameters, methodName = "AddAccount", ignoreSessionValidation, ignoreAuthenticationValidation);

                // Status 0 is a refusal and its first message becomes a
                // TELMEVOInvalidResponseException, as in Signup but without the ErrorID check.
                if (serviceResponse.Status.Equals("0"))
                {
                    var serviceResponseList = JsonConvert.SerializeObject(serviceResponse.ServiceResponseList);
                    if (serviceResponseList != null)
                    {
                        var list = JsonConvert.DeserializeObject<List<ResponseMessages>>(serviceResponseList);
                        if (list != null)
                        {
                            // An empty list throws ArgumentOutOfRangeException from this index,
                            // which the catch clauses below do not handle.
                            var responseResult = list[0];
                            throw new Exceptions.TELMEVOInvalidResponseException(responseResult.Message == null ? messages.TextForInvalidRegistrationInformation : responseResult.Message);
                        }

                        throw new Exceptions.TELMEVOInvalidResponseException(messages.TextForInvalidRegistrationInformation);
                    }

                    throw new Exceptions.TELMEVOInvalidResponseException(messages.TextForInvalidRegistrationInformation);
                }
                // On success a null list is an error, but an empty list returns null; callers must
                // handle a null result without an exception.
                MobileAddAccount[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileAddAccount>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                else
                {
                    // A successful Status without any list is treated as a malformed reply.
                    throw new Exceptions.TELMEVOInvalidResponseException(messages.TextForInvalidServiceResponse);
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region Verify Account
        /// <summary>
        /// Verify Account
        /// </summary>
        /// <returns>The result.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileUser> VerifyAccount(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // The caller's methodName is used; failures report TextAddEBTAccountFailed instead
                // of the registration text.
                var serviceResponse = await CallWebService(requestParameters, methodName, ignoreSessionValidation, ignoreAuthenticationValidation);

                // Status 0 carries the server's first message, or TextAddEBTAccountFailed when
                // that message is null.
                if (serviceResponse.Status.Equals("0"))
                {
                    var serviceResponseList = JsonConvert.SerializeObject(serviceResponse.ServiceResponseList);
                    if (serviceResponseList != null)
                    {
                        var list = JsonConvert.DeserializeObject<List<ResponseMessages>>(serviceResponseList);
                        if (list != null)
                        {
                            var responseResult = list[0];
                            throw new Exceptions.TELMEVOInvalidResponseException(responseResult.Message == null ? messages.TextAddEBTAccountFailed : responseResult.Message);
                        }

                        throw new Exceptions.TELMEVOInvalidResponseException(messages.TextAddEBTAccountFailed);
                    }

                    throw new Exceptions.TELMEVOInvalidResponseException(messages.TextAddEBTAccountFailed);
                }
                // A successful Status without a list is also reported as a failed account
                // addition.
                if (serviceResponse.ServiceResponseList == null)
                {
                    throw new Exceptions.TELMEVOInvalidResponseException(messages.TextAddEBTAccountFailed);
                }
                var response = JsonConvert.DeserializeObject<List<MobileUser>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                MobileUser currentResponse = new MobileUser();
                currentResponse = response.ToArray().First<MobileUser>();
                string ebtCardNumber;
                // The EBTCard entry of the request replaces the card number in the returned user,
                // as in Signup.
                requestParameters.TryGetValue("EBTCard", out ebtCardNumber);
                currentResponse.EBTCardNumber = ebtCardNumber;
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region Update Account
        /// <summary>
        /// Update Account
        /// </summary>
        /// <returns>The result.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<String[]> UpdateAccount(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to UpdateNickName with the quotation-mark replacement on, so a
                // typographic apostrophe in the new name arrives as a plain one.
                var serviceResponse = await CallWebService(requestParameters, methodName = "UpdateNickName", ignoreSessionValidation, ignoreAuthenticationValidation, true);
                String[] selectedMessage = null;
                // Status 0 returns null; any other Status returns the first server message, or
                // null without one.
                if (serviceResponse.Status.Equals("0"))
                {
                    return null;
                }

                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var serviceResponseList = JsonConvert.SerializeObject(serviceResponse.ServiceResponseList);
                        var list = JsonConvert.DeserializeObject<List<ResponseMessages>>(serviceResponseList);
                        // First on the parsed list; a non-empty envelope list always yields at
                        // least one entry here.
                        var responseResult = list.ToArray().First<ResponseMessages>();
                        return new string[] { responseResult.Message };
                    }
                }
                return selectedMessage;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region All Accounts
        /// <summary>
        /// Gets all accounts.
        /// </summary>
        /// <returns>The accounts.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileAllAccounts[]> AllAccounts(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to AllAccounts. Status 0 is read as an expired session, and null stands
                // for no accounts.
                var serviceResponse = await CallWebService(requestParameters, methodName = "AllAccounts", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                // Null unless the list has entries, which is the same convention SelectAccount
                // follows for this type.
                MobileAllAccounts[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileAllAccounts>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion

        #region  Get Accounts
        /// <summary>
        /// Gets the list of EBT cards.
        /// </summary>
        /// <returns>The result.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileUser> GETLISTOFEBTCARDS(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Handled exactly like VerifyAccount, with the same failure texts. Only the first
                // user of the list is returned, with the EBTCard entry from the request.
                var serviceResponse = await CallWebService(requestParameters, methodName, ignoreSessionValidation, ignoreAuthenticationValidation);

                if (serviceResponse.Status.Equals("0"))
                {
                    var serviceResponseList = JsonConvert.SerializeObject(serviceResponse.ServiceResponseList);
                    if (serviceResponseList != null)
                    {
                        var list = JsonConvert.DeserializeObject<List<ResponseMessages>>(serviceResponseList);
                        if (list != null)
                        {
                            var responseResult = list[0];
                            throw new Exceptions.TELMEVOInvalidResponseException(responseResult.Message == null ? messages.TextAddEBTAccountFailed : responseResult.Message);
                        }

                        throw new Exceptions.TELMEVOInvalidResponseException(messages.TextAddEBTAccountFailed);
                    }

                    throw new Exceptions.TELMEVOInvalidResponseException(messages.TextAddEBTAccountFailed);
                }

                if (serviceResponse.ServiceResponseList == null)
                {
                    throw new Exceptions.TELMEVOInvalidResponseException(messages.TextAddEBTAccountFailed);
                }
                var response = JsonConvert.DeserializeObject<List<MobileUser>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                MobileUser currentResponse = new MobileUser();
                // An empty list makes First throw InvalidOperationException, which escapes the
                // TELMEVO clauses.
                currentResponse = response.ToArray().First<MobileUser>();
                string ebtCardNumber;
                // The card number comes from the request parameters, so this method returns the
                // card that was asked about rather than any number in the reply.
                requestParameters.TryGetValue("EBTCard", out ebtCardNumber);
                currentResponse.EBTCardNumber = ebtCardNumber;
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region Validate OTP
        /// <summary>
        /// Validates the OTP for a user.
        /// </summary>
        /// <returns>The user.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileUser[]> ValidateOTP(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to ValidateOTP; a single user wrapped in an array is the result on
                // success.
                var serviceResponse = await CallWebService(requestParameters, methodName = "ValidateOTP", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    // The failure text is a fixed English string in the code, not an IMessages
                    // entry, so localized message sets do not change it.
                    throw new Exceptions.TELMEVOInvalidResponseException("Please enter valid Confirmation Code details");
                }

                // On a non-zero Status, a missing list is reported with
                // TextForInvalidServiceResponse.
                if (serviceResponse.ServiceResponseList == null)
                {
                    throw new Exceptions.TELMEVOInvalidResponseException(messages.TextForInvalidServiceResponse);
                }
                var configuration = DependencyService.Get<IConfiguration>();
                var response = JsonConvert.DeserializeObject<List<MobileUser>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                MobileUser currentResponse = new MobileUser();
                currentResponse = response.ToArray().First<MobileUser>();
                // Same fallback as Login: the configured EBTDigits17 value is zero-padded on the
                // right to 16 characters when the server sends no card number.
                if (string.IsNullOrEmpty(currentResponse.EBTCardNumber))
                {
                    currentResponse.EBTCardNumber = configuration.EBTDigits17.PadRight(16, '0');
                }
                else
                {
                    currentResponse.EBTCardNumber = currentResponse.EBTCardNumber;
                }
                // The array always holds exactly one user, the first of the server's list.
                return new MobileUser[] { currentResponse };
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }

        /// <summary>
        /// Posts to ResendOTP whatever methodName is passed. Status 0 returns null, and any other
        /// Status returns the first server message, or null when the list is missing or empty.
        /// </summary>
        public async Task<String[]> ResendOTP(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                var serviceResponse = await CallWebService(requestParameters, methodName = "ResendOTP", ignoreSessionValidation, ignoreAuthenticationValidation);
                String[] selectedMessage = null;
                if (serviceResponse.Status.Equals("0"))
                {
                    return null;
                }

                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var serviceResponseList = JsonConvert.SerializeObject(serviceResponse.ServiceResponseList);
                        // The envelope's entries are re-read as ResponseMessages so their Message
                        // text can be taken.
                        var list = JsonConvert.DeserializeObject<List<ResponseMessages>>(serviceResponseList);
                        var responseResult = list.ToArray().First<ResponseMessages>();
                        return new string[] { responseResult.Message };
                    }
                }
                return selectedMessage;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region Select Account

        /// <summary>
        /// Posts to SelectAccount and reads MobileAllAccounts entries as AllAccounts does. Status 0
        /// is an expired session, and a null or empty list gives null.
        /// </summary>
        public async Task<MobileAllAccounts[]> SelectAccount(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                var serviceResponse = await CallWebService(requestParameters, methodName = "SelectAccount", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                MobileAllAccounts[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileAllAccounts>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion

        #region Manage Account
        /// <summary>
        /// Gets the accounts to manage.
        /// </summary>
        /// <returns>The accounts.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileManageAccount[]> ManageAccount(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to ManageAccount; every entry comes back as MobileManageAccount, or null
                // when there are none.
                var serviceResponse = await CallWebService(requestParameters, methodName = "ManageAccount", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                MobileManageAccount[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileManageAccount>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region ResourceLink

        /// <summary>
        /// The defaults let callers pass only requestParameters, though the methodName default is
        /// overwritten anyway. This is the only method routed through CallWebService2, so offline
        /// raises the base TELMEVOException rather than TELMEVOInternetException.
        /// </summary>
        public async Task<global::Core.MobileGroupResourceLinkModel[]> GetResourceLinks(RequestParams requestParameters, string methodName = "GetResourceLinks", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // CallWebService2 never applies the quotation-mark replacement, whatever the
                // content of requestParameters.
                var serviceResponse = await CallWebService2(requestParameters, methodName = "GetResourceLinks", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                // global:: makes the lookup start from the root namespace, so the top-level Core
                // namespace is used even inside SoldaRex.Services.
                global::Core.MobileGroupResourceLinkModel[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<global::Core.MobileGroupResourceLinkModel>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region Document Submit

        /// <summary>
        /// Posts to UploadClientDoc with the quotation-mark replacement on, even when the caller
        /// supplies a different methodName.
        /// </summary>
        public async Task<string[]> DocumentSubmit(RequestParams requestParameters, string methodName = "UploadClientDoc", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                var serviceResponse = await CallWebService(requestParameters, methodName = "UploadClientDoc", ignoreSessionValidation, ignoreAuthenticationValidation, true);
                string[] responseMessage = null;
                // Status 0 returns null; any other Status returns the first server message, or
                // null when there is none.
                if (serviceResponse.Status.Equals("0"))
                {
                    return null;
                }
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var messageResponse = JsonConvert.DeserializeObject<List<ResponseMessages>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        return new string[] { messageResponse.ToArray().First<ResponseMessages>().Message };
                    }
                }
                return responseMessage;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region Submit Signature
        /// <summary>
        /// Submits the signature.
        /// </summary>
        /// <returns>The signature.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<string[]> SubmitSignature(RequestParams requestParameters, string methodName = "MobileSignature", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                var serviceResponse = await CallWebService(requestParameters, methodName = "MobileSignature", ignoreSessionValidation, ignoreAuthenticationValidation);
                string[] responseMessage = null;
                if (serviceResponse.Status.Equals("0"))
                {
                    return null;
                }
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var messageResponse = JsonConvert.DeserializeObject<List<ResponseMessages>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        return new string[] { messageResponse.ToArray().First<ResponseMessages>().Message };
                    }
                }
                return responseMessage;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        /// <summary>
        /// Gets the next appointment info.
        /// </summary>
        /// <returns>The next appointment info.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileAppointment[]> GetNextAppointmentInfo(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // The caller's methodName is used, and the reply is handled like
                // GetNextAppointment's.
                var serviceResponse = await CallWebService(requestParameters, methodName, ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                // Null for a missing or empty list; otherwise every appointment entry in order.
                MobileAppointment[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileAppointment>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }

        #region GetUPCCategories
        /// <summary>
        /// Gets the UPC categories.
        /// </summary>
        /// <returns>The UPC categories.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileUPCCategory[]> GetUPCCategories(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to GetUPCCategories; Status 0 is an expired session, and null stands for
                // no categories.
                var serviceResponse = await CallWebService(requestParameters, methodName = "GetUPCCategories", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                MobileUPCCategory[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileUPCCategory>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion

        #region GetUploadDocTypes
        /// <summary>
        /// Gets the upload document types.
        /// </summary>
        /// <returns>The upload document types.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileUploadDocType[]> GetUploadDocTypes(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to the endpoint name getUPDDocTypes, spelled exactly as the server
                // expects; the caller's methodName is ignored.
                var serviceResponse = await CallWebService(requestParameters, methodName = "getUPDDocTypes", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                MobileUploadDocType[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileUploadDocType>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region GetDocuments
        /// <summary>
        /// Gets the documents.
        /// </summary>
        /// <returns>The documents.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileDocument[]> GetDocuments(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to DownloadReportList; each entry becomes a MobileDocument.
                var serviceResponse = await CallWebService(requestParameters, methodName = "DownloadReportList", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                MobileDocument[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileDocument>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion
        #region GetDocument
        /// <summary>
        /// Gets the document.
        /// </summary>
        /// <returns>The document.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileDocument[]> GetDocument(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to DownloadReportDoc. Entries use the same MobileDocument model as
                // GetDocuments.
                var serviceResponse = await CallWebService(requestParameters, methodName = "DownloadReportDoc", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                // Null when the list is missing or empty, so a caller asking for one document must
                // handle null.
                MobileDocument[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileDocument>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion

        /// <summary>
        /// Fetches a token reply from the RALRIVELHealthOrg base through CallWebService3 and
        /// returns it as a one-element array. The Token default is overwritten inside the call
        /// anyway.
        /// </summary>
        public async Task<MobileRALRIVELHealthResponse[]> GetRALRIVELHealthOrgToken(RequestParams requestParameters, string methodName = "Token", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // The reply is serialized and parsed back into the same type, which gives a
                // separate object. A null reply survives the round trip as null, and the array
                // then holds one null entry.
                var serviceResponse = JsonConvert.DeserializeObject<MobileRALRIVELHealthResponse>(JsonConvert.SerializeObject(await CallWebService3(requestParameters, methodName = "Token", ignoreSessionValidation, ignoreAuthenticationValidation)));

                MobileRALRIVELHealthResponse[] currentResponse = null;
                currentResponse = new MobileRALRIVELHealthResponse[] { serviceResponse };
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                // CallWebService3 raises only TELMEVOInternetException or WebException, so these
                // clauses see at most the offline case.
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #region Load Config
        /// <summary>
        /// Gets the application configuration parameters.
        /// </summary>
        /// <returns>The application configuration parameters.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileSParams[]> GetApplicationConfigurationParameters(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // The stored PublicKey, AppVersion and CurrentAppVersion all come from the shared
                // IConfiguration, so a refresh here is visible to later calls and other instances.
                var configuration = DependencyService.Get<IConfiguration>();
                // The key is fetched again when none is stored, or when the installed app is newer
                // than the version recorded with the stored key. The versions are compared part by
                // part, so "1.10" counts as higher than "1.9"; a missing stored version forces a
                // key refresh.
                if (string.IsNullOrEmpty(configuration.PublicKey) || configuration.AppVersion == null || CompareVersions(configuration.CurrentAppVersion, configuration.AppVersion) > 0)
                {
                    // GetApplicationPublicKey swallows its own failures and returns null. The null
                    // is turned into a TELMEVOException just below, which the last catch clause
                    // rewraps with the same message.
                    var applicationPublicKey = await GetApplicationPublicKey(requestParameters, methodName, ignoreSessionValidation, ignoreAuthenticationValidation);
                    if (applicationPublicKey == null)
                    {
                        throw new Exceptions.TELMEVOException(messages.TextForFailedToGetResponseFromTheServer);
                    }
                    // The key is built only from the returned parameter values.
                    var publicKey = "";
                    foreach (MobileSParams param in applicationPublicKey)
                    {
                        publicKey += param.SParamValue;
                    }
                    // The returned values are joined in the order the server sent them, with
                    // nothing between: values AB and CD give the key ABCD.
                    configuration.PublicKey = publicKey;
                    var encryption = DependencyService.Get<IEncrypt>();
                    configuration.PublicKeyURL = encryption.CipherText(configuration.ApplicationBaseURL);
                    // AppVersion is written last. If anything earlier in this block throws, it
                    // keeps its old value, and the next call attempts the refresh again.
                    configuration.AppVersion = configuration.CurrentAppVersion;
                }
                // Whether or not the key was refreshed, the caller's requestParameters are then
                // posted to GetSParamValue and its typed parameter list is returned.
                return await GetSParamValue(requestParameters, methodName = "GetSParamValue", ignoreSessionValidation, ignoreAuthenticationValidation);
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                // Covers the null-key TELMEVOException raised above as well as any from
                // GetSParamValue; a transport WebException is not caught here.
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }

        /// <summary>
        /// Gets the application public key.
        /// </summary>
        /// <returns>The public key parameters.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileSParams[]> GetApplicationPublicKey(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            // Stays null unless GetSParamValue returns normally with a non-empty list.
            MobileSParams[] parameters = null;
            try
            {
                var configuration = DependencyService.Get<IConfiguration>();
                // Both flags are raised before the request. Only PublicKeyAuthenticationInProgress
                // is cleared in the finally block, so PublicKeyAuthenticationIsRequired stays true
                // after this method returns, whether the fetch succeeded or not.
                configuration.PublicKeyAuthenticationInProgress = true;
                configuration.PublicKeyAuthenticationIsRequired = true;
                var param = new RequestParams();
                // The request is built from scratch with ParamName set to PublicKey%.
                // CallWebService adds the APIToken to it when authentication is not ignored.
                param.Add("ParamName", "PublicKey%");
                // Any exception from this call, including the session exception for Status 0 and
                // the transport WebException, is discarded by the empty catch below.
                parameters = await GetSParamValue(param, methodName = "GetSParamValue", ignoreSessionValidation, ignoreAuthenticationValidation);
            }
            catch (Exception)
            {

            }
            finally
            {
                // Runs on success and after a swallowed failure alike, so the in-progress flag
                // never stays set.
                DependencyService.Get<IConfiguration>().PublicKeyAuthenticationInProgress = false;
            }
            // Null means either a failure or an empty list from the server; callers cannot tell
            // which.
            return parameters;
        }
        /// <summary>
        /// The shared parameter reader. It is forced to the GetSParamValue endpoint; Status 0
        /// becomes TELMEVOSessionException, and a null or empty list returns null.
        /// GetApplicationPublicKey passes that null on, and GetApplicationConfigurationParameters
        /// treats it as a failed key fetch.
        /// </summary>
        public async Task<MobileSParams[]> GetSParamValue(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                var serviceResponse = await CallWebService(requestParameters, methodName = "GetSParamValue", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                // Null covers both a missing and an empty list, which is what makes an unknown
                // parameter name look like a failure to the key refresh.
                MobileSParams[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileSParams>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }

        /// <summary>
        /// Gets the filter parameters.
        /// </summary>
        /// <returns>The filter parameters.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileFilterParams[]> GetFilterParams(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to GetFilterParams; each entry becomes a MobileFilterParams, or the
                // result is null when there are none.
                var serviceResponse = await CallWebService(requestParameters, methodName = "GetFilterParams", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                MobileFilterParams[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileFilterParams>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion

        #region BasicFamilyInformation
        /// <summary>
        /// Gets the Basic Family Information.
        /// </summary>
        /// <returns>The Basic Family Information.</returns>
        /// <param name="requestParameters">Request parameters.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="ignoreSessionValidation">When Set To <c>true</c> then Ignore Session Validation.</param>
        /// <param name="ignoreAuthenticationValidation">When Set To <c>true</c> then Ignore Authentication Validation.</param>
        public async Task<MobileBasicFamilyInfo[]> GetFamilyInformation(RequestParams requestParameters, string methodName, bool ignoreSessionValidation, bool ignoreAuthenticationValidation)
        {
            var messages = DependencyService.Get<IMessages>();
            try
            {
                // Forced to GetBasicFamilyInfo, with Status 0 read as an expired session.
                var serviceResponse = await CallWebService(requestParameters, methodName = "GetBasicFamilyInfo", ignoreSessionValidation, ignoreAuthenticationValidation);
                if (serviceResponse.Status.Equals("0"))
                {
                    throw new Exceptions.TELMEVOSessionException(messages.TextForLoginSessionExpired);
                }
                // Null when the list is missing or empty; otherwise every family entry in server
                // order.
                MobileBasicFamilyInfo[] currentResponse = null;
                if (serviceResponse.ServiceResponseList != null)
                {
                    if (serviceResponse.ServiceResponseList.Length != 0)
                    {
                        var response = JsonConvert.DeserializeObject<List<MobileBasicFamilyInfo>>(JsonConvert.SerializeObject(serviceResponse.ServiceResponseList));
                        currentResponse = response.ToArray();
                    }
                }
                return currentResponse;
            }
            catch (Exceptions.TELMEVOInvalidResponseException exception)
            {
                throw new Exceptions.TELMEVOInvalidResponseException(exception.Message);
            }
            catch (Exceptions.TELMEVOUnAuthorizedException exception)
            {
                throw new Exceptions.TELMEVOUnAuthorizedException(messages.TextForUnAuthorizedAccess, exception);
            }
            catch (Exceptions.TELMEVOException exception)
            {
                throw new Exceptions.TELMEVOException(exception.Message, exception);
            }
        }
        #endregion

        /// <summary>
        /// Compares dotted version strings number by number, parsing with the invariant culture,
        /// and returns the sign of the first differing part. Against 1.9.9, version 2.0 returns
        /// positive at once because 2 is greater than 1, and 1.2 against 1.2.0 returns 0. A
        /// non-numeric part such as 0-beta throws FormatException, and a null argument throws
        /// NullReferenceException from Split.
        /// </summary>
        private static int CompareVersions(string first, string second)
        {
            var firstParts = first.Split('.');
            var secondParts = second.Split('.');
            // The loop runs to the longer length, so extra trailing parts in either string still
            // take part in the comparison.
            for (int i = 0; i < Math.Max(firstParts.Length, secondParts.Length); i++)
            {
                // Past the end of the shorter array the part counts as 0, which is how strings of
                // unequal length compare.
                int firstPart = i < firstParts.Length ? int.Parse(firstParts[i], System.Globalization.CultureInfo.InvariantCulture) : 0;
                int secondPart = i < secondParts.Length ? int.Parse(secondParts[i], System.Globalization.CultureInfo.InvariantCulture) : 0;
                if (firstPart != secondPart)
                {
                    return firstPart.CompareTo(secondPart);
                }
            }
            // All parts matched, including any zero padding, so the versions count as equal.
            return 0;
        }
    }
}
