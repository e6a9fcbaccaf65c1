namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the IBCLC terms and conditions page.
    /// </summary>
    public interface IIBCLCTermsAndConditionsPageViewModel
    {
    }
}
