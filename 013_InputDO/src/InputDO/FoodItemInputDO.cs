/*
 * Adds category and subcategory strings to the inherited token fields.
 */
using System.ServiceModel;

namespace InputDO
{
    [MessageContract(IsWrapped = false)]
    public class FoodItemInputDO : TokenInputDO
    {
        [MessageBodyMember(Order = 1)]
        public string Category;

        [MessageBodyMember(Order = 2)]
        public string SubCategory;
    }
}
