/*
 * Wrapped message with further household details: referral program, disability code, family size,
 * voter registration code, language code and migrant, homeless and translator flags. Every value,
 * the flags and FamilySize included, is a string, unlike the integer FamilySize in
 * IncomeGuidelineInputDO.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract]
    public class OtherFamilyInfoInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string ProgramReferredFrom;

        [MessageBodyMember(Order = 2)]
        public string DisabilityCode;

        [MessageBodyMember(Order = 3)]
        public string FamilySize;

        [MessageBodyMember(Order = 4)]
        public string VoterRegistrationCode;

        [MessageBodyMember(Order = 5)]
        public string MigrantFlag;

        [MessageBodyMember(Order = 6)]
        public string MainLanguageCode;

        [MessageBodyMember(Order = 7)]
        public string HomelessFlag;

        [MessageBodyMember(Order = 8)]
        public string TranslatorRequiredFlag;
    }
}
