namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the lessons page.
    /// </summary>
    public interface ILessonsPageViewModel
    {
    }
}
