namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the custom UPC scan overlay page.
    /// </summary>
    public interface ICustomUPCOverlayPageViewModel
    {
    }
}
