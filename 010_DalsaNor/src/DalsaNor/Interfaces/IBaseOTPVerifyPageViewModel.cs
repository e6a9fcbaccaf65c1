namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the one-time password verify page.
    /// </summary>
    public interface IBaseOTPVerifyPageViewModel
    {
    }
}
