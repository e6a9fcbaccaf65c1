/*
 * Exposes the Java class net/openid/appauth/RegistrationRequest and its nested Builder to C#
 * through JNI. The properties and methods look up a Java field or method ID on first use, cache it
 * in a static field, and then read, write or call through the instance's Handle. Managed arguments
 * become local JNI references passed in JValue arrays and are released in finally blocks after the
 * Java call; results come back as local references that the wrapping call takes over. A Builder is
 * created from a configuration and redirect URIs, adjusted with chained setters, and turned into a
 * RegistrationRequest by Build. That request can be serialized to JSON or recreated from a JSON
 * string or JSONObject.
 */
using System;
using Android.Runtime;
using System.Collections.Generic;
using System.Collections;
using Org.Json;

namespace OpenId.AppAuth
{
    /// <summary>
    /// Managed peer of the Java RegistrationRequest. DoNotGenerateAcw means no Java callable
    /// wrapper is produced for this type itself, so it only wraps Java instances that already exist
    /// or that Java factory methods return.
    /// </summary>
    [Register("net/openid/appauth/RegistrationRequest", DoNotGenerateAcw = true)]
    public class RegistrationRequest : Java.Lang.Object
    {
        /// <summary>
        /// The Register attributes map these constants to the Java static fields of the same names.
        /// As C# const values they are copied into callers at build time, so a change here only
        /// reaches code that is rebuilt.
        /// </summary>
        [Register("APPLICATION_TYPE_NATIVE")]
        public const string ApplicationTypeNative = "native";
        [Register("SUBJECT_TYPE_PAIRWISE")]
        public const string SubjectTypePairwise = "pairwise";
        [Register("SUBJECT_TYPE_PUBLIC")]
        public const string SubjectTypePublic = "public";

        /// <summary>
        /// Cached JNI field IDs, one per Java instance field read by the properties below. Zero
        /// means the ID has not been looked up yet. Two threads reaching the first use together may
        /// both look it up and store the same ID.
        /// </summary>
        private static nint additionalParameters_jfieldId;
        private static nint applicationType_jfieldId;
        private static nint configuration_jfieldId;
        private static nint grantTypes_jfieldId;
        private static nint redirectUris_jfieldId;
        private static nint responseTypes_jfieldId;
        private static nint subjectType_jfieldId;
        private static nint tokenEndpointAuthenticationMethod_jfieldId;

        /// <summary>
        /// Holds the Java class reference once FindClass has resolved it; class_ref passes it by
        /// ref so the lookup happens only on first use.
        /// </summary>
        internal static IntPtr java_class_handle;
        /// <summary>
        /// Every field and method ID lookup in the outer class resolves against this class
        /// reference, so it must point at RegistrationRequest and not at the nested Builder.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("net/openid/appauth/RegistrationRequest", ref java_class_handle); }
        }

        /// <summary>
        /// Tells the base Java.Lang.Object which Java class this wrapper stands for; JsonSerialize
        /// and the other virtual methods use it as the target of their non-virtual calls from
        /// subclasses.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        /// <summary>
        /// Compared with GetType() in the virtual methods to tell a plain RegistrationRequest apart
        /// from a managed subclass.
        /// </summary>
        protected override System.Type ThresholdType
        {
            get { return typeof(RegistrationRequest); }
        }

