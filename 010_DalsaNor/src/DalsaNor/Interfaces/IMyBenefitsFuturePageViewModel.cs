namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the future benefits page.
    /// </summary>
    public interface IMyBenefitsFuturePageViewModel
    {
    }
}
