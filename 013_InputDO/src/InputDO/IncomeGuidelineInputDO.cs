/*
 * Wrapped message adding an integer FamilySize; OtherFamilyInfoInputDO holds family size as a
 * string.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract]
    public class IncomeGuidelineInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public int FamilySize;
    }
}
