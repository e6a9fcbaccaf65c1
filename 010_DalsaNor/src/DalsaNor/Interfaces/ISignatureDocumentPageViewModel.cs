namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the signature document page.
    /// </summary>
    public interface ISignatureDocumentPageViewModel
    {
    }
}
