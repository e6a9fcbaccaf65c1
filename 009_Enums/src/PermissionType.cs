using System.Collections.Generic;
namespace Enums
{
	/// <summary>
	/// Device permissions the app may ask for, numbered 0 to 2.
	/// </summary>
	public class PermissionType : WCCEnum
	{
		public static PermissionType CAMERA { get; } = new PermissionType(0, "Camera");
		public static PermissionType LOCATION { get; } = new PermissionType(1, "Location");
		public static PermissionType NOTIFICATIONS { get; } = new PermissionType(2, "Notifications");
		public PermissionType(int val, string name): base(val, name) {
			Value = val;
			Name = name;
		}

		/// <summary>
		/// Lists all three permissions.
		/// </summary>
		public new static IEnumerable<PermissionType> All()
		{
			return new[] { CAMERA,LOCATION,NOTIFICATIONS };
		}

	}
}
