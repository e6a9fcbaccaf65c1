/*
 * Names each web service request as a singleton WCCEnum instance with a fixed number and a name
 * string; 54 requests are declared. The hiding All returns a 35-member subset, so code that walks
 * All sees only part of the set. The display names mix styles: early entries use mixed-case names
 * that mostly match the property, later ones use upper-case copies, and several differ from the
 * property name. Code that matches on Name must therefore use the exact strings.
 */
using System.Collections.Generic;
namespace Enums
{
	public class WebServiceRequestType : WCCEnum
	{
		/// <summary>
		/// Numbers run from 0 to 23 and then from 25 to 54; 24 is not used.
		/// </summary>
		public static WebServiceRequestType LOGIN { get; } = new WebServiceRequestType(0, "Login");
		public static WebServiceRequestType SIGNUP { get; } = new WebServiceRequestType(1, "Signup");
		public static WebServiceRequestType MYNEXTAPPOINTMENT { get; } = new WebServiceRequestType(2, "MyNextAppointment");
		public static WebServiceRequestType CURRENTMONTHBENEFITS { get; } = new WebServiceRequestType(3, "CurrentMonthBenefits");
		public static WebServiceRequestType MYBENEFITSBYMONTH { get; } = new WebServiceRequestType(4, "MyBenefitsByMonth");
		public static WebServiceRequestType MYBENEFITSMONTHS { get; } = new WebServiceRequestType(5, "MyBenefitsMonths");
		public static WebServiceRequestType UPCSCAN { get; } = new WebServiceRequestType(6, "UPCScan");
		public static WebServiceRequestType CLINICS { get; } = new WebServiceRequestType(7, "Clinics");
		public static WebServiceRequestType STORES { get; } = new WebServiceRequestType(8, "Stores");
		public static WebServiceRequestType VALIDATEUSER { get; } = new WebServiceRequestType(9, "ValidateUser");
		public static WebServiceRequestType CHANGEPASSWORD { get; } = new WebServiceRequestType(10, "ChangePassword");
		public static WebServiceRequestType GETBASICFAMILYINFO { get; } = new WebServiceRequestType(11, "GetBasicFamilyInfo");
		public static WebServiceRequestType GETBROADCASTMESSAGES { get; } = new WebServiceRequestType(12, "GetBroadcastMessages");
		public static WebServiceRequestType GETANALYTICSSTATUSES { get; } = new WebServiceRequestType(13, "GetAnalyticsStatuses");
		public static WebServiceRequestType GETEDUCATIONALMESSAGES { get; } = new WebServiceRequestType(14, "GetEducationalMessages");
		/// <summary>
		/// The display name "GetUPCStatus" carries a Get prefix that the property name UPCSTATUS
		/// lacks.
		/// </summary>
		public static WebServiceRequestType UPCSTATUS { get; } = new WebServiceRequestType(15, "GetUPCStatus");
		public static WebServiceRequestType UPCSUBMIT { get; } = new WebServiceRequestType(16, "UPCSubmit");
		/// <summary>
		/// The property GETAPPVERSION has the shorter display name "AppVersion".
		/// </summary>
		public static WebServiceRequestType GETAPPVERSION { get; } = new WebServiceRequestType(17, "AppVersion");
		public static WebServiceRequestType GETFILTERPARAMS { get; } = new WebServiceRequestType(18, "GetFilterParams");
		/// <summary>
		/// The property is named GETLESSIONS, but the name string is "GetAllLessons".
		/// </summary>
		public static WebServiceRequestType GETLESSIONS { get; } = new WebServiceRequestType(19, "GetAllLessons");
		public static WebServiceRequestType GETSLIDE { get; } = new WebServiceRequestType(20, "GetSlide");
		public static WebServiceRequestType GETNERESOURCES { get; } = new WebServiceRequestType(21, "GetNEResources");
		public static WebServiceRequestType SUBMITFEEDBACK { get; } = new WebServiceRequestType(22, "SubmitFeedback");
		/// <summary>
		/// GETLESSON is not part of the All list, unlike GETLESSIONS at 19.
		/// </summary>
		public static WebServiceRequestType GETLESSON { get; } = new WebServiceRequestType(23, "GetLesson");
		/// <summary>
		/// ADDACCOUNT at 25 is also absent from All, although ALLACCOUNT and the later account
		/// requests are in it.
		/// </summary>
		public static WebServiceRequestType ADDACCOUNT { get; } = new WebServiceRequestType(25, "ADDACCOUNT");
		public static WebServiceRequestType ALLACCOUNT { get; } = new WebServiceRequestType(26, "ALLACCOUNT");
		public static WebServiceRequestType VALIDATEOTP { get; } = new WebServiceRequestType(27, "VALIDATEOTP");
		public static WebServiceRequestType RESENDOTP { get; } = new WebServiceRequestType(28, "RESENDOTP");
		/// <summary>
		/// The name string "MANAGEACOUNT" differs from the property name MANAGEACCOUNT by one
		/// letter.
		/// </summary>
		public static WebServiceRequestType MANAGEACCOUNT { get; } = new WebServiceRequestType(29, "MANAGEACOUNT");
		public static WebServiceRequestType VERIFYACCOUNT { get; } = new WebServiceRequestType(30, "VERIFYACCOUNT");
		public static WebServiceRequestType SELECTACCOUNT { get; } = new WebServiceRequestType(31, "SELECTACCOUNT");
		public static WebServiceRequestType GETAPLTYPESGROUPS { get; } = new WebServiceRequestType(32, "GETAPLTYPESGROUPS");
		public static WebServiceRequestType SETAPLTYPESGROUP { get; } = new WebServiceRequestType(33, "SETAPLTYPESGROUP");
		public static WebServiceRequestType RESOURCELINKS { get; } = new WebServiceRequestType(34, "RESOURCELINKS");
		/// <summary>
		/// UPLOADDOCUMENT at 35 and MYNEXTAPPOINTMENTINFO at 36 are left out of All, while 37 to 39
		/// are included.
		/// </summary>
		public static WebServiceRequestType UPLOADDOCUMENT { get; } = new WebServiceRequestType(35, "UPLOADDOCUMENT");
		public static WebServiceRequestType MYNEXTAPPOINTMENTINFO { get; } = new WebServiceRequestType(36, "MYNEXTAPPOINTMENTINFO");
		public static WebServiceRequestType GETREPORTISSUESUBMIT { get; } = new WebServiceRequestType(37, "GETREPORTISSUESUBMIT");
		public static WebServiceRequestType GETISSUESTYPES { get; } = new WebServiceRequestType(38, "GETISSUESTYPES");
		public static WebServiceRequestType GetVersionInformation { get; } = new WebServiceRequestType(39, "GetVersionInformation");
		/// <summary>
		/// None of the fifteen requests from GetClinicsInfo at 40 to GETBENEFITREDEMPTIONDETAILS at
		/// 54 appears in All.
		/// </summary>
		public static WebServiceRequestType GetClinicsInfo { get; } = new WebServiceRequestType(40, "GetClinicsInfo");
		/// <summary>
		/// The display name "GetUserID" is mixed case, while the names around it are upper case.
		/// </summary>
		public static WebServiceRequestType GETUSERID { get; } = new WebServiceRequestType(41, "GetUserID");
		public static WebServiceRequestType GETPROFILEINFO { get; } = new WebServiceRequestType(42, "GETPROFILEINFO");
		public static WebServiceRequestType GETBROADCASTLIST { get; } = new WebServiceRequestType(43, "GETBROADCASTLIST");
		public static WebServiceRequestType UPDATENICKNAME { get; } = new WebServiceRequestType(44, "UPDATENICKNAME");
		public static WebServiceRequestType GETUPCCATEGORIES { get; } = new WebServiceRequestType(45, "GETUPCCATEGORIES");
		public static WebServiceRequestType GETUPLOADDOCTYPE { get; } = new WebServiceRequestType(46, "GETUPLOADDOCTYPE");
		public static WebServiceRequestType GETDOCUMENTS { get; } = new WebServiceRequestType(47, "GETDOCUMENTS");
		public static WebServiceRequestType GETDOCUMENT { get; } = new WebServiceRequestType(48, "GETDOCUMENT");
		public static WebServiceRequestType GETSIGNATURES { get; } = new WebServiceRequestType(49, "GETSIGNATURES");
		public static WebServiceRequestType GETSIGNATURE { get; } = new WebServiceRequestType(50, "GETSIGNATURE");
		public static WebServiceRequestType SUBMITSIGNATURE { get; } = new WebServiceRequestType(51, "SUBMITSIGNATURE");
		public static WebServiceRequestType GETWILLOWTOKEN { get; } = new WebServiceRequestType(52, "GETWILLOWTOKEN");
		public static WebServiceRequestType GETBENEFITREDEMPTIONSUMMARY { get; } = new WebServiceRequestType(53, "GETBENEFITREDEMPTIONSUMMARY");
		public static WebServiceRequestType GETBENEFITREDEMPTIONDETAILS { get; } = new WebServiceRequestType(54, "GETBENEFITREDEMPTIONDETAILS");

