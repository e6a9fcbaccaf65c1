/*
 * Tags release notes with one of eleven categories, numbered 0 to 10, as singleton WCCEnum
 * instances whose display names are readable labels that may contain spaces.
 */
using System.Collections.Generic;
namespace Enums
{
	public class ReleaseNoteType : WCCEnum
	{
		public static ReleaseNoteType DEFAULT { get; } = new ReleaseNoteType(0, "Default");
		public static ReleaseNoteType NEWFEATURETTYPE { get; } = new ReleaseNoteType(1, "New Feature");
		/// <summary>
		/// This entry is declared third but numbered 10, after NOTIFICATIONTYPE's 9, so declaration
		/// order does not match value order, and the All list below moves it to the end.
		/// </summary>
		public static ReleaseNoteType UPCTYPE { get; } = new ReleaseNoteType(10, "UPC Scan");
		public static ReleaseNoteType BENEFITTYPE { get; } = new ReleaseNoteType(2, "Benefit");
		public static ReleaseNoteType MAPSTYPE { get; } = new ReleaseNoteType(3, "Maps");
		public static ReleaseNoteType CAMERATYPE { get; } = new ReleaseNoteType(4, "Camera");
		public static ReleaseNoteType FILEUPLOADTYPE { get; } = new ReleaseNoteType(5, "File Upload");
		public static ReleaseNoteType APPOINTMENTTYPE { get; } = new ReleaseNoteType(6, "Appointment");
		public static ReleaseNoteType NUTRITIONEDUCATIONTYPE { get; } = new ReleaseNoteType(7, "Nutrition Education");
		public static ReleaseNoteType RESOURCELINKSTYPE { get; } = new ReleaseNoteType(8, "Resource Links");
		public static ReleaseNoteType NOTIFICATIONTYPE { get; } = new ReleaseNoteType(9, "Notfication");
		
		public ReleaseNoteType(int val, string name): base(val, name) {
			Value = val;
			Name = name;
		}

		/// <summary>
		/// Covers all eleven categories in value order.
		/// </summary>
		public new static IEnumerable<ReleaseNoteType> All()
		{
			// To add a category, place it here by its number, not by where its property is
			// declared above.
			return new[] { DEFAULT, NEWFEATURETTYPE, BENEFITTYPE, MAPSTYPE, CAMERATYPE, FILEUPLOADTYPE, APPOINTMENTTYPE, NUTRITIONEDUCATIONTYPE, RESOURCELINKSTYPE, NOTIFICATIONTYPE, UPCTYPE };
		}
	}
}
