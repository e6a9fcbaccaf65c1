namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the broadcast messages (notifications) page.
    /// </summary>
    public interface IBroadcastMessagesPageViewModel
    {
    }
}
