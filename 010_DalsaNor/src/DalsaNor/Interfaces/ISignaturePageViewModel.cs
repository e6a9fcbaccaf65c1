namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the signature page.
    /// </summary>
    public interface ISignaturePageViewModel
    {
    }
}
