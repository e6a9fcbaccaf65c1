/*
 * Android renderer for the gradient login page. It reads Google OpenID settings from the
 * IConfiguration service into static fields, wires the page's sign-in and sign-out events to
 * handlers, and creates an AppAuth AuthorizationService on first attach. Google sign-in goes
 * through IGoogleManager and publishes the resulting MobileUser over MessagingCenter. Facebook and
 * Twitter sign-in only publish a failed SocialProcess plus a maintenance notice. Each sign-out
 * only sends a logout message for subscribers to act on.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Core;
using Enums;
using Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Xaml;

using Xamarin.Auth;
using System.Net;
using OpenId.AppAuth;
using Newtonsoft.Json.Linq;
using Java.Net;
using Newtonsoft.Json;

[assembly: ExportRenderer(typeof(ExtendedViews.BaseLoginGradientContentPage), typeof(BralaNia.Renderers.NativeLoginGradientContentPageRenderer))]
namespace BralaNia.Renderers
{
    public class NativeLoginGradientContentPageRenderer : PageRenderer
    {
        private IGoogleManager _googleManager;
        private AuthorizationService authService;
        Android.Views.View view;
        /// <summary>
        /// These static fields are shared by every renderer instance and are overwritten from
        /// configuration on each element change. ClientId can also be replaced by a dynamic
        /// registration.
        /// </summary>
        private static string DiscoveryEndpoint = "";
        private static string ClientId = "";
        private static string RedirectUri = "";

       
        /// <summary>
        /// Holds the page cast from NewElement. Its events are what the handlers below are attached
        /// to.
        /// </summary>
        protected ExtendedViews.BaseLoginGradientContentPage p;

        LinearGradient baseGradient;
        Canvas baseCanvas;

        /// <summary>
        /// These three endpoints are used only when DiscoveryEndpoint is null, to build the service
        /// configuration by hand.
        /// </summary>
        private static string AuthEndpoint = null;
        private static string TokenEndpoint = null;
        private static string RegistrationEndpoint = null;

        Xamarin.Forms.Color StartColor { get; set; }
        Xamarin.Forms.Color EndColor { get; set; }


        public NativeLoginGradientContentPageRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// The whole body runs inside a try block whose catch is empty. Any failure, such as a
        /// missing IConfiguration or a null NewElement reaching the event wiring, ends the method
        /// silently and leaves later steps undone.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
        {
            try
            {


                IConfiguration config = Xamarin.Forms.DependencyService.Get<IConfiguration>();
                DiscoveryEndpoint = config.GoogleDiscoveryEndPoint;
                ClientId = config.GoogleAndroidClientID;
                RedirectUri = config.GoogleAndroidRedirectUri;
               
                _googleManager = Xamarin.Forms.DependencyService.Get<IGoogleManager>();

                base.OnElementChanged(e);

                p = (ExtendedViews.BaseLoginGradientContentPage)e.NewElement;

                // Removing each handler before adding it keeps it attached only once when the same
                // page is set again. Removing a handler that is not attached does nothing.
                p.OnFacebookSignIn -= OnFacebookSignIn;
                p.OnGoogleSignIn -= OnGoogleSignIn;
                p.OnGoogleSignout -= OnGoogleSignOut;
                p.OnTwitterSignIn -= OnTwitterSignIn;
                p.OnTwitterSignout -= OnTwitterSignOut;

                p.OnFacebookSignIn += OnFacebookSignIn;
                p.OnGoogleSignIn += OnGoogleSignIn;
                p.OnGoogleSignout += OnGoogleSignOut;
                p.OnTwitterSignIn += OnTwitterSignIn;
                p.OnTwitterSignout += OnTwitterSignOut;

                var context = Xamarin.Forms.Forms.Context;
                
                // Runs before the early return, so the subclass hook also runs when the element is
                // swapped or removed.
                baseInitialization();

                // The authorization service is created only on first attach, when there is no old
                // element and Element is set.
                if (e.OldElement != null || Element == null)
                {
                    return;
                }

                Activity activity = Context as Activity;
                authService = new AuthorizationService(activity);
            }
            catch (System.Exception eee)
            {

            }
        }

        
        /// <summary>
        /// Empty virtual hook that subclasses override to add their own setup during
        /// OnElementChanged.
        /// </summary>
        public virtual void baseInitialization()
        {
        }

        private void MakeAuthRequest(AuthorizationServiceConfiguration serviceConfig, AuthState authState)
        {
        }

        /// <summary>
        /// Registers a client with the redirect URI and client_secret_basic authentication. On a
        /// non-null response it stores the returned client id in the shared static field and
        /// continues with an AuthState built from that response. Only AuthorizationException is
        /// caught.
        /// </summary>
        private async void MakeRegistrationRequest(AuthorizationServiceConfiguration serviceConfig)
        {
            RegistrationRequest request = new RegistrationRequest.Builder(serviceConfig, new List<Android.Net.Uri>() { Android.Net.Uri.Parse(RedirectUri) })
                .SetTokenEndpointAuthenticationMethod("client_secret_basic")
                .Build();

            System.Console.WriteLine("Making registration request to " + serviceConfig.RegistrationEndpoint);
            try
            {
                RegistrationResponse response = await authService.PerformRegistrationRequestAsync(request);

                System.Console.WriteLine("Registration request complete");
                if (response != null)
                {

                    ClientId = response.ClientId;
                    System.Console.WriteLine("Registration request complete successfully");
                    this.MakeAuthRequest(response.Request.Configuration, new AuthState(response));
                }
            }
            catch (AuthorizationException ex)
            {
                System.Console.WriteLine("Registration request had an error: " + ex);
            }

        }

        protected override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);
        }

        /// <summary>
        /// The sender must be a Button, or the cast throws. A button labelled "FacebookSignIn"
        /// starts login, and any other label sends FBLogout.
        /// </summary>
        public void OnFacebookSignIn(object sender, EventArgs args)
        {
            if (((Button)sender).Text.Equals("FacebookSignIn"))
            {
                LoginToFacebook(true);
            }
            else
                MessagingCenter.Send<string, string>("FBLogout", "FBLogout", "");
        }

        private async void LoginToGoogle(bool allowCancel)
        {
            // Login is asynchronous; the manager reports back through OnLoginComplete.
            _googleManager.Login(OnLoginComplete);
        }

        /// <summary>
        /// A null user only publishes SocialProcess false. A user with an email publishes
        /// SocialProcess true and then the user under "GoogleUser". A user without an email
        /// publishes SocialProcess false and then the user under SocialProcessFail.
        /// </summary>
        void OnLoginComplete(MobileUser googleUser, string message)
        {
            if (googleUser != null)
            {
                MobileUser theUser = new MobileUser();

                theUser = googleUser;
                // Tags the user as a Google login before it is published, so subscribers can tell
                // which provider produced it.
                theUser.UserLoginType = UserLoginType.GOOGLE;

                // Signs out of the Google manager as soon as a user arrives. The received user
                // object is still read and published below.
                _googleManager.Logout();

                if (!string.IsNullOrEmpty(googleUser.Email))
                {
                    MessagingCenter.Send<string, bool>("SocialProcess", "SocialProcess", true);

                    if (!string.IsNullOrEmpty(googleUser.Email))
                    {
                        // The email becomes the user name and the user id as well, so all three
                        // fields carry the same value.
                        theUser.Email = googleUser.Email;
                        theUser.UserName = googleUser.Email;
                        theUser.UserID = googleUser.Email;
                    }
                    else
                    {
                        theUser.Email = googleUser.Email;
                        theUser.UserName = googleUser.Email;
                        theUser.UserID = googleUser.Email;
                    }

                    MessagingCenter.Send<string, MobileUser>("GoogleLogin", "GoogleUser", theUser);
                }
                else
                {
                    MessagingCenter.Send<string, bool>("SocialProcess", "SocialProcess", false);

                    MessagingCenter.Send<string, MobileUser>("SocialProcessFail", "SocialProcessFail", theUser);
                }
            }
            else
            {
                MessagingCenter.Send<string, bool>("SocialProcess", "SocialProcess", false);
            }
        }

        /// <summary>
        /// Fetches the AppAuth configuration from the discovery document when DiscoveryEndpoint is
        /// not null. Otherwise it builds the configuration from the three static endpoints. A null
        /// ClientId triggers dynamic registration first; otherwise it goes straight to the auth
        /// request. Only AuthorizationException is caught here.
        /// </summary>
        private async Task NewMethod()
        {
            System.Console.WriteLine("initiating google auth...");
            try
            {
                AuthorizationServiceConfiguration serviceConfiguration;

                if (DiscoveryEndpoint != null)
                {
                    serviceConfiguration = await AuthorizationServiceConfiguration.FetchFromUrlAsync(Android.Net.Uri.Parse(DiscoveryEndpoint));
                }
                else
                {
                    serviceConfiguration = new AuthorizationServiceConfiguration(Android.Net.Uri.Parse(AuthEndpoint), Android.Net.Uri.Parse(TokenEndpoint), Android.Net.Uri.Parse(RegistrationEndpoint));
                }

                System.Console.WriteLine("configuration retrieved, proceeding");

                if (ClientId == null)
                {
                    // dynamically register a client if none is provided by configuration
                    this.MakeRegistrationRequest(serviceConfiguration);
                }
                else
                {
                    this.MakeAuthRequest(serviceConfiguration, new AuthState());
                }
            }
            catch (AuthorizationException ex)
            {
                System.Console.WriteLine("Failed to retrieve configuration:" + ex);
            }
        }

        /// <summary>
        /// Sends a signed OAuth1 GET for the account's credentials, asking for the email and
        /// skipping the status. Awaiting the ContinueWith task ensures strResultData holds the JSON
        /// before it is returned. An exception in the continuation, including t.Result on a faulted
        /// request, surfaces at the await.
        /// </summary>
        private async Task<string> GetTwitterData(Account loggedinAccount)
        {
            string strResultData = null;

            var result = new Dictionary<string, string>();

            result.Add("include_email", "true");
            result.Add("skip_status", "true");

            var request = new OAuth1Request("GET", new System.Uri("https://api.twitter.com/1.1/account/verify_credentials.json "), result, loggedinAccount);

            await request.GetResponseAsync()
              .ContinueWith(t =>
              {
                  var json = t.Result.GetResponseText();
                  System.Console.WriteLine("Result Text: " + json);
                  // JObject.Parse throws on non-JSON text, and reading a missing
                  // "profile_image_url" yields null before the URL is built.
                  var imageUrl = new URL((string)JObject.Parse(json)["profile_image_url"]);
                  strResultData = json;


              }
              );

            return strResultData;
        }

        /// <summary>
        /// Performs no login: it reports a failed social process and names "Twitter" in the
        /// maintenance message.
        /// </summary>
        private void LoginToTwitter(bool allowCancel)
        {
            MessagingCenter.Send<string, bool>("SocialProcess", "SocialProcess", false);

            MessagingCenter.Send<string, string>("SocialProcessMaintanance", "SocialProcessMaintanance", "Twitter");
        }

        /// <summary>
        /// Returns the downloaded text. Any exception is turned into the literal string
        /// "Exception", so callers must compare against that value instead of catching. The
        /// WebClient is disposed by the using block either way.
        /// </summary>
        private async Task<string> fnDownloadString(string strUri)
        {
            using (System.Net.WebClient webclient = new System.Net.WebClient())
            {
                try
                {

                    string webPage =await webclient.DownloadStringTaskAsync(new System.Uri(strUri));
                    
                    System.Console.WriteLine(@webPage);
                    return webPage;
                }
                catch (System.Exception ex)
                {
                    return "Exception";
                }
            }
        }

        /// <summary>
        /// Performs no login: it reports a failed social process and names "Facebook" in the
        /// maintenance message.
        /// </summary>
        private void LoginToFacebook(bool allowCancel)
        {
            MessagingCenter.Send<string, bool>("SocialProcess", "SocialProcess", false);

            MessagingCenter.Send<string, string>("SocialProcessMaintanance", "SocialProcessMaintanance", "Facebook");
        }



        public void OnGoogleSignIn(object sender, EventArgs args)
        {
            LoginToGoogle(true);
        }

        public void OnGoogleSignOut(object sender, EventArgs args)
        {
            // Sends GoogleLogout with an empty payload; the actual sign-out is left to whichever
            // subscriber receives it.
            MessagingCenter.Send<string, string>("GoogleLogout", "GoogleLogout", "");
        }

        public void OnTwitterSignIn(object sender, EventArgs args)
        {
            LoginToTwitter(true);
        }

        public void OnTwitterSignOut(object sender, EventArgs args)
        {
            // Sends TwitterLogout with an empty payload for subscribers to act on.
            MessagingCenter.Send<string, string>("TwitterLogout", "TwitterLogout", "");
        }
    }
}
