namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the stores page.
    /// </summary>
    public interface IStoresPageViewModel
    {
    }
}
