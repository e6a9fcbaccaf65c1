/*
 * Plain data classes with no methods, used as request and response shapes that Newtonsoft.Json
 * reads and writes. Where a JsonProperty attribute is present it fixes the JSON key, so renaming
 * the C# member leaves the wire format unchanged. Classes without attributes use the property name
 * as the key, which Newtonsoft matches case-insensitively when reading. The response wrappers pair
 * an int Status with a ServiceResponse list of one item type. Most classes derive from the empty
 * MobileBaseDO.
 */
using System;
using System.Collections.Generic;

namespace DataObjects
{
    /// <summary>
    /// One redeemed line item, keyed in snake_case. Every value here, including the settled amount
    /// and the quantity, is text. Callers must parse them before doing arithmetic, and a malformed
    /// value only shows up at that point.
    /// </summary>
    public class BenefitRedemptionDetail
    {
        [Newtonsoft.Json.JsonProperty("family_id")]
        public string FamilyId { get; set; }

        [Newtonsoft.Json.JsonProperty("vendor_name")]
        public string VendorName { get; set; }

        [Newtonsoft.Json.JsonProperty("settled_amount")]
        public string SettledAmount { get; set; }

        [Newtonsoft.Json.JsonProperty("quantity")]
        public string Quantity { get; set; }

        [Newtonsoft.Json.JsonProperty("upc_code")]
        public string UpcCode { get; set; }

        [Newtonsoft.Json.JsonProperty("upc_description")]
        public string UpcDescription { get; set; }

        [Newtonsoft.Json.JsonProperty("unit")]
        public string Unit { get; set; }
    }
    /// <summary>
    /// Typed response wrapper for detail rows. Unlike ServiceReturnDO, its list elements
    /// deserialize straight into BenefitRedemptionDetail.
    /// </summary>
    public class BenefitRedemptionDetailsResponse
    {
        [Newtonsoft.Json.JsonProperty("Status")]
        public int Status { get; set; }

        /// <summary>
        /// The list starts out empty, so a payload without a ServiceResponse key still leaves an
        /// empty list rather than null. With Newtonsoft's default object-creation handling,
        /// incoming items are added to this existing list.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ServiceResponse")]
        public List<BenefitRedemptionDetail> ServiceResponse { get; set; } = new List<BenefitRedemptionDetail>();
    }
    /// <summary>
    /// The percentage and redeemed values are strings, so any numeric formatting or parsing is left
    /// to the caller.
    /// </summary>
    public class BenefitRedemptionSummary
    {
        [Newtonsoft.Json.JsonProperty("family_id")]
        public string FamilyId { get; set; }

        [Newtonsoft.Json.JsonProperty("benefits_redeemed_pct")]
        public string BenefitsRedeemedPct { get; set; }

        [Newtonsoft.Json.JsonProperty("last_month_redeemed")]
        public string LastMonthRedeemed { get; set; }

        [Newtonsoft.Json.JsonProperty("fruitsVeg_redeemed_pct")]
        public string FruitsVegRedeemedPct { get; set; }

        [Newtonsoft.Json.JsonProperty("fruitsVeg_redeemed")]
        public string FruitsVegRedeemed { get; set; }

        /// <summary>
        /// This key is PascalCase, while its sibling keys are snake_case. The list is pre-created,
        /// so it stays empty rather than null when the key is absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ShoppingList")]
        public List<ShoppingListItem> ShoppingList { get; set; } = new List<ShoppingListItem>();
    }
    /// <summary>
    /// Each shopping-list entry keeps vendor and transaction identifiers as strings.
    /// </summary>
    public class ShoppingListItem
    {
        [Newtonsoft.Json.JsonProperty("family_id")]
        public string FamilyId { get; set; }

        [Newtonsoft.Json.JsonProperty("vendor_id")]
        public string VendorId { get; set; }

        [Newtonsoft.Json.JsonProperty("vendor_name")]
        public string VendorName { get; set; }

        /// <summary>
        /// This is the only DateTime in these redemption types. A JSON value that cannot be read as
        /// a date makes deserialization fail. A missing key leaves DateTime.MinValue.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("transaction_date")]
        public DateTime TransactionDate { get; set; }

