namespace Enums
{
	/// <summary>
	/// Account type the service returns in MobileUser.RALRIVELAccountType: 0 is an enrollee who
	/// signs in with a Family ID.
	/// </summary>
	public enum RALRIVEL_UserAccountType
	{
		ENROLLEE = 0
	}
}
