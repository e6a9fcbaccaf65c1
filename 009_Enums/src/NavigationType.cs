/*
 * Defines 45 navigation targets as singleton WCCEnum instances, using each number from 0 to 44
 * once. Unlike most sibling types, it declares no All of its own, so NavigationType.All() binds at
 * compile time to the inherited WCCEnum.All, which returns null. The names follow no single
 * pattern: some end in "Navigation" in mixed case, some are upper-case copies of the property
 * name, and a few differ from the property name altogether. Code that matches on Name must
 * therefore use the exact strings below.
 */
namespace Enums
{
	public class NavigationType : WCCEnum
	{
		public static NavigationType LOGINNAVIGATION { get; } = new NavigationType(0, "LoginNavigation");
		public static NavigationType SIGNUPNAVIGATION { get; } = new NavigationType(1, "SignupNavigation");
		public static NavigationType MYNEXTAPPOINTMENTNAVIGATION { get; } = new NavigationType(2, "MyNextAppointmentNavigation");
		public static NavigationType CURRENTMONTHBENEFITSNAVIGATION { get; } = new NavigationType(3, "CurrentMonthBenefitsNavigation");
		public static NavigationType MYBENEFITSBYMONTHNAVIGATION { get; } = new NavigationType(4, "MyBenefitsByMonthNavigation");
		public static NavigationType MYBENEFITSMONTHSNAVIGATION { get; } = new NavigationType(5, "MyBenefitsMonthsNavigation");
		public static NavigationType UPCSCANNAVIGATION { get; } = new NavigationType(6, "UPCScanNavigation");
		/// <summary>
		/// The display name is plain "Clinics", without the Navigation suffix its neighbours carry;
		/// MenuType.CLINICS and WebServiceRequestType.CLINICS carry the same string, so a Name
		/// alone does not tell these types apart.
		/// </summary>
		public static NavigationType CLINICSNAVIGATION { get; } = new NavigationType(7, "Clinics");
		public static NavigationType STORESNAVIGATION { get; } = new NavigationType(8, "StoresNavigation");
		public static NavigationType FORGOTPASSWORDNAVIGATION { get; } = new NavigationType(9, "ForgotPasswordNavigation");
		public static NavigationType CHANGEPASSWORDNAVIGATION { get; } = new NavigationType(10, "ChangePasswordNavigation");
		public static NavigationType PROFILENAVIGATION { get; } = new NavigationType(11, "ProfileNavigation");
		public static NavigationType BROADCASTMESSAGESNAVIGATION { get; } = new NavigationType(12, "BroadcastMessagesNavigation");
		public static NavigationType FACEBOOKNONAUTHNAVIGATION { get; } = new NavigationType(13, "FacebookNonAuthNavigation");
		public static NavigationType HOMENAVIGATION { get; } = new NavigationType(14, "HomeNavigation");
		public static NavigationType MENUNAVIGATION { get; } = new NavigationType(15, "MenuNavigation");
		public static NavigationType NOTIFICATIONSNAVIGATION { get; } = new NavigationType(16, "NotificationsNavigation");
		public static NavigationType ROOTNAVIGATION { get; } = new NavigationType(17, "RootNavigation");
		public static NavigationType SETTINGSNAVIGATION { get; } = new NavigationType(18, "SettingsNavigation");
		public static NavigationType WICRESOURCESNAVIGATION { get; } = new NavigationType(19, "RALRIVELResourcesNavigation");
		public static NavigationType MYBENEFITDETAILNAVIGATION { get; } = new NavigationType(20, "MyBenefitDetailNavigation");
		/// <summary>
		/// The display name "SubmitUPC" has no Navigation suffix and reverses the word order of the
		/// property name.
		/// </summary>
		public static NavigationType SUBMITUPCNAVIGATION { get; } = new NavigationType(21, "SubmitUPC");
		public static NavigationType CUSTOMZXINGUPCSCANNAVIGATION { get; } = new NavigationType(22, "CustomZxingUPCScanNavigation");
		/// <summary>
		/// The property is named LESSIONNAVIGATION, while the display name reads
		/// "LessonNavigation".
		/// </summary>
		public static NavigationType LESSIONNAVIGATION { get; } = new NavigationType(23, "LessonNavigation");
		public static NavigationType NEXTSLIDENAVIGATION { get; } = new NavigationType(24, "NextSlideNavigation");
		public static NavigationType SLIDESUCCESSNAVIGATION { get; } = new NavigationType(25, "SlideSuccessNavigation");
		public static NavigationType IBCLCCLIENTINFORMATIONNAVIGATION { get; } = new NavigationType(26, "IBCLCClientInformationNavigation");
		/// <summary>
		/// From here on, most display names are upper-case copies of the property names or, as with
		/// the NAVIGATETo entries, exact copies of them.
		/// </summary>
		public static NavigationType MANAGEEBTACCOUNTNAVIGATION { get; } = new NavigationType(27, "MANAGEEBTACCOUNTNAVIGATION");
		public static NavigationType ADDEBTACCOUNTNAVIGATION { get; } = new NavigationType(28, "ADDEBTACCOUNTNAVIGATION");
		/// <summary>
		/// This entry is declared between 28 and 29 but is given 44, the highest number; values
		/// then rise by one from 29 to 43 below, so 44 is the only number out of declaration order.
		/// </summary>
		public static NavigationType OTPVERIFYNAVIGATION { get; } = new NavigationType(44, "OTPVERIFYNAVIGATION"); 
		public static NavigationType SELECTAPLTYPENAVIGATION { get; } = new NavigationType(29, "SELECTAPLTYPENAVIGATION");
		public static NavigationType NAVIGATEToInstructionPage { get; } = new NavigationType(30, "NAVIGATEToInstructionPage");
		public static NavigationType NAVIGATEToCameraPage { get; } = new NavigationType(31, "NAVIGATEToCameraPage");
		public static NavigationType NAVIGATEToSubmitDocPage { get; } = new NavigationType(32, "NAVIGATEToSubmitDocPage");
		public static NavigationType NAVIGATEToFinalSubmitPage { get; } = new NavigationType(33, "NAVIGATEToFinalSubmitPage");
		public static NavigationType NAVIGATEToNextDocumentpage { get; } = new NavigationType(34, "NAVIGATEToNextDocumentpage");
		public static NavigationType NAVIGATEToSelectDocumentPage { get; } = new NavigationType(35, "NAVIGATEToSelectDocumentPage");
		public static NavigationType NAVIGATEToReviewPage { get; } = new NavigationType(36, "NAVIGATEToReviewPage");
		public static NavigationType REPORTISSUESNAVIGATION { get; } = new NavigationType(37, "REPORTISSUESNAVIGATION");
		public static NavigationType ONBORADINGPERMISSIONNAVIGATION { get; } = new NavigationType(38, "ONBORADINGPERMISSIONNAVIGATION");
		/// <summary>
		/// The property CLINICSINFO carries the name "CLINICINFO", which lacks the S.
		/// </summary>
		public static NavigationType CLINICSINFO { get; } = new NavigationType(39, "CLINICINFO");
		public static NavigationType BIOMETRICAUTHNAVIGATION { get; } = new NavigationType(40, "BIOMETRICAUTHNAVIGATION");
		public static NavigationType EDITNICKNAMENAVIGATION { get; } = new NavigationType(41, "EDITNICKNAMENAVIGATION");
		public static NavigationType SHOWDOCUMENTNAVIGATION { get; } = new NavigationType(42, "SHOWDOCUMENTNAVIGATION");
		public static NavigationType WILLOWNAVIGATION { get; } = new NavigationType(43, "WILLOWNAVIGATION");
		
		/// <summary>
		/// The constructor is public, like every sibling constructor, so callers can build further
		/// NavigationType objects; such objects are separate references from the static ones even
		/// when the number and name match.
		/// </summary>
		public NavigationType(int val, string name): base(val, name) {
			Value = val;
			Name = name;
		}
	}
}
