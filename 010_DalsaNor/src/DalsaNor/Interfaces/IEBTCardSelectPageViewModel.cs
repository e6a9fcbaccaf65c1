namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the EBT card select page.
    /// </summary>
    public interface IEBTCardSelectPageViewModel
    {
    }
}
