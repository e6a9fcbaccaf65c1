/*
 * Maps nine exception kinds to the numbers 0 to 8 as singleton WCCEnum instances, with a hiding
 * All list and a fixed Count.
 */
using System;
using System.Collections.Generic;
namespace Enums
{
	public class ExceptionType : WCCEnum
	{
		public static ExceptionType Exception { get; } = new ExceptionType(0, "Exception");
		public static ExceptionType FormatException { get; } = new ExceptionType(1, "FormatException");
		public static ExceptionType NotAvailableException { get; } = new ExceptionType(2, "NotAvailableException");
		public static ExceptionType ServiceException { get; } = new ExceptionType(3, "ServiceException");
		public static ExceptionType WCCException { get; } = new ExceptionType(4, "WCCException");
		public static ExceptionType WCCLoginException { get; } = new ExceptionType(5, "WCCLoginException");
		public static ExceptionType WCCNotAvailableException { get; } = new ExceptionType(6, "WCCNotAvailableException");
		public static ExceptionType WCCServiceException { get; } = new ExceptionType(7, "WCCServiceException");
		public static ExceptionType WCCInternetException { get; } = new ExceptionType(8, "WCCInternetException");
		public ExceptionType(int val, string name): base(val, name) {
			Value = val;
			Name = name;
		}

		public new static IEnumerable<ExceptionType> All()
		{
			// Returns seven kinds in value order; WCCLoginException (5) and WCCInternetException
			// (8) are not included, so this sequence is shorter than Count reports.
			return new[] { Exception, FormatException, NotAvailableException, ServiceException, WCCException, WCCNotAvailableException, WCCServiceException };
		}

		/// <summary>
		/// Returns the constant 9, the number of kinds declared above, rather than counting All;
		/// adding or removing a kind means changing this number by hand.
		/// </summary>
		public static int Count()
		{
			return 9;
		}
	}
}
