namespace Core
{
    /// <summary>
    /// Mobile-side subtype of AddAccount, the reply of the AddAccount request; adds no members of
    /// its own.
    /// </summary>
    public class MobileAddAccount : DataObjects.AddAccount
    {
    }
}
