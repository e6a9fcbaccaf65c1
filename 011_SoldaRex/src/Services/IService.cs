/*
 * Declares the asynchronous client operations of a remote service. Each call takes its arguments
 * as a RequestParams string dictionary and resolves to a typed result, most often an array of
 * model objects. A methodName string defaults to a name chosen for that operation, which often
 * differs from the C# member name, and callers may pass a different name. Two flags follow, both
 * defaulting to false, and their effect is left to the implementing class. CancelPendingRequests
 * is the only synchronous member and takes no arguments.
 */
using System.Threading.Tasks;
using Core;
using SoldaRex.Models;

namespace SoldaRex.Services
{
    public interface IService
    {
        /// <summary>
        /// nameof(Login) becomes the string Login at compile time, so renaming the member also
        /// changes this default; Signup works the same way. Defaults declared on an interface apply
        /// only when the call goes through an IService reference, while a call made on the
        /// implementing class type uses that class's own defaults.
        /// </summary>
        Task<MobileUser> Login(RequestParams requestParameters, string methodName = nameof(Login), bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileUser> Signup(RequestParams requestParameters, string methodName = nameof(Signup), bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileAppointment[]> GetNextAppointment(RequestParams requestParameters, string methodName = nameof(GetNextAppointment), bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        /// <summary>
        /// The default name GetCurrentBenefits differs from the member name, and the next two
        /// members likewise default to GetFutureBenefits and GetFutureBenefitList.
        /// </summary>
        Task<MobileBenefit[]> GetCurrentMonthBenefits(RequestParams requestParameters, string methodName = "GetCurrentBenefits", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileBenefit[]> GetBenefitsForMonth(RequestParams requestParameters, string methodName = "GetFutureBenefits", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileBenefitList[]> GetBenefitMonths(RequestParams requestParameters, string methodName = "GetFutureBenefitList", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        /// <summary>
        /// Defaults to UPCLookup, while GetUPCStatus below defaults to UPCLookupStatus; the two
        /// names differ only by that suffix.
        /// </summary>
        Task<MobileBenefit[]> GetBenefitForUPC(RequestParams requestParameters, string methodName = "UPCLookup", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileClinic[]> GetClinics(RequestParams requestParameters, string methodName = "GetNearbyClinics", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileAuthorizedStore[]> GetStores(RequestParams requestParameters, string methodName = "GetNearbyAuthorizedStores", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        /// <summary>
        /// ValidateUser and GetUserID resolve to plain string arrays rather than model types, as do
        /// several submit-style members below.
        /// </summary>
        Task<string[]> ValidateUser(RequestParams requestParameters, string methodName = "ValidateUser", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<string[]> GetUserID(RequestParams requestParameters, string methodName = "GetUserID", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        /// <summary>
        /// Returns a single MobileUser rather than an array, like Login, Signup,
        /// GetFacebookProfileInformation, GETLISTOFEBTCARDS and VerifyAccount; ValidateOTP, in
        /// contrast, returns an array of MobileUser.
        /// </summary>
        Task<MobileUser> ChangePassword(RequestParams requestParameters, string methodName = "ChangePassword", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileBasicFamilyInfo[]> GetFamilyInformation(RequestParams requestParameters, string methodName = "GetBasicFamilyInfo", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileBroadcastMessage[]> GetBroadcastMessages(RequestParams requestParameters, string methodName = "GetBroadcastMsgs", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        /// <summary>
        /// This is the only member that takes a raw access token instead of RequestParams, and its
        /// methodName defaults to an empty string.
        /// </summary>
        Task<MobileUser> GetFacebookProfileInformation(string accessToken, string methodName = "", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        /// <summary>
        /// Shares the default name GetSParamValue with the next member, so both calls pass the same
        /// name unless a caller supplies another; only their C# names differ.
        /// </summary>
        Task<MobileSParams[]> GetApplicationConfigurationParameters(RequestParams requestParameters, string methodName = "GetSParamValue", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileSParams[]> GetSParamValue(RequestParams requestParameters, string methodName = "GetSParamValue", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileFilterParams[]> GetFilterParams(RequestParams requestParameters, string methodName = "GetFilterParams", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileUPCStatus[]> GetUPCStatus(RequestParams requestParameters, string methodName = "UPCLookupStatus", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<string[]> UPCSubmit(RequestParams requestParameters, string methodName = "UPCSubmit", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileSParams[]> GetAppVersion(RequestParams requestParameters, string methodName = "GetAppVersion", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<string[]> SubmitFeedback(RequestParams requestParameters, string methodName = "SubmitFeedback", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileAddAccount[]> AddAccount(RequestParams requestParameters, string methodName = "AddAccount", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        /// <summary>
        /// The member name is upper-case to match its default string exactly, and it resolves to
        /// one MobileUser even though the name reads as a list.
        /// </summary>
        Task<MobileUser> GETLISTOFEBTCARDS(RequestParams requestParameters, string methodName = "GETLISTOFEBTCARDS", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileUser[]> ValidateOTP(RequestParams requestParameters, string methodName = "ValidateOTP", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<string[]> ResendOTP(RequestParams requestParameters, string methodName = "ResendOTP", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileManageAccount[]> ManageAccount(RequestParams requestParameters, string methodName = "ManageAccount", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileUser> VerifyAccount(RequestParams requestParameters, string methodName = "VerifyAccount", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileAllAccounts[]> SelectAccount(RequestParams requestParameters, string methodName = "SelectAccount", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileAllAccounts[]> AllAccounts(RequestParams requestParameters, string methodName = "AllAccounts", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileGroupResourceLinkModel[]> GetResourceLinks(RequestParams requestParameters, string methodName = "GetResourceLinks", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        /// <summary>
        /// The default UploadClientDoc does not match the member name DocumentSubmit.
        /// </summary>
        Task<string[]> DocumentSubmit(RequestParams requestParameters, string methodName = "UploadClientDoc", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileAppointment[]> GetNextAppointmentInfo(RequestParams requestParameters, string methodName = "GetNextAppointmentInfo", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        /// <summary>
        /// The only synchronous member: it takes no arguments and returns void, so callers get no
        /// result that reports what was cancelled.
        /// </summary>
        void CancelPendingRequests();
        Task<string[]> UpdateAccount(RequestParams requestParameters, string methodName = "UpdateAccount", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileSignature[]> GetSignatures(RequestParams requestParameters, string methodName = "GetSignaturesList", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileSignature[]> GetSignature(RequestParams requestParameters, string methodName = "GetSignature", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        /// <summary>
        /// Defaults to MobileSignature, the same text as the model type that GetSignatures and
        /// GetSignature return.
        /// </summary>
        Task<string[]> SubmitSignature(RequestParams requestParameters, string methodName = "MobileSignature", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        /// <summary>
        /// The default GETUPCCategories uses an upper-case prefix and getUPDDocTypes below uses a
        /// lower-case one, so each default string has its own casing.
        /// </summary>
        Task<MobileUPCCategory[]> GetUPCCategories(RequestParams requestParameters, string methodName = "GETUPCCategories", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        /// <summary>
        /// Defaults to GetSignaturesList, the same name GetSignatures uses, but it resolves to
        /// MobileDocument rather than MobileSignature.
        /// </summary>
        Task<MobileDocument[]> GetDocuments(RequestParams requestParameters, string methodName = "GetSignaturesList", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileDocument[]> GetDocument(RequestParams requestParameters, string methodName = "DownloadReportDoc", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileUploadDocType[]> GetUploadDocTypes(RequestParams requestParameters, string methodName = "getUPDDocTypes", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        /// <summary>
        /// Defaults to the short name Token, unlike the longer operation names elsewhere.
        /// </summary>
        Task<MobileRALRIVELHealthResponse[]> GetRALRIVELHealthOrgToken(RequestParams requestParameters, string methodName = "Token", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileClinic[]> GetClinicInfo(RequestParams requestParameters, string methodName = "GetClinicInfo", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        Task<MobileIssueType[]> GetIssuesTypes(RequestParams requestParameters, string methodName = "GetIssuesTypes", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
        /// <summary>
        /// Like the other submit-style calls, it resolves to a string array rather than a model
        /// type.
        /// </summary>
        Task<string[]> ReportIssueSubmit(RequestParams requestParameters, string methodName = "ReportIssueSubmit", bool ignoreSessionValidation = false, bool ignoreAuthenticationValidation = false);
    }
}
