/*
 * Serves as the base for the enum-like classes, pairing each instance's number with a name;
 * FromString and FromValue search WCCEnum.All, which returns null, because a subclass's new All
 * only hides it and static calls are not virtual.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Enums
{
	public class WCCEnum
	{
		public string Name { get; protected set; }
		public int Value { get; protected set; }

		protected WCCEnum(int val, string name)
		{
			Value = val;
			Name = name;
		}

		public static IEnumerable<WCCEnum> All()
		{
			return null;
		}

		public static WCCEnum FromString(string roleString)
		{
			return All().Single(r => String.Equals(r.Name, roleString, StringComparison.OrdinalIgnoreCase));
		}

		public static WCCEnum FromValue(int value)
		{
			return All().Single(r => r.Value == value);
		}
	}
}
