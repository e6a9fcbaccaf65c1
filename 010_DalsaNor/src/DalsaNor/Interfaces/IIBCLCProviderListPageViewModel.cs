namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the IBCLC provider list page.
    /// </summary>
    public interface IIBCLCProviderListPageViewModel
    {
    }
}
