namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the current benefits page.
    /// </summary>
    public interface IMyBenefitsPageViewModel
    {
    }
}
