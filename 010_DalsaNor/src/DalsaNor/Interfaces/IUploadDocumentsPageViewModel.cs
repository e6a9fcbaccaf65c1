namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the upload documents page.
    /// </summary>
    public interface IUploadDocumentsPageViewModel
    {
    }
}
