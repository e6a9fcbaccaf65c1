using System;
using Core;

namespace Interfaces
{
    /// <summary>
    /// Platform Google sign-in. Login reports back through the callback with the signed-in user,
    /// or with a null user and a message when the sign-in did not succeed.
    /// </summary>
    public interface IGoogleManager
    {
        void Login(Action<MobileUser, string> onLoginComplete);
        void Logout();
    }
}
