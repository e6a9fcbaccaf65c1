namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the manage EBT accounts page.
    /// </summary>
    public interface IBaseManageEBTAccountPageViewModel
    {
    }
}
