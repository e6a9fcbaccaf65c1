/*
 * Defines three shared push notification kinds, each pairing an integer with a display name; NONE
 * holds zero, and All lists them in value order.
 */
using System.Collections.Generic;
using Enums;

namespace Enums
{
    public class PushNotificationType : WCCEnum
    {
        public PushNotificationType(int val, string name) : base(val, name) {this.Value = val; this.Name = name;}

        public static IEnumerable<PushNotificationType> All()
        {
            return new PushNotificationType[] 
            {
                NONE, 
                FIREBASE, 
                AZURE
            };
        }

        /// <summary>
        /// Each instance is created once with the type, so these properties and All hand out the
        /// same objects.
        /// </summary>
        public static PushNotificationType NONE { get;}=new PushNotificationType(0, "None");
        public static PushNotificationType FIREBASE { get;}=new PushNotificationType(1, "Firebase");
        public static PushNotificationType AZURE { get; }=new PushNotificationType(2, "Azure");
    }
}
