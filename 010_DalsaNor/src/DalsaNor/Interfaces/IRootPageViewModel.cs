namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the root (master-detail) page.
    /// </summary>
    public interface IRootPageViewModel
    {
    }
}
