namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the resources pages.
    /// </summary>
    public interface IWICResourcesPageViewModel
    {
    }
}
