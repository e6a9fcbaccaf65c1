namespace Extensions
{
    /// <summary>
    /// The account that IAppleSignIn.SignInAsync hands back after a sign-in with Apple. The app
    /// reads none of its members yet, so it declares none.
    /// </summary>
    public class AppleAccountModel
    {
    }
}
