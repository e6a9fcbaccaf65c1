namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the change password page.
    /// </summary>
    public interface IChangePasswordPageViewModel
    {
    }
}
