namespace DalsaNor.Interfaces
{
    /// <summary>
    /// View model of the edit card nickname page.
    /// </summary>
    public interface IEditNicknamePageViewModel
    {
    }
}
