namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the submit document page.
    /// </summary>
    public interface ISubmitDocumentPageViewModel
    {
    }
}
