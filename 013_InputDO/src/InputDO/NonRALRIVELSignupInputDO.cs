/*
 * Adds first name, last name and birth date to the login, device and token fields it inherits
 * through LoginInputDO.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class NonRALRIVELSignupInputDO : LoginInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string FirstName;

        [MessageBodyMember(Order = 2)]
        public string LastName;

        [MessageBodyMember(Order = 3)]
        public string BirthDate;
    }
}
