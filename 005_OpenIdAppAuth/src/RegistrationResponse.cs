/*
 * Exposes the Java class net/openid/appauth/RegistrationResponse to managed code through JNI. Each
 * property reads or writes a Java instance field through a field ID, and each method invokes a
 * Java method through a method ID; both kinds of ID are looked up on first use and cached.
 * Returned references are wrapped as managed peers, and temporary local references are deleted
 * once the call is done. The static FromJson and JsonDeserialize overloads obtain instances from a
 * string or a JSONObject. The nested Builder forwards chainable setters to the Java builder and
 * returns a wrapper from Build, and the nested MissingArgumentException wraps a Java exception
 * that carries a field name.
 */
using System;
using Android.Runtime;

namespace OpenId.AppAuth
{
	/// <summary>
	/// Registers this managed class as the peer of the Java class at that path. DoNotGenerateAcw
	/// keeps the Android build from creating a Java wrapper class for it, so its instances are Java
	/// objects that reach managed code through the IntPtr constructor below.
	/// </summary>
	[global::Android.Runtime.Register ("net/openid/appauth/RegistrationResponse", DoNotGenerateAcw=true)]
	public class RegistrationResponse : global::Java.Lang.Object {
		/// <summary>
		/// Field IDs for the Java instance fields behind the properties below. Each one stays
		/// IntPtr.Zero until the first get or set of its property fills it from GetFieldID, and is
		/// reused after that.
		/// </summary>
		static IntPtr additionalParameters_jfieldId;
		static IntPtr clientId_jfieldId;
		static IntPtr clientIdIssuedAt_jfieldId;
		static IntPtr clientSecret_jfieldId;
		static IntPtr clientSecretExpiresAt_jfieldId;
		static IntPtr registrationAccessToken_jfieldId;
		static IntPtr registrationClientUri_jfieldId;
		static IntPtr request_jfieldId;
		static IntPtr tokenEndpointAuthMethod_jfieldId;

