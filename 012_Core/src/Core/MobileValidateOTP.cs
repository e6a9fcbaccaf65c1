/*
 * Mobile-layer subclass of DataObjects.ValidateOTP that adds no members.
 */
namespace Core
{
    public class MobileValidateOTP : DataObjects.ValidateOTP
    {
        public MobileValidateOTP()
        {
        }
    }
}
