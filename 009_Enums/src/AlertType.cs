/*
 * Defines six alert kinds, numbered 0 to 5, as singleton instances sharing the WCCEnum
 * number-and-name shape.
 */
using System.Collections.Generic;

namespace Enums
{
	public class AlertType : WCCEnum
	{
		public static AlertType INFO { get; } = new AlertType(0, "Info");
		public static AlertType ERROR { get; } = new AlertType(1, "Error");
		public static AlertType SUCCESS { get; } = new AlertType(2, "Success");
		public static AlertType FAILURE { get; } = new AlertType(3, "Failure");
		public static AlertType UPDATE { get; } = new AlertType(4, "Update");
		public static AlertType FORCEUPDATE { get; } = new AlertType(5, "ForceUpdate");
		public AlertType(int val, string name) : base(val, name)
		{
			Value = val;
			Name = name;
		}

		public new static IEnumerable<AlertType> All()
		{
			// Lists four of the six kinds in value order; UPDATE and FORCEUPDATE are not in the
			// returned array.
			return new[] { INFO, ERROR, SUCCESS, FAILURE };
		}
	}
}