        /// <summary>
        /// Reads and writes the Java field additionalParameters (a java.util.Map) directly, without
        /// going through any Java getter or setter.
        /// </summary>
        [Register("additionalParameters")]
        public IDictionary AdditionalParameters
        {
            get
            {
                // The field ID is resolved with the JNI type descriptor of a Map; the descriptor
                // has to match the Java field's declared type, or the lookup fails.
                if (additionalParameters_jfieldId == IntPtr.Zero)
                    additionalParameters_jfieldId = JNIEnv.GetFieldID(class_ref, "additionalParameters", "Ljava/util/Map;");
                IntPtr value = JNIEnv.GetObjectField(Handle, additionalParameters_jfieldId);
                // TransferLocalRef hands the local reference from GetObjectField to the returned
                // dictionary wrapper, which then owns and releases it, so this getter does not
                // delete it.
                return JavaDictionary.FromJniHandle(value, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (additionalParameters_jfieldId == IntPtr.Zero)
                    additionalParameters_jfieldId = JNIEnv.GetFieldID(class_ref, "additionalParameters", "Ljava/util/Map;");
                // The dictionary is converted to a local reference to a Java Map that exists only
                // for this call.
                IntPtr local_value = JavaDictionary.ToLocalJniHandle(value);
                try
                {
                    JNIEnv.SetField(Handle, additionalParameters_jfieldId, local_value);
                }
                finally
                {
                    // The Java field keeps its own reference to the map after SetField, so the
                    // local reference can be dropped. The finally block drops it even when
                    // SetField throws, so local references don't pile up.
                    JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        /// <summary>
        /// Wraps the Java String field applicationType. ApplicationTypeNative above is one value
        /// for it.
        /// </summary>
        [Register("applicationType")]
        public System.String ApplicationType
        {
            get
            {
                if (applicationType_jfieldId == IntPtr.Zero)
                    applicationType_jfieldId = JNIEnv.GetFieldID(class_ref, "applicationType", "Ljava/lang/String;");
                IntPtr value = JNIEnv.GetObjectField(Handle, applicationType_jfieldId);
                // GetString turns the Java string into a managed string and releases the local
                // reference, as TransferLocalRef instructs.
                return JNIEnv.GetString(value, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (applicationType_jfieldId == IntPtr.Zero)
                    applicationType_jfieldId = JNIEnv.GetFieldID(class_ref, "applicationType", "Ljava/lang/String;");
                // NewString makes a new Java string from the managed value. The finally block
                // below deletes the local reference after the field has taken its own.
                IntPtr local_value = JNIEnv.NewString(value);
                try
                {
                    JNIEnv.SetField(Handle, applicationType_jfieldId, local_value);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        /// <summary>
        /// Wraps the Java field that holds the AuthorizationServiceConfiguration object.
        /// </summary>
        [Register("configuration")]
        public AuthorizationServiceConfiguration Configuration
        {
            get
            {
                if (configuration_jfieldId == IntPtr.Zero)
                    configuration_jfieldId = JNIEnv.GetFieldID(class_ref, "configuration", "Lnet/openid/appauth/AuthorizationServiceConfiguration;");
                IntPtr value = JNIEnv.GetObjectField(Handle, configuration_jfieldId);
                // GetObject looks up or creates the managed AuthorizationServiceConfiguration for
                // the returned Java reference and takes over the local reference.
                return GetObject<AuthorizationServiceConfiguration>(value, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (configuration_jfieldId == IntPtr.Zero)
                    configuration_jfieldId = JNIEnv.GetFieldID(class_ref, "configuration", "Lnet/openid/appauth/AuthorizationServiceConfiguration;");
                // ToLocalJniHandle gives a new local reference to the Java object behind the
                // managed configuration, so that the finally block can delete it without touching
                // the wrapper's own handle.
                IntPtr local_value = JNIEnv.ToLocalJniHandle(value);
                try
                {
                    JNIEnv.SetField(Handle, configuration_jfieldId, local_value);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        /// <summary>
        /// Wraps the Java List field grantTypes as a non-generic IList. The getter and setter work
        /// the same way as for RedirectUris and ResponseTypes.
        /// </summary>
        [Register("grantTypes")]
        public IList GrantTypes
        {
            get
            {
                if (grantTypes_jfieldId == IntPtr.Zero)
                    grantTypes_jfieldId = JNIEnv.GetFieldID(class_ref, "grantTypes", "Ljava/util/List;");
                IntPtr value = JNIEnv.GetObjectField(Handle, grantTypes_jfieldId);
                return JavaList.FromJniHandle(value, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (grantTypes_jfieldId == IntPtr.Zero)
                    grantTypes_jfieldId = JNIEnv.GetFieldID(class_ref, "grantTypes", "Ljava/util/List;");
                // JavaList.ToLocalJniHandle turns the managed list into a local reference to a
                // Java List, which the Java field then keeps.
                IntPtr local_value = JavaList.ToLocalJniHandle(value);
                try
                {
                    JNIEnv.SetField(Handle, grantTypes_jfieldId, local_value);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        /// <summary>
        /// Wraps the Java List field redirectUris. Only the field name differs from GrantTypes.
        /// </summary>
        [Register("redirectUris")]
        public IList RedirectUris
        {
            get
            {
                if (redirectUris_jfieldId == IntPtr.Zero)
                    redirectUris_jfieldId = JNIEnv.GetFieldID(class_ref, "redirectUris", "Ljava/util/List;");
                IntPtr value = JNIEnv.GetObjectField(Handle, redirectUris_jfieldId);
                return JavaList.FromJniHandle(value, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (redirectUris_jfieldId == IntPtr.Zero)
                    redirectUris_jfieldId = JNIEnv.GetFieldID(class_ref, "redirectUris", "Ljava/util/List;");
                IntPtr local_value = JavaList.ToLocalJniHandle(value);
                try
                {
                    JNIEnv.SetField(Handle, redirectUris_jfieldId, local_value);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        /// <summary>
        /// Wraps the Java List field responseTypes. Only the field name differs from GrantTypes.
        /// </summary>
        [Register("responseTypes")]
        public IList ResponseTypes
        {
            get
            {
                if (responseTypes_jfieldId == IntPtr.Zero)
                    responseTypes_jfieldId = JNIEnv.GetFieldID(class_ref, "responseTypes", "Ljava/util/List;");
                IntPtr value = JNIEnv.GetObjectField(Handle, responseTypes_jfieldId);
                return JavaList.FromJniHandle(value, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (responseTypes_jfieldId == IntPtr.Zero)
                    responseTypes_jfieldId = JNIEnv.GetFieldID(class_ref, "responseTypes", "Ljava/util/List;");
                IntPtr local_value = JavaList.ToLocalJniHandle(value);
                try
                {
                    JNIEnv.SetField(Handle, responseTypes_jfieldId, local_value);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        /// <summary>
        /// Wraps the Java String field subjectType. SubjectTypePairwise and SubjectTypePublic above
        /// are values for it.
        /// </summary>
        [Register("subjectType")]
        public System.String SubjectType
        {
            get
            {
                if (subjectType_jfieldId == IntPtr.Zero)
                    subjectType_jfieldId = JNIEnv.GetFieldID(class_ref, "subjectType", "Ljava/lang/String;");
                IntPtr value = JNIEnv.GetObjectField(Handle, subjectType_jfieldId);
                return JNIEnv.GetString(value, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (subjectType_jfieldId == IntPtr.Zero)
                    subjectType_jfieldId = JNIEnv.GetFieldID(class_ref, "subjectType", "Ljava/lang/String;");
                IntPtr local_value = JNIEnv.NewString(value);
                try
                {
                    JNIEnv.SetField(Handle, subjectType_jfieldId, local_value);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        /// <summary>
        /// Wraps the Java String field tokenEndpointAuthenticationMethod. It is read and written
        /// the same way as ApplicationType.
        /// </summary>
        [Register("tokenEndpointAuthenticationMethod")]
        public System.String TokenEndpointAuthenticationMethod
        {
            get
            {
                if (tokenEndpointAuthenticationMethod_jfieldId == IntPtr.Zero)
                    tokenEndpointAuthenticationMethod_jfieldId = JNIEnv.GetFieldID(class_ref, "tokenEndpointAuthenticationMethod", "Ljava/lang/String;");
                IntPtr value = JNIEnv.GetObjectField(Handle, tokenEndpointAuthenticationMethod_jfieldId);
                return JNIEnv.GetString(value, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                if (tokenEndpointAuthenticationMethod_jfieldId == IntPtr.Zero)
                    tokenEndpointAuthenticationMethod_jfieldId = JNIEnv.GetFieldID(class_ref, "tokenEndpointAuthenticationMethod", "Ljava/lang/String;");
                IntPtr local_value = JNIEnv.NewString(value);
                try
                {
                    JNIEnv.SetField(Handle, tokenEndpointAuthenticationMethod_jfieldId, local_value);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(local_value);
                }
            }
        }

        /// <summary>
        /// Used by the runtime to wrap an existing Java object. transfer says whether the new
        /// wrapper takes over javaReference (and so must release it) or leaves it to the caller.
        /// </summary>
        protected RegistrationRequest(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Method ID of the string overload of jsonDeserialize, resolved on first call and cached.
        /// </summary>
        private static IntPtr id_jsonDeserialize_Ljava_lang_String_;
        /// <summary>
        /// Calls the static Java jsonDeserialize that parses a JSON string into a new
        /// RegistrationRequest. Any exception the Java side throws comes back to the caller as a
        /// managed exception.
        /// </summary>
        [Register("jsonDeserialize", "(Ljava/lang/String;)Lnet/openid/appauth/RegistrationRequest;", "")]
        public static unsafe RegistrationRequest JsonDeserialize(string jsonStr)
        {
            if (id_jsonDeserialize_Ljava_lang_String_ == IntPtr.Zero)
                id_jsonDeserialize_Ljava_lang_String_ = JNIEnv.GetStaticMethodID(class_ref, "jsonDeserialize", "(Ljava/lang/String;)Lnet/openid/appauth/RegistrationRequest;");
            // The Java string made from jsonStr is a local reference owned here, so the finally
            // block releases it whether the call returns or throws.
            IntPtr native_jsonStr = JNIEnv.NewString(jsonStr);
            try
            {
                // A one-slot argument array on the stack, matching the single String parameter in
                // the method's JNI signature.
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue(native_jsonStr);
                // The static call returns a local reference to the new Java object; GetObject
                // wraps it as a RegistrationRequest and takes ownership of that reference.
                RegistrationRequest __ret = GetObject<RegistrationRequest>(JNIEnv.CallStaticObjectMethod(class_ref, id_jsonDeserialize_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_jsonStr);
            }
        }

        private static IntPtr id_jsonDeserialize_Lorg_json_JSONObject_;
        /// <summary>
        /// Static Java jsonDeserialize overload that reads an already parsed org.json JSONObject.
        /// </summary>
        [Register("jsonDeserialize", "(Lorg/json/JSONObject;)Lnet/openid/appauth/RegistrationRequest;", "")]
        public static unsafe RegistrationRequest JsonDeserialize(Org.Json.JSONObject json)
        {
            if (id_jsonDeserialize_Lorg_json_JSONObject_ == IntPtr.Zero)
                id_jsonDeserialize_Lorg_json_JSONObject_ = JNIEnv.GetStaticMethodID(class_ref, "jsonDeserialize", "(Lorg/json/JSONObject;)Lnet/openid/appauth/RegistrationRequest;");
            JValue* __args = stackalloc JValue[1];
            // new JValue(json) stores only the JNI handle of the wrapper, so no reference of its
            // own is created and none has to be deleted.
            __args[0] = new JValue(json);
            RegistrationRequest __ret = GetObject<RegistrationRequest>(JNIEnv.CallStaticObjectMethod(class_ref, id_jsonDeserialize_Lorg_json_JSONObject_, __args), JniHandleOwnership.TransferLocalRef);
            // Keeps the json wrapper alive until the Java call has returned. Otherwise it could be
            // collected during the call, and the handle held in the argument array would no longer
            // be valid.
            GC.KeepAlive(json);
            return __ret;
        }

        /// <summary>
        /// Cached delegate for the Java-to-managed callback of jsonSerialize. Holding it in a
        /// static field keeps it from being collected while Java may still call it.
        /// </summary>
        static Delegate cb_jsonSerialize;
#pragma warning disable 0169
        /// <summary>
        /// Named as the connector in JsonSerialize's Register attribute. It builds the callback
        /// delegate on first request and returns the cached one after that.
        /// </summary>
        static Delegate GetJsonSerializeHandler()
        {
            if (cb_jsonSerialize == null)
                cb_jsonSerialize = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_JsonSerialize);
            return cb_jsonSerialize;
        }

        /// <summary>
        /// Entry point from Java when the jsonSerialize method of a managed subclass runs: it finds
        /// the managed object for the Java this and calls its JsonSerialize override.
        /// </summary>
        static IntPtr n_JsonSerialize(IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer because the Java caller still owns native__this; the wrapper must not
            // release it.
            RegistrationRequest __this = GetObject<RegistrationRequest>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The result goes back to Java as a new local reference, which the JNI call that
            // invoked this method hands on to its Java caller.
            return JNIEnv.ToLocalJniHandle(__this.JsonSerialize());
        }
#pragma warning restore 0169

        private static IntPtr id_jsonSerialize;
        /// <summary>
        /// Calls the Java jsonSerialize, which builds a JSONObject from this request. The method ID
        /// is cached like the field IDs.
        /// </summary>
        [Register("jsonSerialize", "()Lorg/json/JSONObject;", "GetJsonSerializeHandler")]
        public virtual unsafe Org.Json.JSONObject JsonSerialize()
        {
            if (id_jsonSerialize == IntPtr.Zero)
                id_jsonSerialize = JNIEnv.GetMethodID(class_ref, "jsonSerialize", "()Lorg/json/JSONObject;");

            // For an exact RegistrationRequest a normal virtual call is enough. For a managed
            // subclass a virtual call would be dispatched back to the override through
            // n_JsonSerialize, and base.JsonSerialize() would recurse, so the Java method of the
            // base class is called non-virtually instead.
            if (GetType() == ThresholdType)
                return GetObject<Org.Json.JSONObject>(JNIEnv.CallObjectMethod(Handle, id_jsonSerialize), JniHandleOwnership.TransferLocalRef);
            else
                return GetObject<Org.Json.JSONObject>(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "jsonSerialize", "()Lorg/json/JSONObject;")), JniHandleOwnership.TransferLocalRef);
        }

        static Delegate cb_jsonSerializeString;
#pragma warning disable 0169
        /// <summary>
        /// Connector named in JsonSerializeString's Register attribute; it caches the callback
        /// delegate the same way as GetJsonSerializeHandler.
        /// </summary>
        static Delegate GetJsonSerializeStringHandler()
        {
            if (cb_jsonSerializeString == null)
                cb_jsonSerializeString = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_JsonSerializeString);
            return cb_jsonSerializeString;
        }

        /// <summary>
        /// Java-to-managed callback for jsonSerializeString. It calls the managed override and
        /// returns its string to Java as a new local Java string.
        /// </summary>
        static IntPtr n_JsonSerializeString(IntPtr jnienv, IntPtr native__this)
        {
            RegistrationRequest __this = GetObject<RegistrationRequest>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(__this.JsonSerializeString());
        }
#pragma warning restore 0169

        private static IntPtr id_jsonSerializeString;
        /// <summary>
        /// Calls the Java jsonSerializeString, which returns this request as JSON text instead of a
        /// JSONObject.
        /// </summary>
        [Register("jsonSerializeString", "()Ljava/lang/String;", "GetJsonSerializeStringHandler")]
        public virtual unsafe string JsonSerializeString()
        {
            if (id_jsonSerializeString == IntPtr.Zero)
                id_jsonSerializeString = JNIEnv.GetMethodID(class_ref, "jsonSerializeString", "()Ljava/lang/String;");

            // The same dispatch choice as in JsonSerialize: virtual for the exact type,
            // non-virtual on the Java base class for subclasses. GetString then turns the returned
            // local reference into a managed string and releases it.
            if (GetType() == ThresholdType)
                return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_jsonSerializeString), JniHandleOwnership.TransferLocalRef);
            else
                return JNIEnv.GetString(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "jsonSerializeString", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
        }

        static Delegate cb_toJsonString;
#pragma warning disable 0169
        /// <summary>
        /// Connector named in ToJsonString's Register attribute; it caches the callback delegate
        /// for toJsonString.
        /// </summary>
        static Delegate GetToJsonStringHandler()
        {
            if (cb_toJsonString == null)
                cb_toJsonString = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_ToJsonString);
            return cb_toJsonString;
        }

        /// <summary>
        /// Java-to-managed callback that calls the managed ToJsonString override and returns the
        /// result to Java as a Java string.
        /// </summary>
        static IntPtr n_ToJsonString(IntPtr jnienv, IntPtr native__this)
        {
            RegistrationRequest __this = GetObject<RegistrationRequest>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(__this.ToJsonString());
        }
#pragma warning restore 0169

        private static IntPtr id_toJsonString;
        /// <summary>
        /// Calls the Java toJsonString and returns its String result as a managed string.
        /// </summary>
        [Register("toJsonString", "()Ljava/lang/String;", "GetToJsonStringHandler")]
        public virtual unsafe string ToJsonString()
        {
            if (id_toJsonString == IntPtr.Zero)
                id_toJsonString = JNIEnv.GetMethodID(class_ref, "toJsonString", "()Ljava/lang/String;");

            // A managed subclass must reach the Java base implementation non-virtually. Otherwise
            // the call would go back to its own override through n_ToJsonString.
            if (GetType() == ThresholdType)
                return JNIEnv.GetString(JNIEnv.CallObjectMethod(Handle, id_toJsonString), JniHandleOwnership.TransferLocalRef);
            else
                return JNIEnv.GetString(JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "toJsonString", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Managed peer of the nested Java class RegistrationRequest$Builder. Its setters return a
        /// Builder so that calls can be chained, ending with Build.
        /// </summary>
        [Register("net/openid/appauth/RegistrationRequest$Builder", DoNotGenerateAcw = true)]
        public sealed class Builder : Java.Lang.Object
        {
            /// <summary>
            /// The new modifier gives Builder its own cached class handle, separate from the outer
            /// class's java_class_handle in scope, so the two class references don't overwrite each
            /// other.
            /// </summary>
            internal new static IntPtr java_class_handle;
            internal static IntPtr class_ref
            {
                get { return JNIEnv.FindClass("net/openid/appauth/RegistrationRequest$Builder", ref java_class_handle); }
            }

            /// <summary>
            /// Points the base Java.Lang.Object at the Builder's Java class, not at
            /// RegistrationRequest.
            /// </summary>
            protected override IntPtr ThresholdClass
            {
                get { return class_ref; }
            }

            protected override System.Type ThresholdType
            {
                get { return typeof(RegistrationRequest.Builder); }
            }

            /// <summary>
            /// Wraps an existing Java Builder, such as those the chained setters return through
            /// GetObject.
            /// </summary>
            internal Builder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            private static IntPtr id_ctor_Lnet_openid_appauth_AuthorizationServiceConfiguration_Ljava_util_List_;
            /// <summary>
            /// Creates a new Java Builder from a service configuration and a list of redirect URIs.
            /// It starts with a zero handle and attaches the real Java object below.
            /// </summary>
            [Register(".ctor", "(Lnet/openid/appauth/AuthorizationServiceConfiguration;Ljava/util/List;)V", "")]
            public unsafe Builder(AuthorizationServiceConfiguration configuration, System.Collections.Generic.IList<Android.Net.Uri> redirectUri) : base((IntPtr)0, JniHandleOwnership.DoNotTransfer)
            {
                // If a Java object is already bound to this instance, it is not created a second
                // time.
                if (Handle != IntPtr.Zero)
                    return;

                // The redirect URI list is copied into a Java List that exists only for the
                // constructor call; the finally block deletes this local reference.
                IntPtr native_redirectUri = JavaList<Android.Net.Uri>.ToLocalJniHandle(redirectUri);
                try
                {
                    // Two argument slots, in the order of the Java constructor signature: the
                    // configuration first, then the List.
                    JValue* __args = stackalloc JValue[2];
                    __args[0] = new JValue(configuration);
                    __args[1] = new JValue(native_redirectUri);
                    if (GetType() != typeof(RegistrationRequest.Builder))
                    {
                        SetHandle(
                                JNIEnv.StartCreateInstance(GetType(), "(Lnet/openid/appauth/AuthorizationServiceConfiguration;Ljava/util/List;)V", __args),
                                JniHandleOwnership.TransferLocalRef);
                        JNIEnv.FinishCreateInstance(Handle, "(Lnet/openid/appauth/AuthorizationServiceConfiguration;Ljava/util/List;)V", __args);
                        return;
                    }

                    // The constructor ID is resolved once against the Builder class with the name
                    // <init>, which JNI uses for constructors.
                    if (id_ctor_Lnet_openid_appauth_AuthorizationServiceConfiguration_Ljava_util_List_ == IntPtr.Zero)
                        id_ctor_Lnet_openid_appauth_AuthorizationServiceConfiguration_Ljava_util_List_ = JNIEnv.GetMethodID(class_ref, "<init>", "(Lnet/openid/appauth/AuthorizationServiceConfiguration;Ljava/util/List;)V");
                    // StartCreateInstance produces the Java object, and SetHandle ties it to this
                    // managed instance and takes over the local reference before the Java
                    // constructor runs.
                    SetHandle(
                            JNIEnv.StartCreateInstance(class_ref, id_ctor_Lnet_openid_appauth_AuthorizationServiceConfiguration_Ljava_util_List_, __args),
                            JniHandleOwnership.TransferLocalRef);
                    // FinishCreateInstance runs the Java constructor on the object that is already
                    // bound, with the same arguments.
                    JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Lnet_openid_appauth_AuthorizationServiceConfiguration_Ljava_util_List_, __args);
                }
                finally
                {
                    // The Java Builder keeps whatever it needs from the list argument, so the
                    // temporary local List reference can be released here even if construction
                    // threw.
                    JNIEnv.DeleteLocalRef(native_redirectUri);
                    // Keeps both managed arguments reachable until the JNI calls are done, since
                    // the argument array holds only their raw handles.
                    GC.KeepAlive(configuration);
                    GC.KeepAlive(redirectUri);
                }
            }

            private static IntPtr id_build;
            /// <summary>
            /// Calls the Java build and wraps the RegistrationRequest it returns. Building does not
            /// change this Builder, so it can be adjusted further afterwards.
            /// </summary>
            [Register("build", "()Lnet/openid/appauth/RegistrationRequest;", "")]
            public unsafe RegistrationRequest Build()
            {
                if (id_build == IntPtr.Zero)
                    id_build = JNIEnv.GetMethodID(class_ref, "build", "()Lnet/openid/appauth/RegistrationRequest;");
                // TransferLocalRef passes the returned local reference on to the new
                // RegistrationRequest wrapper, which then owns it.
                return GetObject<RegistrationRequest>(JNIEnv.CallObjectMethod(Handle, id_build), JniHandleOwnership.TransferLocalRef);
            }

            private static IntPtr id_setAdditionalParameters_Ljava_util_Map_;
            /// <summary>
            /// Replaces the additional request parameters. The string dictionary becomes a Java Map
            /// for the call, and the Builder returned by Java is wrapped for chaining.
            /// </summary>
            [Register("setAdditionalParameters", "(Ljava/util/Map;)Lnet/openid/appauth/RegistrationRequest$Builder;", "")]
            public unsafe RegistrationRequest.Builder SetAdditionalParameters(System.Collections.Generic.IDictionary<string, string> additionalParameters)
            {
                if (id_setAdditionalParameters_Ljava_util_Map_ == IntPtr.Zero)
                    id_setAdditionalParameters_Ljava_util_Map_ = JNIEnv.GetMethodID(class_ref, "setAdditionalParameters", "(Ljava/util/Map;)Lnet/openid/appauth/RegistrationRequest$Builder;");
                // The Java Map is a temporary local reference; the finally block deletes it after
                // the Java setter has taken its own copy or reference.
                IntPtr native_additionalParameters = JavaDictionary<string, string>.ToLocalJniHandle(additionalParameters);
                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(native_additionalParameters);
                    RegistrationRequest.Builder __ret = GetObject<RegistrationRequest.Builder>(JNIEnv.CallObjectMethod(Handle, id_setAdditionalParameters_Ljava_util_Map_, __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_additionalParameters);
                    // Keeps the managed dictionary alive until after the JNI call, in case the
                    // conversion above refers back to it.
                    GC.KeepAlive(additionalParameters);
                }
            }

            private static IntPtr id_setConfiguration_Lnet_openid_appauth_AuthorizationServiceConfiguration_;
            /// <summary>
            /// Sets the AuthorizationServiceConfiguration that the built request will carry.
            /// </summary>
            [Register("setConfiguration", "(Lnet/openid/appauth/AuthorizationServiceConfiguration;)Lnet/openid/appauth/RegistrationRequest$Builder;", "")]
            public unsafe RegistrationRequest.Builder SetConfiguration(AuthorizationServiceConfiguration configuration)
            {
                if (id_setConfiguration_Lnet_openid_appauth_AuthorizationServiceConfiguration_ == IntPtr.Zero)
                    id_setConfiguration_Lnet_openid_appauth_AuthorizationServiceConfiguration_ = JNIEnv.GetMethodID(class_ref, "setConfiguration", "(Lnet/openid/appauth/AuthorizationServiceConfiguration;)Lnet/openid/appauth/RegistrationRequest$Builder;");
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue(configuration);
                RegistrationRequest.Builder __ret = GetObject<RegistrationRequest.Builder>(JNIEnv.CallObjectMethod(Handle, id_setConfiguration_Lnet_openid_appauth_AuthorizationServiceConfiguration_, __args), JniHandleOwnership.TransferLocalRef);
                // Keeps the configuration wrapper alive until Java has returned, because the
                // argument array holds only its handle.
                GC.KeepAlive(configuration);
                return __ret;
            }

            private static IntPtr id_setGrantTypeValues_arrayLjava_lang_String_;
            /// <summary>
            /// Sets the grant types from individual strings. The params array is copied into a new
            /// Java String array for the call.
            /// </summary>
            [Register("setGrantTypeValues", "([Ljava/lang/String;)Lnet/openid/appauth/RegistrationRequest$Builder;", "")]
            public unsafe RegistrationRequest.Builder SetGrantTypeValues(params string[] grantTypeValues)
            {
                if (id_setGrantTypeValues_arrayLjava_lang_String_ == IntPtr.Zero)
                    id_setGrantTypeValues_arrayLjava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setGrantTypeValues", "([Ljava/lang/String;)Lnet/openid/appauth/RegistrationRequest$Builder;");
                // NewArray makes a Java array with copies of the elements; the finally block
                // releases it after the call.
                IntPtr native_grantTypeValues = JNIEnv.NewArray(grantTypeValues);
                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(native_grantTypeValues);
                    RegistrationRequest.Builder __ret = GetObject<RegistrationRequest.Builder>(JNIEnv.CallObjectMethod(Handle, id_setGrantTypeValues_arrayLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                    // The copy-back and the deletion of the local reference only happen for a
                    // non-null array; a null argument skips both.
                    if (grantTypeValues != null)
                    {
                        // CopyArray writes the Java array's elements back into the managed array,
                        // so any change the Java method made to the array elements shows up in the
                        // caller's array.
                        JNIEnv.CopyArray(native_grantTypeValues, grantTypeValues);
                        JNIEnv.DeleteLocalRef(native_grantTypeValues);
                    }

                    GC.KeepAlive(grantTypeValues);
                }
            }

            private static IntPtr id_setGrantTypeValues_Ljava_util_List_;
            /// <summary>
            /// Overload that takes the grant types as a list. The list becomes a temporary Java
            /// List, which is released once the setter returns.
            /// </summary>
            [Register("setGrantTypeValues", "(Ljava/util/List;)Lnet/openid/appauth/RegistrationRequest$Builder;", "")]
            public unsafe RegistrationRequest.Builder SetGrantTypeValues(System.Collections.Generic.IList<string> grantTypeValues)
            {
                if (id_setGrantTypeValues_Ljava_util_List_ == IntPtr.Zero)
                    id_setGrantTypeValues_Ljava_util_List_ = JNIEnv.GetMethodID(class_ref, "setGrantTypeValues", "(Ljava/util/List;)Lnet/openid/appauth/RegistrationRequest$Builder;");
                // JavaList<string>.ToLocalJniHandle builds the Java List that is passed to the
                // List overload of setGrantTypeValues.
                IntPtr native_grantTypeValues = JavaList<string>.ToLocalJniHandle(grantTypeValues);
                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(native_grantTypeValues);
                    RegistrationRequest.Builder __ret = GetObject<RegistrationRequest.Builder>(JNIEnv.CallObjectMethod(Handle, id_setGrantTypeValues_Ljava_util_List_, __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_grantTypeValues);
                    GC.KeepAlive(grantTypeValues);
                }
            }

            private static IntPtr id_setRedirectUriValues_arrayLandroid_net_Uri_;
            /// <summary>
            /// Sets the redirect URIs from individual Uri objects. The array is copied into a Java
            /// Uri array, and after the call its elements are copied back when the array is not
            /// null.
            /// </summary>
            [Register("setRedirectUriValues", "([Landroid/net/Uri;)Lnet/openid/appauth/RegistrationRequest$Builder;", "")]
            public unsafe RegistrationRequest.Builder SetRedirectUriValues(params Android.Net.Uri[] redirectUriValues)
            {
                if (id_setRedirectUriValues_arrayLandroid_net_Uri_ == IntPtr.Zero)
                    id_setRedirectUriValues_arrayLandroid_net_Uri_ = JNIEnv.GetMethodID(class_ref, "setRedirectUriValues", "([Landroid/net/Uri;)Lnet/openid/appauth/RegistrationRequest$Builder;");
                IntPtr native_redirectUriValues = JNIEnv.NewArray(redirectUriValues);
                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(native_redirectUriValues);
                    RegistrationRequest.Builder __ret = GetObject<RegistrationRequest.Builder>(JNIEnv.CallObjectMethod(Handle, id_setRedirectUriValues_arrayLandroid_net_Uri_, __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                    // As in the string-array setter, a null array skips the copy-back and the
                    // release.
                    if (redirectUriValues != null)
                    {
                        JNIEnv.CopyArray(native_redirectUriValues, redirectUriValues);
                        JNIEnv.DeleteLocalRef(native_redirectUriValues);
                    }

                    GC.KeepAlive(redirectUriValues);
                }
            }

            private static IntPtr id_setRedirectUriValues_Ljava_util_List_;
            /// <summary>
            /// List overload of setRedirectUriValues. It follows the same local-reference handling
            /// as the other list setters.
            /// </summary>
            [Register("setRedirectUriValues", "(Ljava/util/List;)Lnet/openid/appauth/RegistrationRequest$Builder;", "")]
            public unsafe RegistrationRequest.Builder SetRedirectUriValues(System.Collections.Generic.IList<Android.Net.Uri> redirectUriValues)
            {
                if (id_setRedirectUriValues_Ljava_util_List_ == IntPtr.Zero)
                    id_setRedirectUriValues_Ljava_util_List_ = JNIEnv.GetMethodID(class_ref, "setRedirectUriValues", "(Ljava/util/List;)Lnet/openid/appauth/RegistrationRequest$Builder;");
                IntPtr native_redirectUriValues = JavaList<Android.Net.Uri>.ToLocalJniHandle(redirectUriValues);
                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(native_redirectUriValues);
                    RegistrationRequest.Builder __ret = GetObject<RegistrationRequest.Builder>(JNIEnv.CallObjectMethod(Handle, id_setRedirectUriValues_Ljava_util_List_, __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_redirectUriValues);
                    GC.KeepAlive(redirectUriValues);
                }
            }

            private static IntPtr id_setResponseTypeValues_arrayLjava_lang_String_;
            /// <summary>
            /// Sets the response types from individual strings. It uses the same array round trip
            /// as SetGrantTypeValues.
            /// </summary>
            [Register("setResponseTypeValues", "([Ljava/lang/String;)Lnet/openid/appauth/RegistrationRequest$Builder;", "")]
            public unsafe RegistrationRequest.Builder SetResponseTypeValues(params string[] responseTypeValues)
            {
                if (id_setResponseTypeValues_arrayLjava_lang_String_ == IntPtr.Zero)
                    id_setResponseTypeValues_arrayLjava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setResponseTypeValues", "([Ljava/lang/String;)Lnet/openid/appauth/RegistrationRequest$Builder;");
                IntPtr native_responseTypeValues = JNIEnv.NewArray(responseTypeValues);
                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(native_responseTypeValues);
                    RegistrationRequest.Builder __ret = GetObject<RegistrationRequest.Builder>(JNIEnv.CallObjectMethod(Handle, id_setResponseTypeValues_arrayLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                    // A null responseTypeValues array skips both the copy-back and the deletion of
                    // the local reference.
                    if (responseTypeValues != null)
                    {
                        JNIEnv.CopyArray(native_responseTypeValues, responseTypeValues);
                        JNIEnv.DeleteLocalRef(native_responseTypeValues);
                    }

                    GC.KeepAlive(responseTypeValues);
                }
            }

            private static IntPtr id_setResponseTypeValues_Ljava_util_List_;
            /// <summary>
            /// List overload of setResponseTypeValues. It converts the list to a temporary Java
            /// List and releases it after the call.
            /// </summary>
            [Register("setResponseTypeValues", "(Ljava/util/List;)Lnet/openid/appauth/RegistrationRequest$Builder;", "")]
            public unsafe RegistrationRequest.Builder SetResponseTypeValues(System.Collections.Generic.IList<string> responseTypeValues)
            {
                if (id_setResponseTypeValues_Ljava_util_List_ == IntPtr.Zero)
                    id_setResponseTypeValues_Ljava_util_List_ = JNIEnv.GetMethodID(class_ref, "setResponseTypeValues", "(Ljava/util/List;)Lnet/openid/appauth/RegistrationRequest$Builder;");
                IntPtr native_responseTypeValues = JavaList<string>.ToLocalJniHandle(responseTypeValues);
                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(native_responseTypeValues);
                    RegistrationRequest.Builder __ret = GetObject<RegistrationRequest.Builder>(JNIEnv.CallObjectMethod(Handle, id_setResponseTypeValues_Ljava_util_List_, __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_responseTypeValues);
                    GC.KeepAlive(responseTypeValues);
                }
            }

            private static IntPtr id_setSubjectType_Ljava_lang_String_;
            /// <summary>
            /// Sets the subject type, for example SubjectTypePublic or SubjectTypePairwise defined
            /// above.
            /// </summary>
            [Register("setSubjectType", "(Ljava/lang/String;)Lnet/openid/appauth/RegistrationRequest$Builder;", "")]
            public unsafe RegistrationRequest.Builder SetSubjectType(string subjectType)
            {
                if (id_setSubjectType_Ljava_lang_String_ == IntPtr.Zero)
                    id_setSubjectType_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setSubjectType", "(Ljava/lang/String;)Lnet/openid/appauth/RegistrationRequest$Builder;");
                // The managed string becomes a new Java string. No KeepAlive is needed because
                // nothing on the Java side refers to the managed string.
                IntPtr native_subjectType = JNIEnv.NewString(subjectType);
                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(native_subjectType);
                    RegistrationRequest.Builder __ret = GetObject<RegistrationRequest.Builder>(JNIEnv.CallObjectMethod(Handle, id_setSubjectType_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                    // Deletes the temporary Java string even when the Java setter throws.
                    JNIEnv.DeleteLocalRef(native_subjectType);
                }
            }

            private static IntPtr id_setTokenEndpointAuthenticationMethod_Ljava_lang_String_;
            /// <summary>
            /// Sets the token endpoint authentication method string that the built request will
            /// carry.
            /// </summary>
            [Register("setTokenEndpointAuthenticationMethod", "(Ljava/lang/String;)Lnet/openid/appauth/RegistrationRequest$Builder;", "")]
            public unsafe RegistrationRequest.Builder SetTokenEndpointAuthenticationMethod(string tokenEndpointAuthenticationMethod)
            {
                if (id_setTokenEndpointAuthenticationMethod_Ljava_lang_String_ == IntPtr.Zero)
                    id_setTokenEndpointAuthenticationMethod_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "setTokenEndpointAuthenticationMethod", "(Ljava/lang/String;)Lnet/openid/appauth/RegistrationRequest$Builder;");
                IntPtr native_tokenEndpointAuthenticationMethod = JNIEnv.NewString(tokenEndpointAuthenticationMethod);
                try
                {
                    JValue* __args = stackalloc JValue[1];
                    __args[0] = new JValue(native_tokenEndpointAuthenticationMethod);
                    RegistrationRequest.Builder __ret = GetObject<RegistrationRequest.Builder>(JNIEnv.CallObjectMethod(Handle, id_setTokenEndpointAuthenticationMethod_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                    return __ret;
                }
                finally
                {
                    // The local Java string is no longer needed once the setter has returned, so
                    // it is deleted here.
                    JNIEnv.DeleteLocalRef(native_tokenEndpointAuthenticationMethod);
                }
            }
        }
    }
}
