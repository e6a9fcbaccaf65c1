/*
 * Adds issue month and year strings; month comes before year in body order.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class BenefitInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string IssueMonth;

        [MessageBodyMember(Order = 2)]
        public string IssueYear;
    }
}
