/*
 * Wrapped service message deriving from BaseInputDO rather than TokenInputDO, so it has the API
 * token but no user Token; it holds a family id, date range, category codes, remaining quantity
 * and creator.
 */
using System;
using System.ServiceModel;

namespace InputDO
{
    [MessageContract]
    public class EbtBenefitBalanceFromEbtDO : BaseInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string CfeuFamilyId;

        [MessageBodyMember(Order = 2)]
        public DateTime BenefitStartDate;

        [MessageBodyMember(Order = 3)]
        public DateTime BenefitEndDate;
        
        [MessageBodyMember(Order = 4)]
        public string VlucCatCode;

        [MessageBodyMember(Order = 5)]
        public string VlusSubCatCode;

        [MessageBodyMember(Order = 6)]
        public decimal RemainingQuantity;

        [MessageBodyMember(Order = 7)]
        public string CreatedBy;
    }

}
