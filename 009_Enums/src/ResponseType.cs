/*
 * Defines three response parts as singleton WCCEnum instances: STATUS 0, ERROR 1 and RESPONSEJSON
 * 2.
 */
using System.Collections.Generic;
namespace Enums
{
	public class ResponseType: WCCEnum
	{
		public static ResponseType STATUS { get; } = new ResponseType(0, "Status");
		public static ResponseType ERROR { get; } = new ResponseType(1, "Error");
		public static ResponseType RESPONSEJSON { get; } = new ResponseType(2, "ResponseJson");
		public ResponseType(int val, string name): base(val, name) {
			Value = val;
			Name = name;
		}

		/// <summary>
		/// Returns all three parts in value order, as a new array on each call.
		/// </summary>
		public new static IEnumerable<ResponseType> All()
		{
			return new[] { STATUS, ERROR, RESPONSEJSON };
		}
	}
}
