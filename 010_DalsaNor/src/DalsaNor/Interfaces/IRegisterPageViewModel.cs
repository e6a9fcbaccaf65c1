namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the register page.
    /// </summary>
    public interface IRegisterPageViewModel
    {
    }
}
