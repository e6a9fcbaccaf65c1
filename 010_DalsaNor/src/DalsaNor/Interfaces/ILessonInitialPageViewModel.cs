namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the lesson initial page.
    /// </summary>
    public interface ILessonInitialPageViewModel
    {
    }
}
