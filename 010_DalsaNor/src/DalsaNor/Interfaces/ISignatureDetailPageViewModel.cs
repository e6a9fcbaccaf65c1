namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the signature detail page.
    /// </summary>
    public interface ISignatureDetailPageViewModel
    {
    }
}