		/// <summary>
		/// Extra instances can be built through this public constructor, but each is a distinct
		/// reference and is not equal to the static member with the same number and name, since
		/// WCCEnum keeps reference equality.
		/// </summary>
		public WebServiceRequestType(int val, string name): base(val, name) {
			Value = val;
			Name = name;
		}

		/// <summary>
		/// Returns the 23 requests numbered 0 to 22 in value order, then 12 more from 26 to 39,
		/// with VERIFYACCOUNT (30) placed before MANAGEACCOUNT (29); a fresh array is built on each
		/// call.
		/// </summary>
		public new static IEnumerable<WebServiceRequestType> All()
		{
			return new[] { LOGIN,SIGNUP,MYNEXTAPPOINTMENT,CURRENTMONTHBENEFITS,MYBENEFITSBYMONTH,MYBENEFITSMONTHS,UPCSCAN,CLINICS,STORES,VALIDATEUSER,CHANGEPASSWORD,GETBASICFAMILYINFO,GETBROADCASTMESSAGES,GETANALYTICSSTATUSES,GETEDUCATIONALMESSAGES,UPCSTATUS,UPCSUBMIT,GETAPPVERSION,GETFILTERPARAMS,GETLESSIONS,GETSLIDE,GETNERESOURCES,SUBMITFEEDBACK,ALLACCOUNT, VALIDATEOTP, RESENDOTP, VERIFYACCOUNT, MANAGEACCOUNT, SELECTACCOUNT,GETAPLTYPESGROUPS,SETAPLTYPESGROUP,RESOURCELINKS,GETREPORTISSUESUBMIT,GETISSUESTYPES,GetVersionInformation };
		}
	}
}
