/*
 * Login flow contract with one call that shows the main page and one that logs out.
 */
namespace DalsaNor.Interfaces
{
    public interface ILoginManager
    {
        void ShowMainPage();
        void Logout();
    }
}
