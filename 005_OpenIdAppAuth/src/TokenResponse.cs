/*
 * Exposes the Java net.openid.appauth.TokenResponse class and its nested Builder to C# through
 * JNI. Each property reads or writes a Java field directly, while each method calls a Java method;
 * both resolve and cache the class reference and the field or method ID on first use, then wrap
 * any returned local reference in a managed object that takes it over. ScopeSet, JsonSerialize and
 * JsonSerializeString are virtual and each has a static n_ callback plus a handler factory, so
 * Java can call back into a managed override. A TokenResponse is made either by chaining setters
 * on a Builder and calling Build, or from JSON through JsonDeserialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;

namespace OpenId.AppAuth
{
	/// <summary>
	/// Token Response
	/// The response returned by the authorization server's token endpoint,
	/// carrying the issued tokens, their type, expiry and scope.
	/// </summary>
	[Register("net/openid/appauth/TokenResponse", DoNotGenerateAcw = true)]
	public class TokenResponse : Java.Lang.Object
	{

		/// <summary>
		/// Cached Java class reference, filled in by FindClass through the ref argument.
		/// IntPtr.Zero means it has not been looked up yet.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Resolves the Java class on first access and returns the cached handle afterwards. Every
		/// field and method ID in TokenResponse is looked up against this class.
		/// </summary>
		internal static IntPtr class_ref => JNIEnv.FindClass("net/openid/appauth/TokenResponse", ref java_class_handle);

		/// <summary>
		/// These delegates and IDs are static, so all instances share them, and each is resolved
		/// lazily; null or IntPtr.Zero means not resolved yet. The cb_ delegates serve
		/// Java-to-managed callbacks, the id_ values are method IDs, and the _jfieldId values are
		/// field IDs.
		/// </summary>
		static Delegate cb_getScopeSet;
		static IntPtr id_getScopeSet;
		static IntPtr id_jsonDeserialize_Ljava_lang_String_;
		static IntPtr id_jsonDeserialize_Lorg_json_JSONObject_;
		static Delegate cb_jsonSerialize;
		static IntPtr id_jsonSerialize;
		static Delegate cb_jsonSerializeString;
		static IntPtr id_jsonSerializeString;
		static IntPtr accessToken_jfieldId;
		static IntPtr accessTokenExpirationTime_jfieldId;
		static IntPtr additionalParameters_jfieldId;
		static IntPtr idToken_jfieldId;
		static IntPtr refreshToken_jfieldId;
		static IntPtr request_jfieldId;
		static IntPtr scope_jfieldId;
		static IntPtr tokenType_jfieldId;
		/// <summary>
		/// Backed by the Java field accessToken itself, not by a Java getter or setter. Reads and
		/// writes go through JNI field access, so no Java method runs.
		/// </summary>
		[Register("accessToken")]
		public string AccessToken
		{
			get
			{
				// The field ID is looked up once, using the JNI type signature of a String field.
				// The signature must match the Java field's declared type or the lookup fails.
				if (accessToken_jfieldId == IntPtr.Zero)
					accessToken_jfieldId = JNIEnv.GetFieldID(class_ref, "accessToken", "Ljava/lang/String;");
				// GetObjectField returns a new local reference. TransferLocalRef hands it to
				// GetString, which converts it to a managed string and takes over releasing the
				// reference.
				IntPtr __ret = JNIEnv.GetObjectField(Handle, accessToken_jfieldId);
				return JNIEnv.GetString(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				if (accessToken_jfieldId == IntPtr.Zero)
					accessToken_jfieldId = JNIEnv.GetFieldID(class_ref, "accessToken", "Ljava/lang/String;");
				// The managed value becomes a Java string held as a local reference. The finally
				// block deletes that reference after SetField, whether or not the call throws,
				// because the Java field keeps its own reference to the string object.
				IntPtr value_jnistring = JNIEnv.NewString(value);
				try
				{
					JNIEnv.SetField(Handle, accessToken_jfieldId, value_jnistring);
				}
				finally
				{
					JNIEnv.DeleteLocalRef(value_jnistring);
				}
			}
		}

		/// <summary>
		/// Typed as the boxed java.lang.Long rather than a C# long, so the value can be null, which
		/// a C# long cannot express.
		/// </summary>
		[Register("accessTokenExpirationTime")]
		public global::Java.Lang.Long AccessTokenExpirationTime
		{
			get
			{
				if (accessTokenExpirationTime_jfieldId == IntPtr.Zero)
					accessTokenExpirationTime_jfieldId = JNIEnv.GetFieldID(class_ref, "accessTokenExpirationTime", "Ljava/lang/Long;");
				IntPtr __ret = JNIEnv.GetObjectField(Handle, accessTokenExpirationTime_jfieldId);
				// GetObject wraps the returned reference as a Java.Lang.Long peer, and that peer
				// owns the local reference from then on.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Long>(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				if (accessTokenExpirationTime_jfieldId == IntPtr.Zero)
					accessTokenExpirationTime_jfieldId = JNIEnv.GetFieldID(class_ref, "accessTokenExpirationTime", "Ljava/lang/Long;");
				// ToLocalJniHandle gives a temporary local reference to the Long's Java object.
				// The finally block releases it once the field has stored the object.
				IntPtr value_jnistring = JNIEnv.ToLocalJniHandle(value);
				try
				{
					JNIEnv.SetField(Handle, accessTokenExpirationTime_jfieldId, value_jnistring);
				}
				finally
				{
					JNIEnv.DeleteLocalRef(value_jnistring);
				}
			}
		}

		/// <summary>
		/// Exposes the Java Map field as a non-generic IDictionary.
		/// </summary>
		[Register("additionalParameters")]
		public global::System.Collections.IDictionary AdditionalParameters
		{
			get
			{
				if (additionalParameters_jfieldId == IntPtr.Zero)
					additionalParameters_jfieldId = JNIEnv.GetFieldID(class_ref, "additionalParameters", "Ljava/util/Map;");
				IntPtr __ret = JNIEnv.GetObjectField(Handle, additionalParameters_jfieldId);
				// FromJniHandle wraps the Java Map in a JavaDictionary, so the entries stay in the
				// Java map and are reached through that wrapper.
				return JavaDictionary.FromJniHandle(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				if (additionalParameters_jfieldId == IntPtr.Zero)
					additionalParameters_jfieldId = JNIEnv.GetFieldID(class_ref, "additionalParameters", "Ljava/util/Map;");
				// Converts the managed dictionary into a Java Map local reference. The field keeps
				// the Map, and the temporary reference is dropped in finally.
				IntPtr value_jnistring = JavaDictionary.ToLocalJniHandle(value);
				try
				{
					JNIEnv.SetField(Handle, additionalParameters_jfieldId, value_jnistring);
				}
				finally
				{
					JNIEnv.DeleteLocalRef(value_jnistring);
				}
			}
		}

		/// <summary>
		/// Uses the same direct field access as AccessToken, on the Java idToken field.
		/// </summary>
		[Register("idToken")]
		public string IdToken
		{
			get
			{
				if (idToken_jfieldId == IntPtr.Zero)
					idToken_jfieldId = JNIEnv.GetFieldID(class_ref, "idToken", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField(Handle, idToken_jfieldId);
				return JNIEnv.GetString(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				if (idToken_jfieldId == IntPtr.Zero)
					idToken_jfieldId = JNIEnv.GetFieldID(class_ref, "idToken", "Ljava/lang/String;");
				IntPtr value_jnistring = JNIEnv.NewString(value);
				try
				{
					JNIEnv.SetField(Handle, idToken_jfieldId, value_jnistring);
				}
				finally
				{
					JNIEnv.DeleteLocalRef(value_jnistring);
				}
			}
		}

		/// <summary>
		/// Uses the same direct field access as AccessToken, on the Java refreshToken field.
		/// </summary>
		[Register("refreshToken")]
		public string RefreshToken
		{
			get
			{
				if (refreshToken_jfieldId == IntPtr.Zero)
					refreshToken_jfieldId = JNIEnv.GetFieldID(class_ref, "refreshToken", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField(Handle, refreshToken_jfieldId);
				return JNIEnv.GetString(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				if (refreshToken_jfieldId == IntPtr.Zero)
					refreshToken_jfieldId = JNIEnv.GetFieldID(class_ref, "refreshToken", "Ljava/lang/String;");
				IntPtr value_jnistring = JNIEnv.NewString(value);
				try
				{
					JNIEnv.SetField(Handle, refreshToken_jfieldId, value_jnistring);
				}
				finally
				{
					JNIEnv.DeleteLocalRef(value_jnistring);
				}
			}
		}

		/// <summary>
		/// Typed with the TokenRequest wrapper. The getter returns a managed peer for the Java
		/// object stored in the request field.
		/// </summary>
		[Register("request")]
		public TokenRequest Request
		{
			get
			{
				if (request_jfieldId == IntPtr.Zero)
					request_jfieldId = JNIEnv.GetFieldID(class_ref, "request", "Lnet/openid/appauth/TokenRequest;");
				IntPtr __ret = JNIEnv.GetObjectField(Handle, request_jfieldId);
				return global::Java.Lang.Object.GetObject<TokenRequest>(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				if (request_jfieldId == IntPtr.Zero)
					request_jfieldId = JNIEnv.GetFieldID(class_ref, "request", "Lnet/openid/appauth/TokenRequest;");
				// The TokenRequest is already a Java peer, so ToLocalJniHandle only makes a
				// temporary local reference to it; no conversion is needed.
				IntPtr value_jnistring = JNIEnv.ToLocalJniHandle(value);
				try
				{
					JNIEnv.SetField(Handle, request_jfieldId, value_jnistring);
				}
				finally
				{
					JNIEnv.DeleteLocalRef(value_jnistring);
				}
			}
		}

		/// <summary>
		/// Holds the scope as a single Java string field. ScopeSet below is a separate route that
		/// calls Java's getScopeSet method instead of reading a field.
		/// </summary>
		[Register("scope")]
		public string Scope
		{
			get
			{
				if (scope_jfieldId == IntPtr.Zero)
					scope_jfieldId = JNIEnv.GetFieldID(class_ref, "scope", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField(Handle, scope_jfieldId);
				return JNIEnv.GetString(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				if (scope_jfieldId == IntPtr.Zero)
					scope_jfieldId = JNIEnv.GetFieldID(class_ref, "scope", "Ljava/lang/String;");
				IntPtr value_jnistring = JNIEnv.NewString(value);
				try
				{
					JNIEnv.SetField(Handle, scope_jfieldId, value_jnistring);
				}
				finally
				{
					JNIEnv.DeleteLocalRef(value_jnistring);
				}
			}
		}

		/// <summary>
		/// Reads and writes the Java tokenType field as a plain string, like the token fields
		/// above.
		/// </summary>
		[Register("tokenType")]
		public string TokenType
		{
			get
			{
				if (tokenType_jfieldId == IntPtr.Zero)
					tokenType_jfieldId = JNIEnv.GetFieldID(class_ref, "tokenType", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetObjectField(Handle, tokenType_jfieldId);
				return JNIEnv.GetString(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				if (tokenType_jfieldId == IntPtr.Zero)
					tokenType_jfieldId = JNIEnv.GetFieldID(class_ref, "tokenType", "Ljava/lang/String;");
				IntPtr value_jnistring = JNIEnv.NewString(value);
				try
				{
					JNIEnv.SetField(Handle, tokenType_jfieldId, value_jnistring);
				}
				finally
				{
					JNIEnv.DeleteLocalRef(value_jnistring);
				}
			}
		}

		/// <summary>
		/// A compile-time constant that C# copies into callers. The Register name ties it to the
		/// Java constant of the same name, but the value itself never crosses JNI.
		/// </summary>
		[Register("TOKEN_TYPE_BEARER")]
		public const string TokenTypeBearer = "bearer";

		/// <summary>
		/// ThresholdClass and ThresholdType together let the virtual members below tell an exact
		/// TokenResponse apart from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass
		{
			get { return class_ref; }
		}

		protected override Type ThresholdType
		{
			get { return typeof(TokenResponse); }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java TokenResponse that already exists. The transfer
		/// argument says whether this wrapper takes over the given reference; JsonDeserialize and
		/// Builder.Build reach this path through GetObject.
		/// </summary>
		protected TokenResponse(IntPtr javaReference, JniHandleOwnership transfer) : base(
			javaReference, transfer)
		{
		}

		/// <summary>
		/// Named as the handler in ScopeSet's Register attribute. Creates the delegate on the first
		/// request and then returns the cached one, which lets Java reach n_GetScopeSet.
		/// </summary>
		static Delegate GetGetScopeSetHandler()
		{
			if (cb_getScopeSet == null)
				cb_getScopeSet = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>) n_GetScopeSet);
			return cb_getScopeSet;
		}

		/// <summary>
		/// Called from Java. native__this is borrowed from the Java caller, so DoNotTransfer leaves
		/// its ownership with Java.
		/// </summary>
		static IntPtr n_GetScopeSet(IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<TokenResponse>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual ScopeSet, so a managed override runs. The resulting collection
			// goes back to Java as a new local reference to a Java Set.
			return JavaSet<string>.ToLocalJniHandle(__this.ScopeSet);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse']/method[@name='getScopeSet' and count(parameter)=0]"
		#pragma warning disable 0169
		public virtual unsafe global::System.Collections.Generic.ICollection<string> ScopeSet
		{
			[Register("getScopeSet", "()Ljava/util/Set;", "GetGetScopeSetHandler")]
			get
			{
				// Caches the virtual method ID, which is used only on the exact-type path below.
				if (id_getScopeSet == IntPtr.Zero)
					id_getScopeSet = JNIEnv.GetMethodID(class_ref, "getScopeSet", "()Ljava/util/Set;");


				// An exact TokenResponse makes a normal virtual call. A managed subclass instead
				// makes a nonvirtual call bound to the Java class's own getScopeSet; otherwise the
				// Java dispatch would come back to n_GetScopeSet and the override, and recurse
				// without end. That nonvirtual method ID is looked up on every call and is not
				// cached.
				if (GetType() == ThresholdType)
					return JavaSet<string>.FromJniHandle(JNIEnv.CallObjectMethod(Handle, id_getScopeSet), JniHandleOwnership.TransferLocalRef);
				else
					return JavaSet<string>.FromJniHandle(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getScopeSet", "()Ljava/util/Set;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse']/method[@name='jsonDeserialize' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		#pragma warning disable 0169
		[Register("jsonDeserialize", "(Ljava/lang/String;)Lnet/openid/appauth/TokenResponse;", "")]
		public static unsafe TokenResponse JsonDeserialize(string jsonStr)
		{
			// The static method ID comes from GetStaticMethodID and is called on the class itself.
			// A static call has no subclass dispatch, so it needs no callback handler.
			if (id_jsonDeserialize_Ljava_lang_String_ == IntPtr.Zero)
				id_jsonDeserialize_Ljava_lang_String_ = JNIEnv.GetStaticMethodID(class_ref, "jsonDeserialize", "(Ljava/lang/String;)Lnet/openid/appauth/TokenResponse;");
			// jsonStr becomes a Java string local reference. The finally block deletes it whether
			// the Java call returns or throws.
			IntPtr native_jsonStr = JNIEnv.NewString(jsonStr);
			try
			{
				// JValue passes the string reference as the only argument. The returned
				// TokenResponse reference is wrapped, and the result owns it.
				var __ret = global::Java.Lang.Object.GetObject<TokenResponse>(JNIEnv.CallStaticObjectMethod(class_ref, id_jsonDeserialize_Ljava_lang_String_, new JValue(native_jsonStr)), JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
			finally
			{
				JNIEnv.DeleteLocalRef(native_jsonStr);
			}
		}
		#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse']/method[@name='jsonDeserialize' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
		#pragma warning disable 0169
		[Register("jsonDeserialize", "(Lorg/json/JSONObject;)Lnet/openid/appauth/TokenResponse;", "")]
		public static unsafe TokenResponse JsonDeserialize(global::Org.Json.JSONObject json)
		{
			// This overload takes a JSONObject, which is already a Java peer, so it is passed
			// through JValue without any conversion.
			if (id_jsonDeserialize_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_jsonDeserialize_Lorg_json_JSONObject_ = JNIEnv.GetStaticMethodID(class_ref, "jsonDeserialize", "(Lorg/json/JSONObject;)Lnet/openid/appauth/TokenResponse;");
			var __ret = global::Java.Lang.Object.GetObject<TokenResponse>(JNIEnv.CallStaticObjectMethod(class_ref, id_jsonDeserialize_Lorg_json_JSONObject_, new JValue(json)), JniHandleOwnership.TransferLocalRef);
			// Keeps the json wrapper reachable until the Java call has returned, so a collection
			// in the middle of the call cannot release its handle.
			GC.KeepAlive(json);
			return __ret;
		}
		#pragma warning restore 0169

		/// <summary>
		/// Follows the same lazy cached-delegate pattern as GetGetScopeSetHandler, but for
		/// JsonSerialize.
		/// </summary>
		static Delegate GetJsonSerializeHandler()
		{
			if (cb_jsonSerialize == null)
				cb_jsonSerialize = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>) n_JsonSerialize);
			return cb_jsonSerialize;
		}

		static IntPtr n_JsonSerialize(IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<TokenResponse>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Runs JsonSerialize, which may be a managed override, and hands Java a new local
			// reference to the resulting JSONObject.
			return JNIEnv.ToLocalJniHandle(__this.JsonSerialize());
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse']/method[@name='jsonSerialize' and count(parameter)=0]"
		#pragma warning disable 0169
		[Register("jsonSerialize", "()Lorg/json/JSONObject;", "GetJsonSerializeHandler")]
		public virtual unsafe global::Org.Json.JSONObject JsonSerialize()
		{
			if (id_jsonSerialize == IntPtr.Zero)
				id_jsonSerialize = JNIEnv.GetMethodID(class_ref, "jsonSerialize", "()Lorg/json/JSONObject;");


			// Makes the same exact-type check as ScopeSet: a managed subclass reaches the Java
			// implementation nonvirtually, using a method ID that is looked up on each call.
			if (GetType() == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject>(JNIEnv.CallObjectMethod(Handle, id_jsonSerialize), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "jsonSerialize", "()Lorg/json/JSONObject;")), JniHandleOwnership.TransferLocalRef);
		}

		#pragma warning restore 0169

		/// <summary>
		/// Follows the same lazy cached-delegate pattern, for JsonSerializeString.
		/// </summary>
		static Delegate GetJsonSerializeStringHandler()
		{
			if (cb_jsonSerializeString == null)
				cb_jsonSerializeString = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>) n_JsonSerializeString);
			return cb_jsonSerializeString;
		}

		static IntPtr n_JsonSerializeString(IntPtr jnienv, IntPtr native__this)
		{
			var __this = GetObject<TokenResponse>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString creates the Java string that is returned to the Java caller as a local
			// reference.
			return JNIEnv.NewString(__this.JsonSerializeString());
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse']/method[@name='jsonSerializeString' and count(parameter)=0]"
		#pragma warning disable 0169
		[Register("jsonSerializeString", "()Ljava/lang/String;", "GetJsonSerializeStringHandler")]
		public virtual unsafe string JsonSerializeString()
		{
			if (id_jsonSerializeString == IntPtr.Zero)
				id_jsonSerializeString = JNIEnv.GetMethodID(class_ref, "jsonSerializeString", "()Ljava/lang/String;");


			// Makes the same exact-type and nonvirtual split as JsonSerialize. The returned Java
			// string is converted to managed text, and its reference is released.
			if (GetType() == ThresholdType)
				return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_jsonSerializeString), JniHandleOwnership.TransferLocalRef);
			else
				return JNIEnv.GetString(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "jsonSerializeString", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
		}

#pragma warning restore 0169
		// Metadata.xml XPath class reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse$Builder']"
		[global::Android.Runtime.Register("net/openid/appauth/TokenResponse$Builder", DoNotGenerateAcw=true)]
		public sealed partial class Builder : global::Java.Lang.Object
		{

			/// <summary>
			/// Constructor and method IDs for the Java builder. They are resolved on first use and
			/// shared by all Builder instances.
			/// </summary>
			static IntPtr id_ctor_Lnet_openid_appauth_TokenRequest_;
			static IntPtr id_build;
			static IntPtr id_fromResponseJson_Lorg_json_JSONObject_;
			static IntPtr id_fromResponseJsonString_Ljava_lang_String_;
			static IntPtr id_setAccessToken_Ljava_lang_String_;
			static IntPtr id_setAccessTokenExpirationTime_Ljava_lang_Long_;
			static IntPtr id_setAccessTokenExpiresIn_Ljava_lang_Long_;
			static IntPtr id_setAdditionalParameters_Ljava_util_Map_;
			static IntPtr id_setIdToken_Ljava_lang_String_;
			static IntPtr id_setRefreshToken_Ljava_lang_String_;
			static IntPtr id_setRequest_Lnet_openid_appauth_TokenRequest_;
			static IntPtr id_setScope_Ljava_lang_String_;
			static IntPtr id_setScopes_Ljava_lang_Iterable_;
			static IntPtr id_setScopes_arrayLjava_lang_String_;
			static IntPtr id_setTokenType_Ljava_lang_String_;
			/// <summary>
			/// This Builder has its own class cache, separate from the outer TokenResponse one. The
			/// $ in the JNI name marks a Java nested class.
			/// </summary>
			internal static IntPtr java_class_handle;

			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("net/openid/appauth/TokenResponse$Builder", ref java_class_handle);
				}
			}

			/// <summary>
			/// Used in the same way as the outer ThresholdClass.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Builder); }
			}

			/// <summary>
			/// Wraps a Java builder returned through JNI, as every setter and FromResponseJson call
			/// returns one.
			/// </summary>
			internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}


			// Metadata.xml XPath constructor reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse$Builder']/constructor[@name='TokenResponse.Builder' and count(parameter)=1 and parameter[1][@type='net.openid.appauth.TokenRequest']]"
			[Register (".ctor", "(Lnet/openid/appauth/TokenRequest;)V", "")]
			public unsafe Builder (global::OpenId.AppAuth.TokenRequest request) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The base call attaches no handle. If a handle is already set when the body runs,
				// the Java object already exists and no second instance is created.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// A one-slot argument array on the stack carries the TokenRequest reference;
					// it is valid only while this constructor runs.
					JValue *__args = stackalloc JValue [1];
					__args [0] = new JValue (request);
					if (GetType () != typeof (Builder)) {
						SetHandle (
								JNIEnv.StartCreateInstance (GetType (), "(Lnet/openid/appauth/TokenRequest;)V", __args),
								JniHandleOwnership.TransferLocalRef);
						JNIEnv.FinishCreateInstance (Handle, "(Lnet/openid/appauth/TokenRequest;)V", __args);
						return;
					}

					// The constructor is looked up by the JNI name <init>, with a signature that
					// takes a TokenRequest and returns void.
					if (id_ctor_Lnet_openid_appauth_TokenRequest_ == IntPtr.Zero)
						id_ctor_Lnet_openid_appauth_TokenRequest_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lnet/openid/appauth/TokenRequest;)V");
					// StartCreateInstance allocates the Java object, and SetHandle binds it to
					// this wrapper before FinishCreateInstance runs the Java constructor. This
					// order means the peer is already registered when the constructor code
					// executes.
					SetHandle (
							JNIEnv.StartCreateInstance (class_ref, id_ctor_Lnet_openid_appauth_TokenRequest_, __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lnet_openid_appauth_TokenRequest_, __args);
				} finally {
					// Only the handle of request was copied into the argument, so the wrapper is
					// kept alive until both JNI steps have finished.
					GC.KeepAlive (request);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse$Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lnet/openid/appauth/TokenResponse;", "")]
			public unsafe global::OpenId.AppAuth.TokenResponse Build ()
			{
				// Returns a wrapper for the TokenResponse that the Java build method produces. Set
				// the values first, through the setters or FromResponseJson.
				if (id_build == IntPtr.Zero)
					id_build = JNIEnv.GetMethodID (class_ref, "build", "()Lnet/openid/appauth/TokenResponse;");
				return global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.TokenResponse> (JNIEnv.CallObjectMethod (Handle, id_build), JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse$Builder']/method[@name='fromResponseJson' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
			[Register ("fromResponseJson", "(Lorg/json/JSONObject;)Lnet/openid/appauth/TokenResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.TokenResponse.Builder FromResponseJson (global::Org.Json.JSONObject json)
			{
				// Passes the Java JSONObject to the builder and returns the builder wrapper, so
				// more setters can be chained afterwards.
				if (id_fromResponseJson_Lorg_json_JSONObject_ == IntPtr.Zero)
					id_fromResponseJson_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "fromResponseJson", "(Lorg/json/JSONObject;)Lnet/openid/appauth/TokenResponse$Builder;");
				try {
					JValue *__args = stackalloc JValue [1];
					__args [0] = new JValue (json);
					global::OpenId.AppAuth.TokenResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.TokenResponse.Builder> (JNIEnv.CallObjectMethod (Handle, id_fromResponseJson_Lorg_json_JSONObject_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					GC.KeepAlive (json);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse$Builder']/method[@name='fromResponseJsonString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("fromResponseJsonString", "(Ljava/lang/String;)Lnet/openid/appauth/TokenResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.TokenResponse.Builder FromResponseJsonString (string jsonStr)
			{
				if (id_fromResponseJsonString_Ljava_lang_String_ == IntPtr.Zero)
					id_fromResponseJsonString_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "fromResponseJsonString", "(Ljava/lang/String;)Lnet/openid/appauth/TokenResponse$Builder;");
				// The managed side only converts the text to a Java string and releases it in
				// finally; parsing is left to the Java method.
				IntPtr native_jsonStr = JNIEnv.NewString (jsonStr);
				try {
					JValue *__args = stackalloc JValue [1];
					__args [0] = new JValue (native_jsonStr);
					global::OpenId.AppAuth.TokenResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.TokenResponse.Builder> (JNIEnv.CallObjectMethod (Handle, id_fromResponseJsonString_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_jsonStr);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse$Builder']/method[@name='setAccessToken' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setAccessToken", "(Ljava/lang/String;)Lnet/openid/appauth/TokenResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.TokenResponse.Builder SetAccessToken (string accessToken)
			{
				// This is the usual setter pattern: resolve the ID once, convert the argument,
				// make the call, wrap the returned builder, then release the temporary reference.
				if (id_setAccessToken_Ljava_lang_String_ == IntPtr.Zero)
					id_setAccessToken_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAccessToken", "(Ljava/lang/String;)Lnet/openid/appauth/TokenResponse$Builder;");
				IntPtr native_accessToken = JNIEnv.NewString (accessToken);
				try {
					JValue *__args = stackalloc JValue [1];
					__args [0] = new JValue (native_accessToken);
					// GetObject with TransferLocalRef takes over the returned builder reference.
					// Returning it allows chains such as new
					// Builder(request).SetAccessToken(a).SetTokenType(t).Build().
					global::OpenId.AppAuth.TokenResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.TokenResponse.Builder> (JNIEnv.CallObjectMethod (Handle, id_setAccessToken_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_accessToken);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse$Builder']/method[@name='setAccessTokenExpirationTime' and count(parameter)=1 and parameter[1][@type='java.lang.Long']]"
			[Register ("setAccessTokenExpirationTime", "(Ljava/lang/Long;)Lnet/openid/appauth/TokenResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.TokenResponse.Builder SetAccessTokenExpirationTime (global::Java.Lang.Long expiresAt)
			{
				// Passes the boxed Long as it is, and null stays null. The managed side does no
				// arithmetic on the time value.
				if (id_setAccessTokenExpirationTime_Ljava_lang_Long_ == IntPtr.Zero)
					id_setAccessTokenExpirationTime_Ljava_lang_Long_ = JNIEnv.GetMethodID (class_ref, "setAccessTokenExpirationTime", "(Ljava/lang/Long;)Lnet/openid/appauth/TokenResponse$Builder;");
				try {
					JValue *__args = stackalloc JValue [1];
					__args [0] = new JValue (expiresAt);
					global::OpenId.AppAuth.TokenResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.TokenResponse.Builder> (JNIEnv.CallObjectMethod (Handle, id_setAccessTokenExpirationTime_Ljava_lang_Long_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					GC.KeepAlive (expiresAt);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse$Builder']/method[@name='setAccessTokenExpiresIn' and count(parameter)=1 and parameter[1][@type='java.lang.Long']]"
			[Register ("setAccessTokenExpiresIn", "(Ljava/lang/Long;)Lnet/openid/appauth/TokenResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.TokenResponse.Builder SetAccessTokenExpiresIn (global::Java.Lang.Long expiresIn)
			{
				// Forwards expiresIn unchanged. Apart from the argument's name, it differs from
				// SetAccessTokenExpirationTime only in which Java method it calls.
				if (id_setAccessTokenExpiresIn_Ljava_lang_Long_ == IntPtr.Zero)
					id_setAccessTokenExpiresIn_Ljava_lang_Long_ = JNIEnv.GetMethodID (class_ref, "setAccessTokenExpiresIn", "(Ljava/lang/Long;)Lnet/openid/appauth/TokenResponse$Builder;");
				try {
					JValue *__args = stackalloc JValue [1];
					__args [0] = new JValue (expiresIn);
					global::OpenId.AppAuth.TokenResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.TokenResponse.Builder> (JNIEnv.CallObjectMethod (Handle, id_setAccessTokenExpiresIn_Ljava_lang_Long_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					GC.KeepAlive (expiresIn);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse$Builder']/method[@name='setAdditionalParameters' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.String&gt;']]"
			[Register ("setAdditionalParameters", "(Ljava/util/Map;)Lnet/openid/appauth/TokenResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.TokenResponse.Builder SetAdditionalParameters (global::System.Collections.Generic.IDictionary<string, string> additionalParameters)
			{
				if (id_setAdditionalParameters_Ljava_util_Map_ == IntPtr.Zero)
					id_setAdditionalParameters_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "setAdditionalParameters", "(Ljava/util/Map;)Lnet/openid/appauth/TokenResponse$Builder;");
				// Converts the generic dictionary into a Java Map local reference, which is
				// deleted in finally. KeepAlive also keeps the managed dictionary alive until the
				// call ends.
				IntPtr native_additionalParameters = JavaDictionary<string, string>.ToLocalJniHandle (additionalParameters);
				try {
					JValue *__args = stackalloc JValue [1];
					__args [0] = new JValue (native_additionalParameters);
					global::OpenId.AppAuth.TokenResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.TokenResponse.Builder> (JNIEnv.CallObjectMethod (Handle, id_setAdditionalParameters_Ljava_util_Map_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_additionalParameters);
					GC.KeepAlive (additionalParameters);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse$Builder']/method[@name='setIdToken' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setIdToken", "(Ljava/lang/String;)Lnet/openid/appauth/TokenResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.TokenResponse.Builder SetIdToken (string idToken)
			{
				if (id_setIdToken_Ljava_lang_String_ == IntPtr.Zero)
					id_setIdToken_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setIdToken", "(Ljava/lang/String;)Lnet/openid/appauth/TokenResponse$Builder;");
				// Uses the string-setter pattern: a temporary Java string that is deleted after
				// the call.
				IntPtr native_idToken = JNIEnv.NewString (idToken);
				try {
					JValue *__args = stackalloc JValue [1];
					__args [0] = new JValue (native_idToken);
					global::OpenId.AppAuth.TokenResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.TokenResponse.Builder> (JNIEnv.CallObjectMethod (Handle, id_setIdToken_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_idToken);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse$Builder']/method[@name='setRefreshToken' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setRefreshToken", "(Ljava/lang/String;)Lnet/openid/appauth/TokenResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.TokenResponse.Builder SetRefreshToken (string refreshToken)
			{
				if (id_setRefreshToken_Ljava_lang_String_ == IntPtr.Zero)
					id_setRefreshToken_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setRefreshToken", "(Ljava/lang/String;)Lnet/openid/appauth/TokenResponse$Builder;");
				// Uses the same string-setter pattern, on setRefreshToken.
				IntPtr native_refreshToken = JNIEnv.NewString (refreshToken);
				try {
					JValue *__args = stackalloc JValue [1];
					__args [0] = new JValue (native_refreshToken);
					global::OpenId.AppAuth.TokenResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.TokenResponse.Builder> (JNIEnv.CallObjectMethod (Handle, id_setRefreshToken_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_refreshToken);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse$Builder']/method[@name='setRequest' and count(parameter)=1 and parameter[1][@type='net.openid.appauth.TokenRequest']]"
			[Register ("setRequest", "(Lnet/openid/appauth/TokenRequest;)Lnet/openid/appauth/TokenResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.TokenResponse.Builder SetRequest (global::OpenId.AppAuth.TokenRequest request)
			{
				// The TokenRequest peer is passed directly. No temporary reference is created
				// here, so the finally block only needs KeepAlive and no DeleteLocalRef.
				if (id_setRequest_Lnet_openid_appauth_TokenRequest_ == IntPtr.Zero)
					id_setRequest_Lnet_openid_appauth_TokenRequest_ = JNIEnv.GetMethodID (class_ref, "setRequest", "(Lnet/openid/appauth/TokenRequest;)Lnet/openid/appauth/TokenResponse$Builder;");
				try {
					JValue *__args = stackalloc JValue [1];
					__args [0] = new JValue (request);
					global::OpenId.AppAuth.TokenResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.TokenResponse.Builder> (JNIEnv.CallObjectMethod (Handle, id_setRequest_Lnet_openid_appauth_TokenRequest_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					GC.KeepAlive (request);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse$Builder']/method[@name='setScope' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setScope", "(Ljava/lang/String;)Lnet/openid/appauth/TokenResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.TokenResponse.Builder SetScope (string scope)
			{
				if (id_setScope_Ljava_lang_String_ == IntPtr.Zero)
					id_setScope_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setScope", "(Ljava/lang/String;)Lnet/openid/appauth/TokenResponse$Builder;");
				// Sends the scope as one string. Both SetScopes overloads take the scope values
				// separately instead.
				IntPtr native_scope = JNIEnv.NewString (scope);
				try {
					JValue *__args = stackalloc JValue [1];
					__args [0] = new JValue (native_scope);
					global::OpenId.AppAuth.TokenResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.TokenResponse.Builder> (JNIEnv.CallObjectMethod (Handle, id_setScope_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_scope);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse$Builder']/method[@name='setScopes' and count(parameter)=1 and parameter[1][@type='java.lang.Iterable&lt;java.lang.String&gt;']]"
			[Register ("setScopes", "(Ljava/lang/Iterable;)Lnet/openid/appauth/TokenResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.TokenResponse.Builder SetScopes (global::Java.Lang.IIterable scopes)
			{
				// This overload takes an existing Java Iterable of strings and passes it through
				// without conversion.
				if (id_setScopes_Ljava_lang_Iterable_ == IntPtr.Zero)
					id_setScopes_Ljava_lang_Iterable_ = JNIEnv.GetMethodID (class_ref, "setScopes", "(Ljava/lang/Iterable;)Lnet/openid/appauth/TokenResponse$Builder;");
				try {
					JValue *__args = stackalloc JValue [1];
					__args [0] = new JValue (scopes);
					global::OpenId.AppAuth.TokenResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.TokenResponse.Builder> (JNIEnv.CallObjectMethod (Handle, id_setScopes_Ljava_lang_Iterable_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					GC.KeepAlive (scopes);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse$Builder']/method[@name='setScopes' and count(parameter)=1 and parameter[1][@type='java.lang.String...']]"
			[Register ("setScopes", "([Ljava/lang/String;)Lnet/openid/appauth/TokenResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.TokenResponse.Builder SetScopes (params string[] scopes)
			{
				// With params, callers can write SetScopes("openid", "profile"), and the two
				// strings become a two-element Java String[] built by NewArray.
				if (id_setScopes_arrayLjava_lang_String_ == IntPtr.Zero)
					id_setScopes_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setScopes", "([Ljava/lang/String;)Lnet/openid/appauth/TokenResponse$Builder;");
				IntPtr native_scopes = JNIEnv.NewArray (scopes);
				try {
					JValue *__args = stackalloc JValue [1];
					__args [0] = new JValue (native_scopes);
					global::OpenId.AppAuth.TokenResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.TokenResponse.Builder> (JNIEnv.CallObjectMethod (Handle, id_setScopes_arrayLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					// After the call, CopyArray writes the Java array's elements back into the
					// managed array, and then the local reference is freed. When scopes is null,
					// both steps are skipped.
					if (scopes != null) {
						JNIEnv.CopyArray (native_scopes, scopes);
						JNIEnv.DeleteLocalRef (native_scopes);
					}
					GC.KeepAlive (scopes);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.openid.appauth']/class[@name='TokenResponse$Builder']/method[@name='setTokenType' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setTokenType", "(Ljava/lang/String;)Lnet/openid/appauth/TokenResponse$Builder;", "")]
			public unsafe global::OpenId.AppAuth.TokenResponse.Builder SetTokenType (string tokenType)
			{
				if (id_setTokenType_Ljava_lang_String_ == IntPtr.Zero)
					id_setTokenType_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setTokenType", "(Ljava/lang/String;)Lnet/openid/appauth/TokenResponse$Builder;");
				// Sends the string unchanged; TokenTypeBearer holds the "bearer" value for
				// comparison or use here.
				IntPtr native_tokenType = JNIEnv.NewString (tokenType);
				try {
					JValue *__args = stackalloc JValue [1];
					__args [0] = new JValue (native_tokenType);
					global::OpenId.AppAuth.TokenResponse.Builder __ret = global::Java.Lang.Object.GetObject<global::OpenId.AppAuth.TokenResponse.Builder> (JNIEnv.CallObjectMethod (Handle, id_setTokenType_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					JNIEnv.DeleteLocalRef (native_tokenType);
				}
			}
		}
	}
}
