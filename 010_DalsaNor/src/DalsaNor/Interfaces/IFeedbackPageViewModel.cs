namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the feedback page.
    /// </summary>
    public interface IFeedbackPageViewModel
    {
    }
}
