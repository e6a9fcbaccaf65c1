/*
 * Defines two connectivity states as singleton WCCEnum instances: OFFLINE as 0 and ONLINE as 1.
 */
using System.Collections.Generic;
namespace Enums
{
	public class NetworkEnvironmentType : WCCEnum
	{
		public static NetworkEnvironmentType OFFLINE { get; } = new NetworkEnvironmentType(0, "Offline");
		public static NetworkEnvironmentType ONLINE { get; } = new NetworkEnvironmentType(1, "Online");
		public NetworkEnvironmentType(int val, string name): base(val, name) {
			Value = val;
			Name = name;
		}

		/// <summary>
		/// Returns both states in value order, in a new array on each call.
		/// </summary>
		public new static IEnumerable<NetworkEnvironmentType> All()
		{
			return new[] { OFFLINE, ONLINE };
		}
	}
}
