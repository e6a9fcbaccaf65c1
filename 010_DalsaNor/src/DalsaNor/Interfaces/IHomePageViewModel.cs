namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the home page.
    /// </summary>
    public interface IHomePageViewModel
    {
    }
}