        [Newtonsoft.Json.JsonProperty("settled_amount")]
        public string SettledAmount { get; set; }

        [Newtonsoft.Json.JsonProperty("transaction_id")]
        public string TransactionID { get; set; }
    }

    /// <summary>
    /// Same Status-plus-list shape as the details response, but carrying summaries.
    /// </summary>
    public class BenefitRedemptionSummaryResponse
    {
        [Newtonsoft.Json.JsonProperty("Status")]
        public int Status { get; set; }

        [Newtonsoft.Json.JsonProperty("ServiceResponse")]
        public List<BenefitRedemptionSummary> ServiceResponse { get; set; } = new List<BenefitRedemptionSummary>();
    }

    /// <summary>
    /// The identifiers and the homeless and migrant flags are ints here. FamilyInfo and
    /// OtherFamilyInfo hold the same flags as strings, and the redemption types hold the family id
    /// as a string, so moving values between these types needs a conversion.
    /// </summary>
    public class ClientDO:MobileBaseDO
    {
        public int ClientId { get; set; }
        public int FamilyId { get; set; }
        public string CategoryCode { get; set; }
        public int HomelessFlag { get; set; }
        public int MigrantFlag { get; set; }
    }

    public class ClientNotification:MobileBaseDO
    {
        public string Notification { get; set; }
    }

    /// <summary>
    /// Every member carries a JsonProperty that matches its name, except email. Because of the
    /// attribute, email is still written and read as "Email".
    /// </summary>
    public class Clinic:MobileBaseDO
    {
        /// <summary>
        /// Distance, latitude and longitude are kept as strings, so they must be parsed before any
        /// numeric comparison or sorting.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ClinicName")]   
        public string ClinicName { get; set; }
        [Newtonsoft.Json.JsonProperty("Address1")]   
        public string Address1 { get; set; }
        [Newtonsoft.Json.JsonProperty("Address2")]   
        public string Address2 { get; set; }   
        [Newtonsoft.Json.JsonProperty("PhoneNumber")]   
        public string PhoneNumber { get; set; }
        [Newtonsoft.Json.JsonProperty("Distance")]   
        public string Distance { get; set; }
        [Newtonsoft.Json.JsonProperty("Latitude")]   
        public string Latitude { get; set; }
        [Newtonsoft.Json.JsonProperty("Longitude")]   
        public string Longitude { get; set; }
        [Newtonsoft.Json.JsonProperty("OperationHours1")]   
        public string OperationHours1 { get; set; }
        [Newtonsoft.Json.JsonProperty("OperationHours2")]   
        public string OperationHours2 { get; set; }
        [Newtonsoft.Json.JsonProperty("OperationHours3")]   
        public string OperationHours3 { get; set; }
        [Newtonsoft.Json.JsonProperty("Email")]   
        public string email { get; set; }
        
    }
    
    public class ClinicInfo:MobileBaseDO
    {
        public int ClinicId { get; set; }
        public string ClinicName { get; set; }
    }

    /// <summary>
    /// Adds no members of its own. Whatever it serializes comes entirely from Benefit.
    /// </summary>
    public  class DEBenefit : Benefit
    {
    }

    public class EducationMessage:MobileBaseDO
    {
        public string Message { get; set; }
    }

    /// <summary>
    /// All of these fields, including the size and the flags, are strings, so the JSON may send
    /// them as quoted text.
    /// </summary>
    public class FamilyInfo:MobileBaseDO
    {
        public string HouseholdHeadFirstName { get; set; }
        public string HouseholdHeadLastName { get; set; }
        public string HouseholdHeadMi { get; set; }
        public string FamilySize { get; set; }
        public string MigrantFlag { get; set; }
        public string HomelessFlag { get; set; }
        public string TranslatorRequiredFlag { get; set; }
        public string DisabilityCode { get; set; }
        public string ReferredFrom { get; set; }
        public string LanguageCode { get; set; }
        public string VoterRegCode { get; set; }
        
    }

