namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the add EBT account page.
    /// </summary>
    public interface IBaseAddEBTAccountPageViewModel
    {
    }
}
