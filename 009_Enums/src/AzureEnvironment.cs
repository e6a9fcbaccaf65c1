/*
 * Defines three shared environment values, each pairing an integer with a display name, and All
 * lists them in value order.
 */
using System.Collections.Generic;
using Enums;

namespace Enums
{
    public class AzureEnvironment : WCCEnum
    {
        public AzureEnvironment(int val, string name) : base(val, name) {this.Value = val; this.Name = name;}

        /// <summary>
        /// Builds a fresh array on each call, so a caller that edits its array leaves other
        /// callers' lists unchanged.
        /// </summary>
        public static IEnumerable<AzureEnvironment> All()
        {
            return new AzureEnvironment[] 
            {
                GCOM, 
                STAGE, 
                PROD
            };
        }

        public static AzureEnvironment GCOM { get;}=new AzureEnvironment(0, "GCOM");
        public static AzureEnvironment STAGE { get;}=new AzureEnvironment(1, "Stage");
        public static AzureEnvironment PROD { get; }=new AzureEnvironment(2, "Prod");

    }
}
