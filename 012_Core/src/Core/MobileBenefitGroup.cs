
/*
 * Flattens up to three benefit entries into numbered property sets, each holding a tag, category,
 * unit, quantity and description as strings.
 */
namespace Core
{
    public class MobileBenefitGroup : WCCModel
    {
        /// <summary>
        /// The suffix 1, 2 or 3 marks the slot; every field is a string, so quantities are not
        /// parsed here.
        /// </summary>
        public string Tag1 { get; set; }
        public string BenefitCategory1 { get; set; }
        public string BenefitUnit1 { get; set; }
        public string BenefitQuantity1 { get; set; }
        public string BenefitDescription1 { get; set; }

        public string Tag2 { get; set; }
        public string BenefitCategory2 { get; set; }
        public string BenefitUnit2 { get; set; }
        public string BenefitQuantity2 { get; set; }
        public string BenefitDescription2 { get; set; }

        public string Tag3 { get; set; }
        public string BenefitCategory3 { get; set; }
        public string BenefitUnit3 { get; set; }
        public string BenefitQuantity3 { get; set; }
        public string BenefitDescription3 { get; set; }
    }
}
