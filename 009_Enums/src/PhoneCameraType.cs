/*
 * Defines three camera choices as singleton WCCEnum instances, NONE as 0, REAR as 1 and FRONT as
 * 2; no All list is declared here.
 */
namespace Enums
{
	public class PhoneCameraType : WCCEnum
	{
		public static PhoneCameraType NONE { get; } = new PhoneCameraType(0, "None");
		public static PhoneCameraType REAR { get; } = new PhoneCameraType(1, "Rear");
		public static PhoneCameraType FRONT { get; } = new PhoneCameraType(2, "Front");
		public PhoneCameraType(int val, string name): base(val, name) {
			Value = val;
			Name = name;
		}
	}
}
