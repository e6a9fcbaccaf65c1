namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the login page.
    /// </summary>
    public interface ILoginPageViewModel
    {
    }
}
