/*
 * Defines six login sources, numbered 1 to 6, as singleton WCCEnum instances; no member holds 0,
 * and WCCMOBILE at 1 comes first.
 */
using System.Collections.Generic;
namespace Enums
{
	public class UserLoginType : WCCEnum
	{
		public static UserLoginType WCCMOBILE { get; } = new UserLoginType(1, "WCCMobile");
		public static UserLoginType FACEBOOK { get; } = new UserLoginType(2, "Facebook");
		public static UserLoginType GOOGLE { get; } = new UserLoginType(3, "Google");
		public static UserLoginType TWITTER { get; } = new UserLoginType(4, "Twitter");
		public static UserLoginType APPLE { get; } = new UserLoginType(5, "Apple");
		public static UserLoginType ENROLLEE { get; } = new UserLoginType(6, "Enrollee");
		public UserLoginType(int val, string name): base(val, name) {
			Value = val;
			Name = name;
		}

		/// <summary>
		/// Returns all six sources in value order and builds a new array on every call, so writing
		/// into the array affects no other caller.
		/// </summary>
		public new static IEnumerable<UserLoginType> All()
		{
			return new[] { WCCMOBILE, FACEBOOK, GOOGLE, TWITTER, APPLE, ENROLLEE };
		}
	}
}
