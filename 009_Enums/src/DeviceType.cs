/*
 * Defines two platform values as singleton WCCEnum instances, iOS as 1 and Android as 2, with no
 * member at 0 and no All list of its own.
 */
namespace Enums
{
	public class DeviceType : WCCEnum
	{
		public static DeviceType IOS { get; } = new DeviceType(1, "iOS");
		public static DeviceType ANDROID { get; } = new DeviceType(2, "Android");
		public DeviceType(int val, string name): base(val, name) {
			Value = val;
			Name = name;
		}
	}
}
