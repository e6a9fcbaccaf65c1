namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the UPC scan page.
    /// </summary>
    public interface IUPCScanPageViewModel
    {
    }
}
