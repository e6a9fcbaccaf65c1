namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the approved brands (APL) benefit page.
    /// </summary>
    public interface IMyBenefitsAPLBrandPageViewModel
    {
    }
}