    /// <summary>
    /// FilterIndex is an int, so it defaults to 0 when the key is missing.
    /// </summary>
    public class FilterParams:MobileBaseDO
    {
        [Newtonsoft.Json.JsonProperty("FilterIndex")]   
        public int FilterIndex { get; set; }
        [Newtonsoft.Json.JsonProperty("FilterLabel")]   
        public string FilterLabel { get; set; }
        [Newtonsoft.Json.JsonProperty("FilterPinColor")]   
        public string FilterPinColor { get; set; }
        
    }

    public class FoodItem:MobileBaseDO
    {
        public string BrandName { get; set; }
        public string FoodDescription { get; set; }
        public string PackageSize { get; set; }
        public string UPCCode { get; set; }
        
    }

    public class GeoLocationInfo:MobileBaseDO
    {
        public string Description { get; set; }
        public int GeoLocationId { get; set; }
    }

    /// <summary>
    /// The income amounts are decimal, so they are held as base-10 values without the binary
    /// rounding that double would introduce.
    /// </summary>
    public class IncomeGuideline:MobileBaseDO
    {
        public decimal HourlyIncome { get; set; }
        public decimal WeeklyIncome { get; set; }
        public decimal BiWeeklyIncome { get; set; }
        public decimal MonthlyIncome { get; set; }
        public decimal AnnualIncome { get; set; }
    }

