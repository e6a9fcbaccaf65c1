namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the appointments page.
    /// </summary>
    public interface IMyAppointmentsPageViewModel
    {
    }
}
