using System;
using Android.App;
using Android.Content;
using Android.Gms.Auth.Api.SignIn;
using Core;
using Interfaces;
using Plugin.GoogleClient;
using Xamarin.Forms;

[assembly: Dependency(typeof(BralaNia.Extensions.GoogleManager))]
namespace BralaNia.Extensions
{
    /// <summary>
    /// Google sign-in on Android. Login starts Google's sign-in activity with request code 1;
    /// MainActivity.OnActivityResult hands its result to OnAuthCompleted, which reports the signed-in
    /// user, or a null user and a message, to the callback Login was given.
    /// </summary>
    public class GoogleManager : Java.Lang.Object, IGoogleManager
    {
        public const int SignInRequestCode = 1;

        public static GoogleManager Instance { get; private set; }

        private Action<MobileUser, string> _onLoginComplete;

        public GoogleManager()
        {
            Instance = this;
        }

        public void Login(Action<MobileUser, string> onLoginComplete)
        {
            _onLoginComplete = onLoginComplete;
            Activity activity = GoogleClientManager.CurrentActivity;
            activity.StartActivityForResult(new Intent("com.google.android.gms.auth.GOOGLE_SIGN_IN"), SignInRequestCode);
        }

        public void Logout()
        {
            _onLoginComplete = null;
        }

        /// <summary>
        /// A successful result carries the Google account, whose e-mail becomes the user's e-mail,
        /// user name and ID.
        /// </summary>
        public void OnAuthCompleted(GoogleSignInResult result)
        {
            var onLoginComplete = _onLoginComplete;
            if (onLoginComplete == null)
            {
                return;
            }

            if (result != null && result.IsSuccess)
            {
                GoogleSignInAccount account = result.SignInAccount;
                var user = new MobileUser
                {
                    Email = account.Email,
                    UserName = account.Email,
                    UserID = account.Email,
                    FirstName = account.DisplayName
                };
                onLoginComplete(user, "Success");
            }
            else
            {
                onLoginComplete(null, "Google sign-in did not complete");
            }
        }
    }
}
