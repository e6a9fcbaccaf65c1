using System.Collections.Generic;
namespace Enums
{
	/// <summary>
	/// Device permissions the app may ask for, numbered 0 to 4.
	/// </summary>
	public class PermissionType : WCCEnum
	{
		public static PermissionType CAMERA { get; } = new PermissionType(0, "Camera");
		public static PermissionType LOCATION { get; } = new PermissionType(1, "Location");
		public static PermissionType NOTIFICATIONS { get; } = new PermissionType(2, "Notifications");
		public static PermissionType STORAGE { get; } = new PermissionType(3, "Storage");
		public static PermissionType PHOTOS { get; } = new PermissionType(4, "Photos");
		public PermissionType(int val, string name): base(val, name) {
			Value = val;
			Name = name;
		}

		/// <summary>
		/// Lists all five permissions.
		/// </summary>
		public new static IEnumerable<PermissionType> All()
		{
			return new[] { CAMERA,LOCATION,NOTIFICATIONS,STORAGE,PHOTOS };
		}

	}
}
