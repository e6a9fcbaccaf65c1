/*
 * Defines three service environments, numbered 1 to 3, as singleton WCCEnum instances; no member
 * holds 0.
 */
using System.Collections.Generic;
namespace Enums
{
	public class ServiceEnvironment: WCCEnum
	{
		public static ServiceEnvironment INTERNALTEST { get; } = new ServiceEnvironment(1, "Internal Test");
		public static ServiceEnvironment QA { get; } = new ServiceEnvironment(2, "QA");
		public static ServiceEnvironment PRODUCTION { get; } = new ServiceEnvironment(3, "Production");
		public ServiceEnvironment(int val, string name): base(val, name) {
			Value = val;
			Name = name;
		}

		/// <summary>
		/// Returns the three environments in value order, from INTERNALTEST to PRODUCTION.
		/// </summary>
		public new static IEnumerable<ServiceEnvironment> All()
		{
			return new[] { INTERNALTEST,QA,PRODUCTION };
		}
	}
}
