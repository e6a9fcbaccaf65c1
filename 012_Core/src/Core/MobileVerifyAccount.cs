/*
 * Mobile-layer subclass of DataObjects.VerifyAccount that adds no members.
 */
namespace Core
{
    public class MobileVerifyAccount : DataObjects.VerifyAccount
    {
        public MobileVerifyAccount()
        {
        }
    }
}
