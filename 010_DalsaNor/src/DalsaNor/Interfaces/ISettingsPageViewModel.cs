namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the settings page.
    /// </summary>
    public interface ISettingsPageViewModel
    {
    }
}
