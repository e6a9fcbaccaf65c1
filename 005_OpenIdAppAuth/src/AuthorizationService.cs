/*
 * Managed classes are registered under the net/openid/appauth Java names, each with
 * DoNotGenerateAcw, so no Android callable wrapper is generated for them. Nothing here calls into
 * Java. The configuration and the state keep what their constructors are given. Both async calls
 * hand back tasks that are already faulted, so awaiting them throws at once, with no network round
 * trip.
 */
using System;
using System.Threading.Tasks;
using Android.Runtime;

namespace OpenId.AppAuth
{
	/// <summary>
	/// The rest of the AppAuth binding that the login renderer and the bound classes name. The
	/// stand-in device has no Java AppAuth library and no authorization server: fetching a
	/// discovery document or registering a client fails with AuthorizationException, so nobody is
	/// signed in through it.
	/// </summary>
	[Register("net/openid/appauth/AuthorizationServiceConfiguration", DoNotGenerateAcw = true)]
	public class AuthorizationServiceConfiguration : Java.Lang.Object
	{
		public AuthorizationServiceConfiguration(Android.Net.Uri authorizationEndpoint, Android.Net.Uri tokenEndpoint, Android.Net.Uri registrationEndpoint)
		{
			AuthorizationEndpoint = authorizationEndpoint;
			TokenEndpoint = tokenEndpoint;
			RegistrationEndpoint = registrationEndpoint;
		}

		/// <summary>
		/// The binding runtime uses this (IntPtr, JniHandleOwnership) constructor to wrap an
		/// existing Java object; transfer says who owns the handle.
		/// </summary>
		protected AuthorizationServiceConfiguration(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public Android.Net.Uri AuthorizationEndpoint { get; }
		public Android.Net.Uri TokenEndpoint { get; }
		public Android.Net.Uri RegistrationEndpoint { get; }

		public static Task<AuthorizationServiceConfiguration> FetchFromUrlAsync(Android.Net.Uri openIdConnectDiscoveryUri)
		{
			// Task.FromException gives a completed, faulted task. The URI's text is only appended
			// to the message.
			return Task.FromException<AuthorizationServiceConfiguration>(new AuthorizationException("No discovery document: " + openIdConnectDiscoveryUri));
		}
	}

	[Register("net/openid/appauth/AuthorizationService", DoNotGenerateAcw = true)]
	public class AuthorizationService : Java.Lang.Object
	{
		public AuthorizationService(Android.Content.Context context)
		{
		}

		public Task<RegistrationResponse> PerformRegistrationRequestAsync(RegistrationRequest request)
		{
			return Task.FromException<RegistrationResponse>(new AuthorizationException("No registration endpoint answers"));
		}
	}

	[Register("net/openid/appauth/AuthState", DoNotGenerateAcw = true)]
	public class AuthState : Java.Lang.Object
	{
		public AuthState()
		{
		}

		public AuthState(RegistrationResponse regResponse)
		{
			LastRegistrationResponse = regResponse;
		}

		/// <summary>
		/// Stays null after the parameterless constructor; only the constructor that takes a
		/// RegistrationResponse sets it.
		/// </summary>
		public RegistrationResponse LastRegistrationResponse { get; }
	}

	[Register("net/openid/appauth/TokenRequest", DoNotGenerateAcw = true)]
	public class TokenRequest : Java.Lang.Object
	{
		protected TokenRequest(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}

	[Register("net/openid/appauth/AuthorizationException", DoNotGenerateAcw = true)]
	public class AuthorizationException : Java.Lang.Exception
	{
		public AuthorizationException(string message) : base(message)
		{
		}
	}
}
