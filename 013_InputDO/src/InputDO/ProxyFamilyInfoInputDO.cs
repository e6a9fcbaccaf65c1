/*
 * Unwrapped message with a DeclineProxyFlag and two proxy slots laid out as flat fields rather
 * than an array. Each slot has an action type, an integer id and first, last and middle-initial
 * names, so a third proxy would need new fields.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class ProxyFamilyInfoInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public int DeclineProxyFlag;

        [MessageBodyMember(Order = 2)]
        public int Proxy1ActionType;

        [MessageBodyMember(Order = 3)]
        public int Proxy1ID;

        [MessageBodyMember(Order = 4)]
        public string Proxy1FirstName;

        [MessageBodyMember(Order = 5)]
        public string Proxy1LastName;

        [MessageBodyMember(Order = 6)]
        public string Proxy1Mi;

        [MessageBodyMember(Order = 7)]
        public int Proxy2ActionType;

        [MessageBodyMember(Order = 8)]
        public int Proxy2ID;

        [MessageBodyMember(Order = 9)]
        public string Proxy2FirstName;

        [MessageBodyMember(Order = 10)]
        public string Proxy2LastName;

        [MessageBodyMember(Order = 11)]
        public string Proxy2Mi;
    }
}
