/*
 * Defines three reachability states as singleton WCCEnum instances, whose names repeat the
 * property names in upper case: 0 for not reachable, 1 for reachable through carrier data and 2
 * for reachable through Wi-Fi.
 */
using System.Collections.Generic;
namespace Enums
{
	public class NetworkStatusType : WCCEnum
	{
		public static NetworkStatusType NOTREACHABLE { get; } = new NetworkStatusType(0, "NOTREACHABLE");
		public static NetworkStatusType REACHABLEVIACARRIERDATANETWORK { get; } = new NetworkStatusType(1, "REACHABLEVIACARRIERDATANETWORK");
		public static NetworkStatusType REACHABLEVIAWIFINETWORK { get; } = new NetworkStatusType(2, "REACHABLEVIAWIFINETWORK");
		public NetworkStatusType(int val, string name): base(val, name) {
			Value = val;
			Name = name;
		}

		/// <summary>
		/// Returns all three states in value order.
		/// </summary>
		public new static IEnumerable<NetworkStatusType> All()
		{
			return new[] { NOTREACHABLE, REACHABLEVIACARRIERDATANETWORK, REACHABLEVIAWIFINETWORK };
		}
	}
}
