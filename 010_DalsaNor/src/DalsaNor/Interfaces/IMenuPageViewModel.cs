namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the menu page.
    /// </summary>
    public interface IMenuPageViewModel
    {
    }
}
