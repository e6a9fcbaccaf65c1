namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the documents page.
    /// </summary>
    public interface IDocumentsPageViewModel
    {
    }
}
