/*
 * Holds the menu entries as singleton WCCEnum instances. Each entry is a fixed number paired with
 * a display name. Callers compare entries by reference, because WCCEnum defines no equality of its
 * own, so a second MenuType built with the same number and name is not equal to the static one.
 */
using System.Collections.Generic;
namespace Enums
{
	/// <summary>
	/// Menu entries numbered 0 to 24, one for each screen or action reachable from the menu.
	/// </summary>
	public class MenuType : WCCEnum
	{
		public static MenuType HOME { get; } = new MenuType(0, "Home");
		public static MenuType MYAPPOINTMENTS { get; } = new MenuType(1, "MyAppointments");
		public static MenuType MYBENEFITS { get; } = new MenuType(2, "MyBenefits");
		public static MenuType NOTIFICATIONS { get; } = new MenuType(3, "Notifications");
		public static MenuType CLINICS { get; } = new MenuType(4, "Clinics");
		public static MenuType STORES { get; } = new MenuType(5, "Stores");
		public static MenuType CHANGEPASSWORD { get; } = new MenuType(6, "ChangePassword");
		/// <summary>
		/// The property name and the display name differ here; code that matches on Name must use
		/// "RALRIVELResources", not WICRESOURCES.
		/// </summary>
		public static MenuType WICRESOURCES { get; } = new MenuType(7, "RALRIVELResources");
		public static MenuType PROFILE { get; } = new MenuType(8, "Profile");
		public static MenuType UPC { get; } = new MenuType(9, "UPC");
		public static MenuType LOGOUT { get; } = new MenuType(10, "Logout");
		public static MenuType UPCCamera { get; } = new MenuType(11, "UPCCamera");
		public static MenuType NutritionEducation { get; } = new MenuType(12, "NutritionEducation");
		public static MenuType TIMEOUT { get; } = new MenuType(13, "Timeout");
		public static MenuType IBCLC { get; } = new MenuType(14, "IBCLC");
		public static MenuType FEEDBACK { get; } = new MenuType(15, "Feedback");
		public static MenuType ManageEBTAccount { get; } = new MenuType(16, "ManageEBTAccount");
		/// <summary>
		/// From here through SELECTAPLTYPE, the display names are upper-case copies of the property
		/// names, unlike the mixed-case names above.
		/// </summary>
		public static MenuType ADDACCOUNT { get; } = new MenuType(17, "ADDACCOUNT");
		public static MenuType VALIDATEOTP { get; } = new MenuType(18, "VALIDATEOTP");
		public static MenuType SELECTAPLTYPE { get; } = new MenuType(19, "SELECTAPLTYPE");
		public static MenuType UploadDocuments { get; } = new MenuType(20, "UploadDocuments");
		public static MenuType REPORTISSUES { get; } = new MenuType(21, "ReportIssues");
		public static MenuType WILLOW { get; } = new MenuType(22, "Willow");
		public static MenuType SIGNATURES { get; } = new MenuType(23, "Signatures");
		public static MenuType Documents { get; } = new MenuType(24, "Documents");
		public MenuType(int val, string name): base(val, name) {
			Value = val;
			Name = name;
		}

		/// <summary>
		/// Returns 14 of the 25 entries in value order; WICRESOURCES, TIMEOUT, IBCLC, FEEDBACK,
		/// ManageEBTAccount, ADDACCOUNT, VALIDATEOTP, REPORTISSUES, WILLOW, SIGNATURES and
		/// Documents are left out, so a loop over this sequence never yields them.
		/// </summary>
		public new static IEnumerable<MenuType> All()
		{
			return new[] { HOME, MYAPPOINTMENTS, MYBENEFITS, NOTIFICATIONS, CLINICS, STORES, CHANGEPASSWORD, PROFILE, UPC, LOGOUT, UPCCamera, NutritionEducation, SELECTAPLTYPE, UploadDocuments};
		}
	}
}