		/// <summary>
		/// Exposes the Java field of type java.util.Map as a non-generic IDictionary. The getter
		/// wraps the map reference through JavaDictionary, and the setter converts the managed
		/// dictionary into a Java map reference before storing it.
		/// </summary>
		[Register ("additionalParameters")]
		public global::System.Collections.IDictionary AdditionalParameters {
			get {
				// The descriptor Ljava/util/Map; must match the Java field's declared type exactly
				// or the lookup fails. Object fields always use the L...; form with slashes in the
				// class name.
				if (additionalParameters_jfieldId == IntPtr.Zero)
					additionalParameters_jfieldId = JNIEnv.GetFieldID (class_ref, "additionalParameters", "Ljava/util/Map;");
				// GetObjectField returns a new local reference. TransferLocalRef hands that
				// reference to the wrapper, which takes ownership of it, so no separate delete is
				// needed here.
				IntPtr __ret = JNIEnv.GetObjectField (Handle, additionalParameters_jfieldId);
				return global::Android.Runtime.JavaDictionary.FromJniHandle(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (additionalParameters_jfieldId == IntPtr.Zero)
					additionalParameters_jfieldId = JNIEnv.GetFieldID (class_ref, "additionalParameters", "Ljava/util/Map;");
				// ToLocalJniHandle creates a local reference to a Java map holding the value. The
				// finally block deletes it even when SetField throws, so repeated sets do not pile
				// up local references in the current JNI frame.
				IntPtr native_value = global::Android.Runtime.JavaDictionary.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, additionalParameters_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Reads and writes the Java String field clientId. Strings cross the boundary as copies:
		/// the getter builds a new managed string on each read, and the setter builds a new Java
		/// string from value.
		/// </summary>
		[Register ("clientId")]
		public string ClientId {
			get {
				if (clientId_jfieldId == IntPtr.Zero)
					clientId_jfieldId = JNIEnv.GetFieldID (class_ref, "clientId", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, clientId_jfieldId);
				// GetString copies the Java characters into a managed string and, because of
				// TransferLocalRef, deletes the local reference afterwards. A null Java field
				// comes back as null.
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (clientId_jfieldId == IntPtr.Zero)
					clientId_jfieldId = JNIEnv.GetFieldID (class_ref, "clientId", "Ljava/lang/String;");
				// NewString makes a local Java string reference from value. Deleting that local
				// reference in finally does not affect the field, which keeps the string reachable
				// on the Java side.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, clientId_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Uses the boxed Java type Long, with descriptor Ljava/lang/Long; rather than the
		/// primitive J. The field can therefore hold null, and the property returns a
		/// Java.Lang.Long wrapper instead of a C# long.
		/// </summary>
		[Register ("clientIdIssuedAt")]
		public global::Java.Lang.Long ClientIdIssuedAt {
			get {
				if (clientIdIssuedAt_jfieldId == IntPtr.Zero)
					clientIdIssuedAt_jfieldId = JNIEnv.GetFieldID (class_ref, "clientIdIssuedAt", "Ljava/lang/Long;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, clientIdIssuedAt_jfieldId);
				// GetObject maps the reference to a Java.Lang.Long wrapper. If the Java object
				// already has a managed peer, that peer is returned instead of a new wrapper.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Long>(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (clientIdIssuedAt_jfieldId == IntPtr.Zero)
					clientIdIssuedAt_jfieldId = JNIEnv.GetFieldID (class_ref, "clientIdIssuedAt", "Ljava/lang/Long;");
				// ToLocalJniHandle gives a fresh local reference to the boxed Long's Java object,
				// which is released in finally after the field write.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, clientIdIssuedAt_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Follows the same String-field pattern as ClientId, applied to the clientSecret field
		/// with its own cached field ID.
		/// </summary>
		[Register ("clientSecret")]
		public string ClientSecret {
			get {
				if (clientSecret_jfieldId == IntPtr.Zero)
					clientSecret_jfieldId = JNIEnv.GetFieldID (class_ref, "clientSecret", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, clientSecret_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (clientSecret_jfieldId == IntPtr.Zero)
					clientSecret_jfieldId = JNIEnv.GetFieldID (class_ref, "clientSecret", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, clientSecret_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Boxed Long, as in ClientIdIssuedAt. Here null stands for a Java null field, which is a
		/// different value from a Long holding 0.
		/// </summary>
		[Register ("clientSecretExpiresAt")]
		public global::Java.Lang.Long ClientSecretExpiresAt {
			get {
				if (clientSecretExpiresAt_jfieldId == IntPtr.Zero)
					clientSecretExpiresAt_jfieldId = JNIEnv.GetFieldID (class_ref, "clientSecretExpiresAt", "Ljava/lang/Long;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, clientSecretExpiresAt_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Long>(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (clientSecretExpiresAt_jfieldId == IntPtr.Zero)
					clientSecretExpiresAt_jfieldId = JNIEnv.GetFieldID (class_ref, "clientSecretExpiresAt", "Ljava/lang/Long;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, clientSecretExpiresAt_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Read-only and computed by the Java method hasClientSecretExpired. Nothing is cached on
		/// the managed side, so each read makes a new JNI call.
		/// </summary>
		public virtual bool HasClientSecretExpired {
			// The descriptor ()Z means no arguments and a boolean return. The third argument names
			// the handler method that lets a call coming from Java reach a managed override of
			// this property.
			[global::Android.Runtime.Register ("hasClientSecretExpired", "()Z", "GetHasClientSecretExpiredHandler")]
			get {
				if (id_hasClientSecretExpired == IntPtr.Zero)
					id_hasClientSecretExpired = JNIEnv.GetMethodID (class_ref, "hasClientSecretExpired", "()Z");
				// For a plain RegistrationResponse the call is dispatched virtually. Take a
				// managed subclass MyResponse that overrides this property: there GetType() is
				// MyResponse, not ThresholdType, so this class's Java method is called
				// nonvirtually, with its method ID looked up on each call. A virtual call would
				// route back into the managed override, and a base call inside that override would
				// recurse.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_hasClientSecretExpired);
				else
					return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "hasClientSecretExpired", "()Z"));
			}
		}

		/// <summary>
		/// Follows the String-field pattern of ClientId, applied to the registrationAccessToken
		/// field.
		/// </summary>
		[Register ("registrationAccessToken")]
		public string RegistrationAccessToken {
			get {
				if (registrationAccessToken_jfieldId == IntPtr.Zero)
					registrationAccessToken_jfieldId = JNIEnv.GetFieldID (class_ref, "registrationAccessToken", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, registrationAccessToken_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (registrationAccessToken_jfieldId == IntPtr.Zero)
					registrationAccessToken_jfieldId = JNIEnv.GetFieldID (class_ref, "registrationAccessToken", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, registrationAccessToken_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Object field of type android.net.Uri, wrapped as Android.Net.Uri. It uses the same
		/// local-reference handling as the other object fields: ownership is transferred on read,
		/// and the reference is deleted after the write.
		/// </summary>
		[Register ("registrationClientUri")]
		public global::Android.Net.Uri RegistrationClientUri {
			get {
				if (registrationClientUri_jfieldId == IntPtr.Zero)
					registrationClientUri_jfieldId = JNIEnv.GetFieldID (class_ref, "registrationClientUri", "Landroid/net/Uri;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, registrationClientUri_jfieldId);
				return global::Java.Lang.Object.GetObject<global::Android.Net.Uri>(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (registrationClientUri_jfieldId == IntPtr.Zero)
					registrationClientUri_jfieldId = JNIEnv.GetFieldID (class_ref, "registrationClientUri", "Landroid/net/Uri;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, registrationClientUri_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Maps the Java request field to a RegistrationRequest peer on read. On write it stores
		/// the handle of the given wrapper in the field.
		/// </summary>
		[Register ("request")]
		public global::OpenId.AppAuth.RegistrationRequest Request {
			get {
				if (request_jfieldId == IntPtr.Zero)
					request_jfieldId = JNIEnv.GetFieldID (class_ref, "request", "Lnet/openid/appauth/RegistrationRequest;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, request_jfieldId);
				return global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationRequest>(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (request_jfieldId == IntPtr.Zero)
					request_jfieldId = JNIEnv.GetFieldID (class_ref, "request", "Lnet/openid/appauth/RegistrationRequest;");
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, request_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Follows the String-field pattern of ClientId, applied to the tokenEndpointAuthMethod
		/// field.
		/// </summary>
		[Register ("tokenEndpointAuthMethod")]
		public string TokenEndpointAuthMethod {
			get {
				if (tokenEndpointAuthMethod_jfieldId == IntPtr.Zero)
					tokenEndpointAuthMethod_jfieldId = JNIEnv.GetFieldID (class_ref, "tokenEndpointAuthMethod", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, tokenEndpointAuthMethod_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (tokenEndpointAuthMethod_jfieldId == IntPtr.Zero)
					tokenEndpointAuthMethod_jfieldId = JNIEnv.GetFieldID (class_ref, "tokenEndpointAuthMethod", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, tokenEndpointAuthMethod_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		/// <summary>
		/// Cache slot for the reference to the Java class. FindClass fills it through the ref
		/// parameter on first use and returns the cached value on later calls.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every field, method and constructor lookup in this class goes through this class
		/// reference. JNI class names use slashes, and the nested classes below use $ before their
		/// own names.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("net/openid/appauth/RegistrationResponse", ref java_class_handle);
			}
		}

		/// <summary>
		/// Members compare GetType() with ThresholdType to choose between a virtual and a
		/// nonvirtual Java call. ThresholdClass is the class used for the nonvirtual calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (RegistrationResponse); }
		}

		/// <summary>
		/// Wraps an existing Java reference. transfer tells this peer whether to take ownership of
		/// a local reference, as TransferLocalRef does in the getters above, or only to borrow it.
		/// This is the only constructor, so other code gets instances from FromJson,
		/// JsonDeserialize or Builder.Build.
		/// </summary>
		protected RegistrationResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Delegate for the hasClientSecretExpired connector. It is created on the first request
		/// and reused on every later one.
		/// </summary>
		static Delegate cb_hasClientSecretExpired;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on HasClientSecretExpired, so the runtime can find it
		/// when linking a Java subclass method to managed code. JNINativeWrapper wraps
		/// n_HasClientSecretExpired so that managed exceptions are handed back to Java at the
		/// boundary instead of unwinding through native frames.
		/// </summary>
		static Delegate GetHasClientSecretExpiredHandler ()
		{
			if (cb_hasClientSecretExpired == null)
				cb_hasClientSecretExpired = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasClientSecretExpired);
			return cb_hasClientSecretExpired;
		}

		/// <summary>
		/// Entry point for calls from Java. DoNotTransfer is used because the this reference
		/// belongs to the Java caller. The managed property is then read, so an override in a
		/// managed subclass is the code that runs.
		/// </summary>
		static bool n_HasClientSecretExpired (IntPtr jnienv, IntPtr native__this)
		{
			global::OpenId.AppAuth.RegistrationResponse __this = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasClientSecretExpired;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for hasClientSecretExpired, cached on the first read of the property. It is
		/// used only on the virtual call path.
		/// </summary>
		static IntPtr id_hasClientSecretExpired;

		/// <summary>
		/// Cache for the method ID of the static fromJson(RegistrationRequest, String). The long
		/// name encodes the parameter types so that it stays separate from the cache for the
		/// JSONObject overload.
		/// </summary>
		static IntPtr id_fromJson_Lnet_openid_appauth_RegistrationRequest_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse']/method[@name='fromJson' and count(parameter)=2 and parameter[1][@type='net.openid.appauth.RegistrationRequest'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("fromJson", "(Lnet/openid/appauth/RegistrationRequest;Ljava/lang/String;)Lnet/openid/appauth/RegistrationResponse;", "")]
		public static unsafe global::OpenId.AppAuth.RegistrationResponse FromJson (global::OpenId.AppAuth.RegistrationRequest request, string jsonStr)
		{
			// Uses GetStaticMethodID because fromJson is called on the class, not on an instance.
			// The full signature string selects the String overload among the Java fromJson
			// methods.
			if (id_fromJson_Lnet_openid_appauth_RegistrationRequest_Ljava_lang_String_ == IntPtr.Zero)
				id_fromJson_Lnet_openid_appauth_RegistrationRequest_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "fromJson", "(Lnet/openid/appauth/RegistrationRequest;Ljava/lang/String;)Lnet/openid/appauth/RegistrationResponse;");
			// jsonStr becomes a local reference to a Java string, which is deleted once the call
			// returns.
			IntPtr native_jsonStr = JNIEnv.NewString (jsonStr);
			// Two JValue slots on the stack, in Java parameter order: index 0 holds the request
			// and index 1 the string. JValue holds only the raw handle of the request peer.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (request);
			__args [1] = new JValue (native_jsonStr);
			// CallStaticObjectMethod returns a local reference to the resulting Java object.
			// GetObject wraps it and takes ownership through TransferLocalRef.
			global::OpenId.AppAuth.RegistrationResponse __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse> (JNIEnv.CallStaticObjectMethod  (class_ref, id_fromJson_Lnet_openid_appauth_RegistrationRequest_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_jsonStr);
			// The request's handle sits in __args only as a raw IntPtr. KeepAlive stops the
			// collector from finalizing the request wrapper, which would release its handle,
			// before the Java call has finished.
			GC.KeepAlive (request);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse']/method[@name='fromJson' and count(parameter)=2 and parameter[1][@type='net.openid.appauth.RegistrationRequest'] and parameter[2][@type='org.json.JSONObject']]"
		static IntPtr id_fromJson_Lnet_openid_appauth_RegistrationRequest_Lorg_json_JSONObject_;

		// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse']/method[@name='fromJson' and count(parameter)=2 and parameter[1][@type='net.openid.appauth.RegistrationRequest'] and parameter[2][@type='org.json.JSONObject']]"
		[global::Android.Runtime.Register ("fromJson", "(Lnet/openid/appauth/RegistrationRequest;Lorg/json/JSONObject;)Lnet/openid/appauth/RegistrationResponse;", "")]
		public static unsafe global::OpenId.AppAuth.RegistrationResponse FromJson (global::OpenId.AppAuth.RegistrationRequest request, global::Org.Json.JSONObject json)
		{
			// Caches the ID of the JSONObject overload of fromJson separately from the String
			// overload, because the two signatures resolve to different methods.
			if (id_fromJson_Lnet_openid_appauth_RegistrationRequest_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_fromJson_Lnet_openid_appauth_RegistrationRequest_Lorg_json_JSONObject_ = JNIEnv.GetStaticMethodID (class_ref, "fromJson", "(Lnet/openid/appauth/RegistrationRequest;Lorg/json/JSONObject;)Lnet/openid/appauth/RegistrationResponse;");
			// json is already a Java object, so no string conversion or delete is needed. Both
			// wrappers are passed by handle in parameter order.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (request);
			__args [1] = new JValue (json);
			global::OpenId.AppAuth.RegistrationResponse __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse> (JNIEnv.CallStaticObjectMethod  (class_ref, id_fromJson_Lnet_openid_appauth_RegistrationRequest_Lorg_json_JSONObject_, __args), JniHandleOwnership.TransferLocalRef);
			// Keeps both argument wrappers reachable until after the Java call, because the stack
			// array holds only their raw handles.
			GC.KeepAlive (request);
			GC.KeepAlive (json);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse']/method[@name='jsonDeserialize' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		static IntPtr id_jsonDeserialize_Ljava_lang_String_;

		// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse']/method[@name='jsonDeserialize' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("jsonDeserialize", "(Ljava/lang/String;)Lnet/openid/appauth/RegistrationResponse;", "")]
		public static unsafe global::OpenId.AppAuth.RegistrationResponse JsonDeserialize (string jsonStr)
		{
			// A static method with one argument: the string is converted to a Java string, passed
			// in, and its local reference is released in finally.
			if (id_jsonDeserialize_Ljava_lang_String_ == IntPtr.Zero)
				id_jsonDeserialize_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "jsonDeserialize", "(Ljava/lang/String;)Lnet/openid/appauth/RegistrationResponse;");
			IntPtr native_jsonStr = JNIEnv.NewString (jsonStr);
			// The try spans the argument setup and the call, so the string's local reference is
			// deleted whether the call returns or throws.
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_jsonStr);
				global::OpenId.AppAuth.RegistrationResponse __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse> (JNIEnv.CallStaticObjectMethod  (class_ref, id_jsonDeserialize_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_jsonStr);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse']/method[@name='jsonDeserialize' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
		static IntPtr id_jsonDeserialize_Lorg_json_JSONObject_;

		// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse']/method[@name='jsonDeserialize' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
		[global::Android.Runtime.Register ("jsonDeserialize", "(Lorg/json/JSONObject;)Lnet/openid/appauth/RegistrationResponse;", "")]
		public static unsafe global::OpenId.AppAuth.RegistrationResponse JsonDeserialize (global::Org.Json.JSONObject json)
		{
			// The JSONObject overload needs no conversion. The handle of json goes straight into
			// the argument slot, and KeepAlive holds the wrapper until the call completes.
			if (id_jsonDeserialize_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_jsonDeserialize_Lorg_json_JSONObject_ = JNIEnv.GetStaticMethodID (class_ref, "jsonDeserialize", "(Lorg/json/JSONObject;)Lnet/openid/appauth/RegistrationResponse;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (json);
			global::OpenId.AppAuth.RegistrationResponse __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse> (JNIEnv.CallStaticObjectMethod  (class_ref, id_jsonDeserialize_Lorg_json_JSONObject_, __args), JniHandleOwnership.TransferLocalRef);
			GC.KeepAlive (json);
			return __ret;
		}

		/// <summary>
		/// Cached connector delegate for jsonSerialize, built on first use by
		/// GetJsonSerializeHandler.
		/// </summary>
		static Delegate cb_jsonSerialize;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on JsonSerialize. It wraps n_JsonSerialize so that Java
		/// calls to jsonSerialize on a managed subclass reach the managed override.
		/// </summary>
		static Delegate GetJsonSerializeHandler ()
		{
			if (cb_jsonSerialize == null)
				cb_jsonSerialize = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_JsonSerialize);
			return cb_jsonSerialize;
		}

		/// <summary>
		/// Calls the managed JsonSerialize, which may be an override, and returns a new local
		/// reference to the resulting JSONObject as the Java method's result.
		/// </summary>
		static IntPtr n_JsonSerialize (IntPtr jnienv, IntPtr native__this)
		{
			global::OpenId.AppAuth.RegistrationResponse __this = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.JsonSerialize ());
		}
#pragma warning restore 0169

		static IntPtr id_jsonSerialize;

		// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse']/method[@name='jsonSerialize' and count(parameter)=0]"
		[global::Android.Runtime.Register ("jsonSerialize", "()Lorg/json/JSONObject;", "GetJsonSerializeHandler")]
		public virtual unsafe global::Org.Json.JSONObject JsonSerialize ()
		{
			if (id_jsonSerialize == IntPtr.Zero)
				id_jsonSerialize = JNIEnv.GetMethodID (class_ref, "jsonSerialize", "()Lorg/json/JSONObject;");
			// The same threshold choice as HasClientSecretExpired: a virtual call for the exact
			// type, and a nonvirtual call on ThresholdClass for a managed subclass, which keeps a
			// base call from looping back into the override.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (JNIEnv.CallObjectMethod  (Handle, id_jsonSerialize), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "jsonSerialize", "()Lorg/json/JSONObject;")), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached connector delegate for jsonSerializeString, built on first use.
		/// </summary>
		static Delegate cb_jsonSerializeString;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on JsonSerializeString. It wraps n_JsonSerializeString
		/// for calls that come from Java.
		/// </summary>
		static Delegate GetJsonSerializeStringHandler ()
		{
			if (cb_jsonSerializeString == null)
				cb_jsonSerializeString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_JsonSerializeString);
			return cb_jsonSerializeString;
		}

		/// <summary>
		/// Runs the managed JsonSerializeString, then NewString turns the managed result into a
		/// Java string local reference that is returned to the Java caller.
		/// </summary>
		static IntPtr n_JsonSerializeString (IntPtr jnienv, IntPtr native__this)
		{
			global::OpenId.AppAuth.RegistrationResponse __this = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.JsonSerializeString ());
		}
#pragma warning restore 0169

		static IntPtr id_jsonSerializeString;

		// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse']/method[@name='jsonSerializeString' and count(parameter)=0]"
		[global::Android.Runtime.Register ("jsonSerializeString", "()Ljava/lang/String;", "GetJsonSerializeStringHandler")]
		public virtual unsafe string JsonSerializeString ()
		{
			// The descriptor ()Ljava/lang/String; means no parameters and a String return. The
			// result is copied into a managed string, and its local reference is released through
			// TransferLocalRef.
			if (id_jsonSerializeString == IntPtr.Zero)
				id_jsonSerializeString = JNIEnv.GetMethodID (class_ref, "jsonSerializeString", "()Ljava/lang/String;");
			// Virtual for the exact type and nonvirtual for managed subclasses, as in the other
			// virtual members of this class.
			if (GetType () == ThresholdType)
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_jsonSerializeString), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "jsonSerializeString", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}
		/// <summary>
		/// Peer of the nested Java class RegistrationResponse$Builder. It is sealed, and its
		/// methods are not virtual: each one calls the Java method through CallObjectMethod without
		/// a threshold check.
		/// </summary>
		[global::Android.Runtime.Register ("net/openid/appauth/RegistrationResponse$Builder", DoNotGenerateAcw=true)]
		public sealed class Builder : global::Java.Lang.Object {

			/// <summary>
			/// Builder keeps its own class reference cache, separate from the one in the outer
			/// class, because it looks up a different Java class.
			/// </summary>
			internal new static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("net/openid/appauth/RegistrationResponse$Builder", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Builder); }
			}

			/// <summary>
			/// Wraps an existing Java builder reference. It is internal, so code outside the
			/// assembly creates builders through the RegistrationRequest constructor.
			/// </summary>
			internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Cached ID of the Java constructor that takes a RegistrationRequest. Java
			/// constructors are looked up under the JNI name &lt;init&gt;.
			/// </summary>
			static IntPtr id_ctor_Lnet_openid_appauth_RegistrationRequest_;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse.Builder']/constructor[@name='RegistrationResponse.Builder' and count(parameter)=1 and parameter[1][@type='net.openid.appauth.RegistrationRequest']]"
			[Register (".ctor", "(Lnet/openid/appauth/RegistrationRequest;)V", "")]
			public unsafe Builder (global::OpenId.AppAuth.RegistrationRequest request) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Returns early when a Java instance is already attached to this peer, so a second
				// Java object is not created.
				if (Handle != IntPtr.Zero)
					return;

				// A single stack slot holding the request's handle, matching the constructor
				// signature (Lnet/openid/appauth/RegistrationRequest;)V.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (request);
				if (GetType () != typeof (Builder)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Lnet/openid/appauth/RegistrationRequest;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Lnet/openid/appauth/RegistrationRequest;)V", __args);
					return;
				}

				// For the Builder type the constructor ID is cached. StartCreateInstance then
				// allocates the Java object and FinishCreateInstance runs its constructor.
				// SetHandle with TransferLocalRef makes this wrapper own the new reference.
				if (id_ctor_Lnet_openid_appauth_RegistrationRequest_ == IntPtr.Zero)
					id_ctor_Lnet_openid_appauth_RegistrationRequest_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lnet/openid/appauth/RegistrationRequest;)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lnet_openid_appauth_RegistrationRequest_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lnet_openid_appauth_RegistrationRequest_, __args);
				// Keeps the request wrapper alive until the Java constructor has run, because only
				// its raw handle was passed.
				GC.KeepAlive (request);
			}

			/// <summary>
			/// Cached ID of build, looked up on the first Build call.
			/// </summary>
			static IntPtr id_build;
			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lnet/openid/appauth/RegistrationResponse;", "")]
			public unsafe global::OpenId.AppAuth.RegistrationResponse Build ()
			{
				// Calls the Java build method on this builder and wraps the returned reference as
				// a RegistrationResponse peer that owns the local reference.
				if (id_build == IntPtr.Zero)
					id_build = JNIEnv.GetMethodID (class_ref, "build", "()Lnet/openid/appauth/RegistrationResponse;");
				return global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse> (JNIEnv.CallObjectMethod  (Handle, id_build), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Cached ID of fromResponseJson, which takes a JSONObject and returns a Builder.
			/// </summary>
			static IntPtr id_fromResponseJson_Lorg_json_JSONObject_;
			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse.Builder']/method[@name='fromResponseJson' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
			[Register ("fromResponseJson", "(Lorg/json/JSONObject;)Lnet/openid/appauth/RegistrationResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.RegistrationResponse.Builder FromResponseJson (global::Org.Json.JSONObject json)
			{
				// Each setter-style method below returns a Builder wrapper, so calls can be
				// chained, as in new Builder(req).SetClientId(id).Build().
				if (id_fromResponseJson_Lorg_json_JSONObject_ == IntPtr.Zero)
					id_fromResponseJson_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "fromResponseJson", "(Lorg/json/JSONObject;)Lnet/openid/appauth/RegistrationResponse$Builder;");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (json);
				// If the Java method returns this same builder, GetObject finds the existing peer
				// for that object instead of creating a second wrapper.
				global::OpenId.AppAuth.RegistrationResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse.Builder> (JNIEnv.CallObjectMethod  (Handle, id_fromResponseJson_Lorg_json_JSONObject_, __args), JniHandleOwnership.TransferLocalRef);
				GC.KeepAlive (json);
				return __ret;
			}

			/// <summary>
			/// Cached ID of fromResponseJsonString, the String counterpart of fromResponseJson.
			/// </summary>
			static IntPtr id_fromResponseJsonString_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse.Builder']/method[@name='fromResponseJsonString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("fromResponseJsonString", "(Ljava/lang/String;)Lnet/openid/appauth/RegistrationResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.RegistrationResponse.Builder FromResponseJsonString (string jsonStr)
			{
				if (id_fromResponseJsonString_Ljava_lang_String_ == IntPtr.Zero)
					id_fromResponseJsonString_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "fromResponseJsonString", "(Ljava/lang/String;)Lnet/openid/appauth/RegistrationResponse$Builder;");
				// The string's local reference is released in finally on both the return and the
				// throw paths.
				IntPtr native_jsonStr = JNIEnv.NewString (jsonStr);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_jsonStr);
					global::OpenId.AppAuth.RegistrationResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse.Builder> (JNIEnv.CallObjectMethod  (Handle, id_fromResponseJsonString_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_jsonStr);
				}
			}

			/// <summary>
			/// Cached ID of setAdditionalParameters, whose Java parameter is a java.util.Map.
			/// </summary>
			static IntPtr id_setAdditionalParameters_Ljava_util_Map_;
			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse.Builder']/method[@name='setAdditionalParameters' and count(parameter)=1 and parameter[1][@type='java.util.Map']]"
			[Register ("setAdditionalParameters", "(Ljava/util/Map;)Lnet/openid/appauth/RegistrationResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.RegistrationResponse.Builder SetAdditionalParameters (System.Collections.Generic.IDictionary<string, string> additionalParameters)
			{
				// Takes a generic string-to-string dictionary, unlike the non-generic
				// AdditionalParameters property, and converts it into a Java map reference before
				// the call.
				if (id_setAdditionalParameters_Ljava_util_Map_ == IntPtr.Zero)
					id_setAdditionalParameters_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "setAdditionalParameters", "(Ljava/util/Map;)Lnet/openid/appauth/RegistrationResponse$Builder;");
				// JavaDictionary<string, string>.ToLocalJniHandle produces a local reference to a
				// Java map for the dictionary.
				IntPtr native_additionalParameters = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (additionalParameters);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_additionalParameters);
				global::OpenId.AppAuth.RegistrationResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setAdditionalParameters_Ljava_util_Map_, __args), JniHandleOwnership.TransferLocalRef);
				// Deletes the map's local reference once the call returns, and keeps the managed
				// dictionary reachable until then.
				JNIEnv.DeleteLocalRef (native_additionalParameters);
				GC.KeepAlive (additionalParameters);
				return __ret;
			}

			/// <summary>
			/// Cached ID of setClientId. The method follows the same String pattern as the
			/// builder's other string setters.
			/// </summary>
			static IntPtr id_setClientId_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse.Builder']/method[@name='setClientId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setClientId", "(Ljava/lang/String;)Lnet/openid/appauth/RegistrationResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.RegistrationResponse.Builder SetClientId (string clientId)
			{
				if (id_setClientId_Ljava_lang_String_ == IntPtr.Zero)
					id_setClientId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setClientId", "(Ljava/lang/String;)Lnet/openid/appauth/RegistrationResponse$Builder;");
				// The clientId string becomes a Java local reference, which is deleted in finally
				// after the call.
				IntPtr native_clientId = JNIEnv.NewString (clientId);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_clientId);
					global::OpenId.AppAuth.RegistrationResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setClientId_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_clientId);
				}
			}

			/// <summary>
			/// Cached ID of setClientIdIssuedAt, which takes a boxed java.lang.Long.
			/// </summary>
			static IntPtr id_setClientIdIssuedAt_Ljava_lang_Long_;
			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse.Builder']/method[@name='setClientIdIssuedAt' and count(parameter)=1 and parameter[1][@type='java.lang.Long']]"
			[Register ("setClientIdIssuedAt", "(Ljava/lang/Long;)Lnet/openid/appauth/RegistrationResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.RegistrationResponse.Builder SetClientIdIssuedAt (global::Java.Lang.Long clientIdIssuedAt)
			{
				if (id_setClientIdIssuedAt_Ljava_lang_Long_ == IntPtr.Zero)
					id_setClientIdIssuedAt_Ljava_lang_Long_ = JNIEnv.GetMethodID (class_ref, "setClientIdIssuedAt", "(Ljava/lang/Long;)Lnet/openid/appauth/RegistrationResponse$Builder;");
				// The Long wrapper is passed by handle, with no conversion, and kept alive until
				// the call returns.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (clientIdIssuedAt);
				global::OpenId.AppAuth.RegistrationResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setClientIdIssuedAt_Ljava_lang_Long_, __args), JniHandleOwnership.TransferLocalRef);
				GC.KeepAlive (clientIdIssuedAt);
				return __ret;
			}

			/// <summary>
			/// Cached ID of setClientSecret. It uses the same String-argument pattern as
			/// SetClientId.
			/// </summary>
			static IntPtr id_setClientSecret_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse.Builder']/method[@name='setClientSecret' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setClientSecret", "(Ljava/lang/String;)Lnet/openid/appauth/RegistrationResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.RegistrationResponse.Builder SetClientSecret (string clientSecret)
			{
				if (id_setClientSecret_Ljava_lang_String_ == IntPtr.Zero)
					id_setClientSecret_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setClientSecret", "(Ljava/lang/String;)Lnet/openid/appauth/RegistrationResponse$Builder;");
				// Converts clientSecret into a Java string local reference, which is deleted in
				// finally.
				IntPtr native_clientSecret = JNIEnv.NewString (clientSecret);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_clientSecret);
					global::OpenId.AppAuth.RegistrationResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setClientSecret_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_clientSecret);
				}
			}

			/// <summary>
			/// Cached ID of setClientSecretExpiresAt, which takes a boxed Long passed by handle.
			/// </summary>
			static IntPtr id_setClientSecretExpiresAt_Ljava_lang_Long_;
			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse.Builder']/method[@name='setClientSecretExpiresAt' and count(parameter)=1 and parameter[1][@type='java.lang.Long']]"
			[Register ("setClientSecretExpiresAt", "(Ljava/lang/Long;)Lnet/openid/appauth/RegistrationResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.RegistrationResponse.Builder SetClientSecretExpiresAt (global::Java.Lang.Long clientSecretExpiresAt)
			{
				if (id_setClientSecretExpiresAt_Ljava_lang_Long_ == IntPtr.Zero)
					id_setClientSecretExpiresAt_Ljava_lang_Long_ = JNIEnv.GetMethodID (class_ref, "setClientSecretExpiresAt", "(Ljava/lang/Long;)Lnet/openid/appauth/RegistrationResponse$Builder;");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (clientSecretExpiresAt);
				// The result is wrapped as a Builder, and the argument wrapper is kept alive past
				// the call.
				global::OpenId.AppAuth.RegistrationResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setClientSecretExpiresAt_Ljava_lang_Long_, __args), JniHandleOwnership.TransferLocalRef);
				GC.KeepAlive (clientSecretExpiresAt);
				return __ret;
			}

			/// <summary>
			/// Cached ID of setRegistrationAccessToken, which takes a String argument.
			/// </summary>
			static IntPtr id_setRegistrationAccessToken_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse.Builder']/method[@name='setRegistrationAccessToken' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setRegistrationAccessToken", "(Ljava/lang/String;)Lnet/openid/appauth/RegistrationResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.RegistrationResponse.Builder SetRegistrationAccessToken (string registrationAccessToken)
			{
				if (id_setRegistrationAccessToken_Ljava_lang_String_ == IntPtr.Zero)
					id_setRegistrationAccessToken_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setRegistrationAccessToken", "(Ljava/lang/String;)Lnet/openid/appauth/RegistrationResponse$Builder;");
				// Converts the token into a Java string local reference and releases it in
				// finally.
				IntPtr native_registrationAccessToken = JNIEnv.NewString (registrationAccessToken);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_registrationAccessToken);
					global::OpenId.AppAuth.RegistrationResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setRegistrationAccessToken_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_registrationAccessToken);
				}
			}

			/// <summary>
			/// Cached ID of setRegistrationClientUri. The Uri peer is passed by handle.
			/// </summary>
			static IntPtr id_setRegistrationClientUri_Landroid_net_Uri_;
			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse.Builder']/method[@name='setRegistrationClientUri' and count(parameter)=1 and parameter[1][@type='android.net.Uri']]"
			[Register ("setRegistrationClientUri", "(Landroid/net/Uri;)Lnet/openid/appauth/RegistrationResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.RegistrationResponse.Builder SetRegistrationClientUri (global::Android.Net.Uri registrationClientUri)
			{
				if (id_setRegistrationClientUri_Landroid_net_Uri_ == IntPtr.Zero)
					id_setRegistrationClientUri_Landroid_net_Uri_ = JNIEnv.GetMethodID (class_ref, "setRegistrationClientUri", "(Landroid/net/Uri;)Lnet/openid/appauth/RegistrationResponse$Builder;");
				JValue* __args = stackalloc JValue [1];
				// Only the handle of the Uri wrapper goes into the argument slot, so KeepAlive
				// below holds the wrapper until the call returns.
				__args [0] = new JValue (registrationClientUri);
				global::OpenId.AppAuth.RegistrationResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setRegistrationClientUri_Landroid_net_Uri_, __args), JniHandleOwnership.TransferLocalRef);
				GC.KeepAlive (registrationClientUri);
				return __ret;
			}

			/// <summary>
			/// Cached ID of setRequest, which takes a RegistrationRequest peer by handle.
			/// </summary>
			static IntPtr id_setRequest_Lnet_openid_appauth_RegistrationRequest_;
			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse.Builder']/method[@name='setRequest' and count(parameter)=1 and parameter[1][@type='net.openid.appauth.RegistrationRequest']]"
			[Register ("setRequest", "(Lnet/openid/appauth/RegistrationRequest;)Lnet/openid/appauth/RegistrationResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.RegistrationResponse.Builder SetRequest (global::OpenId.AppAuth.RegistrationRequest request)
			{
				if (id_setRequest_Lnet_openid_appauth_RegistrationRequest_ == IntPtr.Zero)
					id_setRequest_Lnet_openid_appauth_RegistrationRequest_ = JNIEnv.GetMethodID (class_ref, "setRequest", "(Lnet/openid/appauth/RegistrationRequest;)Lnet/openid/appauth/RegistrationResponse$Builder;");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (request);
				// Wraps the returned Builder, then keeps the request wrapper alive until after the
				// call.
				global::OpenId.AppAuth.RegistrationResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setRequest_Lnet_openid_appauth_RegistrationRequest_, __args), JniHandleOwnership.TransferLocalRef);
				GC.KeepAlive (request);
				return __ret;
			}

			/// <summary>
			/// Cached ID of setTokenEndpointAuthMethod, which takes a String argument.
			/// </summary>
			static IntPtr id_setTokenEndpointAuthMethod_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse.Builder']/method[@name='setTokenEndpointAuthMethod' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setTokenEndpointAuthMethod", "(Ljava/lang/String;)Lnet/openid/appauth/RegistrationResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.RegistrationResponse.Builder SetTokenEndpointAuthMethod (string tokenEndpointAuthMethod)
			{
				if (id_setTokenEndpointAuthMethod_Ljava_lang_String_ == IntPtr.Zero)
					id_setTokenEndpointAuthMethod_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setTokenEndpointAuthMethod", "(Ljava/lang/String;)Lnet/openid/appauth/RegistrationResponse$Builder;");
				// Converts the method name into a Java string local reference, which is released
				// in finally.
				IntPtr native_tokenEndpointAuthMethod = JNIEnv.NewString (tokenEndpointAuthMethod);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_tokenEndpointAuthMethod);
					global::OpenId.AppAuth.RegistrationResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setTokenEndpointAuthMethod_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_tokenEndpointAuthMethod);
				}
			}

		}
		/// <summary>
		/// Peer of the Java exception class RegistrationResponse$MissingArgumentException. It
		/// derives from Java.Lang.Exception, so an instance of it that Java raises can surface in
		/// managed code as this type.
		/// </summary>
		[global::Android.Runtime.Register ("net/openid/appauth/RegistrationResponse$MissingArgumentException", DoNotGenerateAcw=true)]
		public class MissingArgumentException : global::Java.Lang.Exception {

			/// <summary>
			/// Separate class reference cache for this nested exception class.
			/// </summary>
			internal new static IntPtr java_class_handle;
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("net/openid/appauth/RegistrationResponse$MissingArgumentException", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (MissingArgumentException); }
			}

			/// <summary>
			/// Wraps an existing Java exception reference under the given ownership mode.
			/// </summary>
			protected MissingArgumentException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Cached ID of the exception constructor that takes a String.
			/// </summary>
			static IntPtr id_ctor_Ljava_lang_String_;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse.MissingArgumentException']/constructor[@name='RegistrationResponse.MissingArgumentException' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register (".ctor", "(Ljava/lang/String;)V", "")]
			public unsafe MissingArgumentException (string field) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Returns early when a Java instance is already attached, so a second Java
				// exception is not created.
				if (Handle != IntPtr.Zero)
					return;

				// The whole construction runs inside try, so the field string's local reference is
				// deleted on every exit, including both returns.
				IntPtr native_field = JNIEnv.NewString (field);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_field);
					// This class is not sealed. For a managed subclass,
					// StartCreateInstance(GetType(), ...) creates the Java peer of the subclass
					// from the signature alone, and FinishCreateInstance runs its constructor.
					if (GetType () != typeof (MissingArgumentException)) {
						SetHandle (
								global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;)V", __args),
								JniHandleOwnership.TransferLocalRef);
						JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;)V", __args);
						return;
					}

					// For the exact type, the <init> ID is cached, and the Java exception is
					// allocated and then constructed with the field string.
					if (id_ctor_Ljava_lang_String_ == IntPtr.Zero)
						id_ctor_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;)V");
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_, __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_field);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='RegistrationResponse.MissingArgumentException']/method[@name='getMissingField' and count(parameter)=0]"
			[Register ("getMissingField", "()Ljava/lang/String;", "GetGetMissingFieldHandler")]
			public virtual unsafe string MissingField {
				// Reads the value through getMissingField on each access, since it is not stored
				// on the managed side.
				get {
					if (id_getMissingField == IntPtr.Zero)
						id_getMissingField = JNIEnv.GetMethodID (class_ref, "getMissingField", "()Ljava/lang/String;");
					// Virtual call for the exact type and nonvirtual call on ThresholdClass for a
					// managed subclass, so an override that reads base.MissingField does not call
					// back into itself.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getMissingField), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMissingField", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Cached connector delegate for getMissingField, created on first request.
			/// </summary>
			static Delegate cb_getMissingField;
#pragma warning disable 0169
			/// <summary>
			/// Named by the Register attribute on MissingField. It wraps n_GetMissingField for
			/// calls that come from Java.
			/// </summary>
			static Delegate GetGetMissingFieldHandler ()
			{
				if (cb_getMissingField == null)
					cb_getMissingField = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMissingField);
				return cb_getMissingField;
			}

			/// <summary>
			/// Reads the managed MissingField, which may be an override, and returns it to Java as
			/// a new Java string local reference.
			/// </summary>
			static IntPtr n_GetMissingField (IntPtr jnienv, IntPtr native__this)
			{
				global::OpenId.AppAuth.RegistrationResponse.MissingArgumentException __this = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.RegistrationResponse.MissingArgumentException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.MissingField);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID for getMissingField, filled on the first read of MissingField and used
			/// only on the virtual call path.
			/// </summary>
			static IntPtr id_getMissingField;
		}

	}
}
