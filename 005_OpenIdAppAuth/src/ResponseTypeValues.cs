/*
 * Exposes the Java class's response type constants as C# strings and ties this wrapper to its Java
 * class through a JNI class handle that is looked up on first use.
 */
using System;
using Android.Runtime;

namespace OpenId.AppAuth
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.openid.appauth']/class[@name='ResponseTypeValues']"
	[global::Android.Runtime.Register ("net/openid/appauth/ResponseTypeValues", DoNotGenerateAcw=true)]
	public sealed partial class ResponseTypeValues : global::Java.Lang.Object {
		[Register ("CODE")]
		public const string Code = "code";

		[Register ("ID_TOKEN")]
		public const string IdToken = "id_token";

		[Register ("TOKEN")]
		public const string Token = "token";

		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// java_class_handle is passed by ref so the found class reference can be kept for
				// later calls.
				return JNIEnv.FindClass ("net/openid/appauth/ResponseTypeValues", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ResponseTypeValues); }
		}

		/// <summary>
		/// transfer tells the base class how ownership of javaReference passes to this wrapper.
		/// </summary>
		internal ResponseTypeValues (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{}
	}
}