    /// <summary>
    /// There are no attributes, so the JSON keys are the property names exactly as written,
    /// including the RALRIVEL prefix.
    /// </summary>
    public class LogedinUser:MobileBaseDO
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int RALRIVELAccountType { get; set; }
        public string Token { get; set; }
        public string EBTCardNumber { get; set; }
        public string RALRIVELFamilyID { get; set; }
    }

    public class ManageAccount:MobileBaseDO
    {
        [Newtonsoft.Json.JsonProperty("EBTCard")]   
        public string EBTCard { get; set; }
        [Newtonsoft.Json.JsonProperty("Token")]   
        public string Token { get; set; }
        [Newtonsoft.Json.JsonProperty("Remove")]   
        public string Remove { get; set; }
        [Newtonsoft.Json.JsonProperty("AddDefault")]   
        public string AddDefault { get; set; }
    }

    /// <summary>
    /// Has no members. Deriving from it gives a class no data or behavior; it only lets code refer
    /// to all the derived classes through one common type.
    /// </summary>
    public class MobileBaseDO
    {
    }

    /// <summary>
    /// Int members that are absent from the JSON deserialize to 0.
    /// </summary>
    public class NotificationItem:MobileBaseDO
    {
        public string Notification { get; set; }
        public string DeviceToken { get; set; }
        public int NotificationId { get; set; }
        public int FamilyId { get; set; }
        public int DeviceType { get; set; }
    }
    
    public class OtherFamilyInfo:MobileBaseDO
    {
        public string Token { get; set; }
        public string ProgramReferredFrom { get; set; }
        public string DisabilityCode { get; set; }
        public string FamilySize { get; set; }
        public string VoterRegistrationCode { get; set; }
        public string MigrantFlag { get; set; }
        public string MainLanguageCode { get; set; }
        public string HomelessFlag { get; set; }
        public string TranslatorRequiredFlag { get; set; }
    }
        
    /// <summary>
    /// DateofBirth is text, not DateTime, so no date validation happens during deserialization.
    /// </summary>
    public class ParticipantFamilyInfo:MobileBaseDO
    {

        public int ClientId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Mi { get; set; }
        public string Gender { get; set; }
        public string DateofBirth { get; set; }
        public int FosterStatus { get; set; }
        public string CategoryCode { get; set; }
    }

    /// <summary>
    /// Holds both OriginalPhoneNumber and PhoneNumber as separate strings. The int flags default to
    /// 0 when absent.
    /// </summary>
    public class PhoneDetailInfo:MobileBaseDO
    {
        public string OriginalPhoneNumber { get; set; }
        public string PhoneNumber { get; set; }
        public int PhoneType { get; set; }
        public int ReceiveTextMessage { get; set; }
        public int NoCallFlag { get; set; }
        public int PreferredFlag { get; set; }
        public string Comment { get; set; }
    }
    
    public class PhoneFamilyInfo:MobileBaseDO
    {
        public int NoPhoneFlag { get; set; }
        public int OriginalNoPhoneFlag { get; set; }
        /// <summary>
        /// Typed as object[], so Newtonsoft produces JSON token objects for the elements rather
        /// than PhoneDetailInfo instances. Callers must convert each element themselves.
        /// </summary>
        public object[] ClientPhoneList { get; set; }
    }

    public class PrintDocItem:MobileBaseDO
    {
        public int DocId { get; set; }
        public string DocName { get; set; }
        public int SignatureFlag { get; set; }
        public int FamilyFlag { get; set; }
        public int FamilyId { get; set; }
    }

    public class ProfileInfo:MobileBaseDO
    {
        public string FamilyID { get; set; }
        public string EBTCard { get; set; }
        public string DOB { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserId { get; set; }
    }

    /// <summary>
    /// Two proxies are stored as flat numbered fields rather than a list. The ID and action-type
    /// ints read as 0 when a proxy's keys are missing.
    /// </summary>
    public class ProxyFamilyInfo:MobileBaseDO
    {
        public string Token { get; set; }
        public int DeclineProxyFlag { get; set; }
        public int Proxy1ID { get; set; }
        public int Proxy1ActionType { get; set; }
        public string Proxy1FirstName { get; set; }
        public string Proxy1LastName { get; set; }
        public string Proxy1Mi { get; set; }
        public int Proxy2ID { get; set; }
        public int Proxy2ActionType { get; set; }
        public string Proxy2FirstName { get; set; }
        public string Proxy2LastName { get; set; }
        public string Proxy2Mi { get; set; }
    }

    /// <summary>
    /// Has the same four JSON keys as VerifyAccount. The two are separate types, so one cannot be
    /// passed where the other is expected.
    /// </summary>
    public class RemoveAccount:MobileBaseDO
    {
        [Newtonsoft.Json.JsonProperty("EBTCard")]   
        public string EBTCard { get; set; }
        [Newtonsoft.Json.JsonProperty("ZipCode")]   
        public string ZipCode { get; set; }
        [Newtonsoft.Json.JsonProperty("BirthDate")]   
        public string BirthDate { get; set; }
        [Newtonsoft.Json.JsonProperty("Token")]   
        public string Token { get; set; }
    }

    public class ReportInfo:MobileBaseDO
    {
        public string Report { get; set; }
    }

    /// <summary>
    /// StartTime and EndTime are strings here, whereas SearchAppointmentInfo uses DateTime for the
    /// same names.
    /// </summary>
    public class RequestedAppointmentInfo:MobileBaseDO
    {
        public string Status { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
    }

    public class ResendOTP:MobileBaseDO
    {
        [Newtonsoft.Json.JsonProperty("LoginType")]   
        public string LoginType { get; set; }
        [Newtonsoft.Json.JsonProperty("LoginEmail")]   
        public string LoginEmail { get; set; }
        [Newtonsoft.Json.JsonProperty("Token")]   
        public string Token { get; set; }
    }

    /// <summary>
    /// Uses public fields rather than properties, which Newtonsoft serializes the same way.
    /// </summary>
    public class ResourceGroup:MobileBaseDO
    {
         [Newtonsoft.Json.JsonProperty("Id")]   
        public int  Id;
         [Newtonsoft.Json.JsonProperty("Description")]   
        public string Description;
         [Newtonsoft.Json.JsonProperty("SortOrder")]   
        public int SortOrder;
         /// <summary>
         /// Unlike the response lists, Links has no initializer, so it stays null when the key is
         /// absent.
         /// </summary>
         [Newtonsoft.Json.JsonProperty("Links")]   
        public List<ResourceLink> Links;
    }

    public class ResourceLink:MobileBaseDO
    {
         [Newtonsoft.Json.JsonProperty("Id")]   
        public int  Id;
         [Newtonsoft.Json.JsonProperty("Description")]   
        public string Description;
         [Newtonsoft.Json.JsonProperty("Link")]   
        public string Link;
         [Newtonsoft.Json.JsonProperty("SortOrder")]   
        public int SortOrder;
    }

    /// <summary>
    /// Uses the same four JSON keys as ResourceGroup, but every value is a string. A JSON array
    /// under "Links" will not bind here; only a single string value fits.
    /// </summary>
    public class ResourcesLink:MobileBaseDO
    {
        [Newtonsoft.Json.JsonProperty("Id")]   
        public string ID { get; set; }
        [Newtonsoft.Json.JsonProperty("Description")]   
        public string Description { get; set; }
        [Newtonsoft.Json.JsonProperty("SortOrder")]   
        public string SortOrder { get; set; }
        [Newtonsoft.Json.JsonProperty("Links")]   
        public string Links { get; set; }
    }

    /// <summary>
    /// The appointment times are DateTime, so unparsable time text fails deserialization rather
    /// than being carried along.
    /// </summary>
    public class SearchAppointmentInfo:MobileBaseDO
    {
        public int ApptSeq { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string CDCldId { get; set; }
        public int StaffMemberId { get; set; }
    }
        
    public class SelectAccount:MobileBaseDO
    {
        [Newtonsoft.Json.JsonProperty("EBTCard")]   
        public string EBTCard { get; set; }
        [Newtonsoft.Json.JsonProperty("Token")]   
        public string Token { get; set; }
    }

    /// <summary>
    /// Untyped response wrapper. Because ServiceResponse is object[], Newtonsoft yields JSON token
    /// objects that callers must convert to a concrete type. The array is null when the key is
    /// absent.
    /// </summary>
    public class ServiceReturnDO
    {
        public int Status { get; set; }
        public object[] ServiceResponse { get; set; }
    }

    public class SimpleString:MobileBaseDO
    {
        public string ReturnData { get; set; }
    }
    
    /// <summary>
    /// A single name/value pair of strings, carried as a JSON object with the keys SParamName and
    /// SParamValue.
    /// </summary>
    public class SParams : MobileBaseDO
    {
        [Newtonsoft.Json.JsonProperty("SParamName")]   
        public string SParamName { get; set; }
        [Newtonsoft.Json.JsonProperty("SParamValue")]   
        public string SParamValue { get; set; }
    }

    /// <summary>
    /// Status is an int and defaults to 0 when the key is missing, so a missing status reads the
    /// same as an explicit 0.
    /// </summary>
    public class StatusDO:MobileBaseDO
    {
        public int Status { get; set; }
    }

    /// <summary>
    /// UPCStatus likewise reads as 0 when absent.
    /// </summary>
    public class UPCStatusDO:MobileBaseDO
    {
        public int UPCStatus { get; set; }
    }

    /// <summary>
    /// The JSON keys are pinned by attributes, so they are sent as LoginEmail, OtpCode and Token
    /// regardless of serializer naming settings.
    /// </summary>
    public class ValidateOTP:MobileBaseDO
    {
        [Newtonsoft.Json.JsonProperty("LoginEmail")]   
        public string LoginEmail { get; set; }
        [Newtonsoft.Json.JsonProperty("OtpCode")]   
        public string OtpCode { get; set; }
        [Newtonsoft.Json.JsonProperty("Token")]   
        public string Token { get; set; }
    }

    /// <summary>
    /// EBTCard, ZipCode and BirthDate are all plain strings, so no format checking happens at
    /// deserialization.
    /// </summary>
    public class VerifyAccount:MobileBaseDO
    {
        [Newtonsoft.Json.JsonProperty("EBTCard")]   
        public string EBTCard { get; set; }
        [Newtonsoft.Json.JsonProperty("ZipCode")]   
        public string ZipCode { get; set; }
        [Newtonsoft.Json.JsonProperty("BirthDate")]   
        public string BirthDate { get; set; }
        [Newtonsoft.Json.JsonProperty("Token")]   
        public string Token { get; set; }
    }
}
