/*
 * Apple sign-in contract: SignInAsync returns the account model asynchronously, and Callback takes
 * a URL and returns a bool.
 */
using System.Threading.Tasks;

namespace DalsaNor.Interfaces
{
    public interface IAppleSignIn
    {
        bool Callback(string url);
        Task<Extensions.AppleAccountModel> SignInAsync();
    }
}
