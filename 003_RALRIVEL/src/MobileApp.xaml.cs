/*
 * Xamarin.Forms application for RALRIVEL that bootstraps itself once, keeps one static instance
 * and holds app-wide session flags. The first constructor call hooks Firebase token-refresh and
 * message events, runs the Bootstrapper with the current login flag, and then records itself as
 * the instance. Incoming push payloads are parsed on the main thread into a PushNotificationModel
 * and broadcast through MessagingCenter, on a channel chosen by login state. Changing IsLoggedIn
 * asks the Autofac bootstrapper to rebase the application for the new state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Bootstrapping;
using Config;
using Enums;
using Xamarin.Forms;
using Interfaces;
using Extensions;
using Newtonsoft.Json;
using Plugin.FirebasePushNotification;

namespace RALRIVEL
{
	public partial class MobileApp : Xamarin.Forms.Application
	{
		private static MobileApp _instance;

		public static Services.INavigator _navigation;
		string _baseURL;
		bool _IsLoggedIn;
		bool _isAlertShown;

		public static Bootstrapper _bootStraper;
		/// <summary>
		/// Set when the biometric sign-in prompt has been answered.
		/// </summary>
		public static bool IsBiometricAuthPageDismissed { get; set; }
		Page _rootpage;
		NavigationPage _rootNavigation;
		bool _isSocialLoginProcess;
		bool _isAppLoggingOut;
		/// <summary>
		/// Returns the recorded instance, or builds a new one when none exists; that object's
		/// constructor does the setup and stores itself, so the first call here also starts
		/// bootstrapping.
		/// </summary>
		internal static MobileApp Instance()
		{
			if (_instance == null)
			{
				return new MobileApp();
			}
			return _instance;
		}
		public MobileApp()
		{
			// Event hooks and bootstrapping happen only for the first MobileApp created, and
			// _instance is assigned only after Run() returns.
			if (_instance == null)
			{
				InitializeComponent();
				CrossFirebasePushNotification.Current.OnTokenRefresh += Curent_OnTokenrefresh;
				CrossFirebasePushNotification.Current.OnNotificationReceived += Current_OnNotificationReceived;

				// Nothing has set _IsLoggedIn yet, so the bootstrapper is started with false.
				new Bootstrapper(this, IsLoggedIn).Run();
				_instance = this;
			}
		}

		private void Curent_OnTokenrefresh(object source, FirebasePushNotificationTokenEventArgs e)
		{
			// The same token is stored under two property keys, then the property dictionary is
			// persisted.
			Current.Properties["user.PushToken"] = e.Token;
			Current.Properties["Fcmtocken"] = e.Token;
			Current.SavePropertiesAsync();
		}
		private async void Current_OnNotificationReceived(object source, FirebasePushNotificationDataEventArgs e)
		{
			string title = string.Empty;
			string body = string.Empty;
			string icon = string.Empty;
			string action = string.Empty;
			try
			{
				global::Extensions.CameraLog.logInfo += " ON CURRENTNOTIFICATION ";
				var parameters = string.Empty;
				foreach (var data in e.Data)
				{
					parameters += $"{data.Key} : {data.Value} | ";
				}

				// Parsing and dispatch run on the main thread; the returned task is awaited, so
				// errors raised inside also reach the catch below.
				await Device.InvokeOnMainThreadAsync(async () =>
				{
					// iOS payloads carry title and body under the nested aps.alert keys, other
					// platforms under plain title and body.
					if (e.Data.TryGetValue((Device.RuntimePlatform == Device.iOS) ? "aps.alert.title" : "title", out object valueTitle))
					{
						title = $"{valueTitle}";
					}
					if (e.Data.TryGetValue((Device.RuntimePlatform == Device.iOS) ? "aps.alert.body" : "body", out object valueBody))
					{
						body = $"{valueBody}";
					}
					if (e.Data.TryGetValue("pushIcon", out object valueIcon))
					{
						icon = $"{valueIcon}";
					}

					if (e.Data.TryGetValue("pushAction", out object valueAction))
					{
						action = $"{valueAction}";
					}
					// Without a pushAction, the action comes from English or Spanish words in the
					// body, tested in order; e.g. "Tu cita es mañana" gives "appointment", and a
					// body containing both "benefits" and "cita" gives "benefit".
					if (string.IsNullOrEmpty(action))
					{
						if (body.Contains("benefits") || body.Contains("beneficios"))
							action = "benefit";
						else if (body.Contains("appointment") || body.Contains("cita"))
							action = "appointment";
						else
							action = "notification";
					}
					bool checkIsLoggedIn = false;
					// The stored "isLoggedIn" property counts only when it is the string "1"; a
					// non-string value makes the cast throw into the catch below.
					if (Application.Current.Properties.ContainsKey("isLoggedIn"))
					{
						checkIsLoggedIn = (string)Application.Current.Properties["isLoggedIn"] == "1";
					}
					// Payloads with neither a title nor a body send no message.
					if (!string.IsNullOrEmpty(body) || !string.IsNullOrEmpty(title))
					{
						var message = body;
						IAppContext appContext = DependencyService.Get<IAppContext>();

						// Either login flag is enough; logged-in users get "PushNotification",
						// everyone else "BasePushNotification", both with the same model.
						if (checkIsLoggedIn || appContext.IsLoggedIn)
						{
							PushNotificationModel data = new PushNotificationModel(title, body, icon, action);
							MessagingCenter.Send("PushNotification", "PushNotification", data);
						}
						else
						{
							PushNotificationModel data = new PushNotificationModel(title, body, icon, action);
							MessagingCenter.Send("BasePushNotification", "BasePushNotification", data);
						}
					}
				});
			}
			catch (Exception ex)
			{
				// Failures become a "DebugPush" message with the exception text instead of
				// escaping the async void handler.
				MessagingCenter.Send("DebugPush", "DebugPush", "Exception " + ex.Message);
			}
		}
		protected override void OnSleep()
		{
			base.OnSleep();

			// Marks the shared configuration as having gone to the background.
			IConfiguration _configuration = DependencyService.Get<IConfiguration>();
			_configuration.IsAppEnteringFromBackground = true;
		}
		protected override void OnResume()
		{
			base.OnResume();


		}
		protected override void OnStart()
		{
			// Handle when your app starts

			Xamarin.Essentials.VersionTracking.Track();
			// Starts App Center with Analytics and Crashes after version tracking and before the
			// base start logic.
			Microsoft.AppCenter.AppCenter.Start("android={Your Android App secret here};" +
				"uwp={Your UWP App secret here};" +
				"ios={Your iOS App secret here}", typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Microsoft.AppCenter.Crashes.Crashes));

			base.OnStart();
		}

		public string BaseURL
		{
			get
			{
				return _baseURL;
			}
			set
			{
				if (_baseURL != value)
				{
					_baseURL = value;
				}
			}
		}
		public bool IsLoggedIn
		{
			get
			{
				return _IsLoggedIn;
			}
			set
			{
				// Only a real change calls RebaseApplication; the cast requires
				// Bootstrapper.Instance() to be an AutofacBootstrapper.
				if (_IsLoggedIn != value)
				{
					_IsLoggedIn = value;
					((AutofacBootstrapper)Bootstrapper.Instance()).RebaseApplication(_IsLoggedIn);
				}
			}
		}
		public bool IsAlertShown
		{
			get
			{
				return _isAlertShown;
			}
			set
			{
				if (_isAlertShown != value)
				{
					_isAlertShown = value;
				}
			}
		}

		/// <summary>
		/// Goes through Instance(), so reading this before any MobileApp exists creates and
		/// bootstraps one.
		/// </summary>
		public Xamarin.Forms.Application ApplicationInstance
		{
			get
			{
				return MobileApp.Instance();
			}
		}

		public Page RootPage
		{
			get
			{
				return _rootpage;
			}
			set
			{
				_rootpage = value;
			}
		}

		public NavigationPage RootNavigation
		{
			get
			{
				return _rootNavigation;
			}
			set
			{
				_rootNavigation = value;
			}
		}

		public bool IsSocialLoginProcess
		{
			get
			{
				return _isSocialLoginProcess;
			}
			set
			{
				_isSocialLoginProcess = value;
			}
		}

		public bool IsAppLoggingOut
		{
			get
			{
				return _isAppLoggingOut;
			}
			set
			{
				_isAppLoggingOut = value;
			}
		}
	}
}
