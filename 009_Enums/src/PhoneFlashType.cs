/*
 * Defines the flash states as singleton WCCEnum instances, OFF as 0 and ON as 1, with no All list.
 */
namespace Enums
{
	public class PhoneFlashType : WCCEnum
	{
		public static PhoneFlashType OFF { get; } = new PhoneFlashType(0, "Off");
		public static PhoneFlashType ON { get; } = new PhoneFlashType(1, "On");
		public PhoneFlashType(int val, string name): base(val, name) {
			Value = val;
			Name = name;
		}
	}
}
