/*
 * Root of the input messages, holding an API token and language and version strings whose field
 * initializers default them to "en" and "1.0.0".
 */
using System;
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class BaseInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string APIToken;

        [MessageBodyMember(Order = 2)]
        public string Language = "en";

        [MessageBodyMember(Order = 3)]
        public string Version = "1.0.0";
    }
}
