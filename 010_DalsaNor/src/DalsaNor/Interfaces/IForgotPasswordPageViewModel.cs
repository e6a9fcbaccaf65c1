namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the forgot password page.
    /// </summary>
    public interface IForgotPasswordPageViewModel
    {
    }
}
