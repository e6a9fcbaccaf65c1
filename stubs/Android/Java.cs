// Stand-in for the Java side of Mono.Android (Java.Lang, Java.IO, Java.Net, Java.Util, Org.Json) and the JNI
// binding runtime (Android.Runtime) that the AppAuth binding (005) is written against. The stand-in device
// has no Java VM: a Java.Lang.Object is a plain managed object, and a JNI call throws NotSupportedException.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    /// <summary>A JNI call argument: the handle of a Java object or a primitive value.</summary>
    public struct JValue
    {
        readonly long value;
        public JValue(IntPtr handle) { value = (long)handle; }
        public JValue(bool value) { this.value = value ? 1 : 0; }
        public JValue(int value) { this.value = value; }
        public JValue(long value) { this.value = value; }
        public JValue(IJavaObject value) { this.value = value == null ? 0 : (long)value.Handle; }
    }

    /// <summary>The JNI entry points. Without a Java VM every lookup or call fails.</summary>
    public static unsafe class JNIEnv
    {
        static NotSupportedException NoVm(string what) =>
            new NotSupportedException("JNI " + what + ": the stand-in device has no Java VM");

        public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle) => throw NoVm("FindClass " + classname);
        public static IntPtr GetFieldID(IntPtr jclass, string name, string sig) => throw NoVm("GetFieldID " + name);
        public static IntPtr GetMethodID(IntPtr jclass, string name, string sig) => throw NoVm("GetMethodID " + name);
        public static IntPtr GetStaticMethodID(IntPtr jclass, string name, string sig) => throw NoVm("GetStaticMethodID " + name);
        public static IntPtr GetObjectField(IntPtr jobject, IntPtr jfieldID) => throw NoVm("GetObjectField");
        public static void SetField(IntPtr jobject, IntPtr jfieldID, IntPtr value) => throw NoVm("SetField");
        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod) => throw NoVm("CallObjectMethod");
        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => throw NoVm("CallObjectMethod");
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => throw NoVm("CallNonvirtualObjectMethod");
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => throw NoVm("CallNonvirtualObjectMethod");
        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, JValue* parms) => throw NoVm("CallStaticObjectMethod");
        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => throw NoVm("CallStaticObjectMethod");
        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod) => throw NoVm("CallBooleanMethod");
        public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod) => throw NoVm("CallNonvirtualBooleanMethod");
        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, JValue* parms) => throw NoVm("StartCreateInstance");
        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, JValue* parms) => throw NoVm("StartCreateInstance");
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, JValue* parms) => throw NoVm("FinishCreateInstance");
        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, JValue* parms) => throw NoVm("FinishCreateInstance");
        public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : throw NoVm("NewString");
        public static string GetString(IntPtr value, JniHandleOwnership transfer) => value == IntPtr.Zero ? null : throw NoVm("GetString");
        public static IntPtr NewArray<T>(T[] array) => array == null ? IntPtr.Zero : throw NoVm("NewArray");
        public static void CopyArray<T>(IntPtr src, T[] dest) => throw NoVm("CopyArray");
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : throw NoVm("ToLocalJniHandle");
        public static void DeleteLocalRef(IntPtr jobject) { }
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// Returns the delegate unchanged; Mono.Android wraps it so that a managed exception in a
        /// Java callback is passed on to Java.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public class JavaDictionary
    {
        public static IDictionary FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : throw new NotSupportedException("no Java VM");
        public static IntPtr ToLocalJniHandle(IDictionary dictionary) => dictionary == null ? IntPtr.Zero : throw new NotSupportedException("no Java VM");
    }

    public class JavaDictionary<K, V>
    {
        public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : throw new NotSupportedException("no Java VM");
        public static IntPtr ToLocalJniHandle(IDictionary<K, V> dictionary) => dictionary == null ? IntPtr.Zero : throw new NotSupportedException("no Java VM");
    }

    public class JavaList
    {
        public static IList FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : throw new NotSupportedException("no Java VM");
        public static IntPtr ToLocalJniHandle(IList list) => list == null ? IntPtr.Zero : throw new NotSupportedException("no Java VM");
    }

    public class JavaSet<T>
    {
        public static ICollection<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : throw new NotSupportedException("no Java VM");
        public static IntPtr ToLocalJniHandle(ICollection<T> set) => set == null ? IntPtr.Zero : throw new NotSupportedException("no Java VM");
    }

    public class JavaList<T>
    {
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => handle == IntPtr.Zero ? null : throw new NotSupportedException("no Java VM");
        public static IntPtr ToLocalJniHandle(IList<T> list) => list == null ? IntPtr.Zero : throw new NotSupportedException("no Java VM");
    }
}

namespace Java.Lang
{
    using Android.Runtime;

    /// <summary>java.lang.Object: a managed object here; Handle stays zero (no Java peer).</summary>
    public class Object : IJavaObject
    {
        public Object() { }
        public Object(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }

        public IntPtr Handle { get; private set; }
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType();
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { Handle = value; }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject =>
            handle == IntPtr.Zero ? null : throw new NotSupportedException("no Java VM");
        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject =>
            GetObject<T>(handle, transfer);

        /// <summary>
        /// Does nothing, so Handle keeps its value; in Mono.Android, Dispose releases the Java
        /// peer's reference and sets Handle to zero.
        /// </summary>
        public void Dispose() { }
    }

    public class Exception : System.Exception, IJavaObject
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        /// <summary>
        /// The handle is dropped and Handle stays zero; Mono.Android's Java.Lang.Exception derives
        /// from Java.Lang.Throwable and keeps the handle it is given.
        /// </summary>
        public Exception(IntPtr handle, JniHandleOwnership transfer) { }
        public IntPtr Handle => IntPtr.Zero;
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => GetType();
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { }
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => Object.GetObject<T>(handle, transfer);
        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => Object.GetObject<T>(handle, transfer);
        public void Dispose() { }
    }

    public sealed class Long : Object
    {
        public Long(long value) { Value = value; }
        public long Value { get; }
        public override string ToString() => Value.ToString();
    }

    public interface IIterable : IJavaObject { }
}

namespace Java.Util
{
    /// <summary>java.util.Locale: ToString gives the "en_US" form.</summary>
    public class Locale : Java.Lang.Object
    {
        public Locale(string language, string country) { Language = language; Country = country; }
        public string Language { get; }
        public string Country { get; }
        /// <summary>
        /// Comes from the .NET current culture, not a Java VM default: "zh-Hans-CN" gives zh_CN
        /// (last segment as country), and the invariant culture's empty name gives en_US.
        /// </summary>
        public static Locale Default => FromCulture(System.Globalization.CultureInfo.CurrentCulture);
        internal static Locale FromCulture(System.Globalization.CultureInfo culture)
        {
            var parts = (string.IsNullOrEmpty(culture.Name) ? "en-US" : culture.Name).Split('-');
            return new Locale(parts[0], parts.Length > 1 ? parts[parts.Length - 1] : "");
        }
        public override string ToString() => string.IsNullOrEmpty(Country) ? Language : Language + "_" + Country;
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path; }
        public string Path { get; }
        /// <summary>
        /// GetFullPath also removes "." and ".." segments, which Java's getAbsolutePath keeps; only
        /// getCanonicalPath resolves them there.
        /// </summary>
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public override string ToString() => Path;
    }
}

namespace Java.Net
{
    public class URL : Java.Lang.Object
    {
        readonly Uri uri;
        public URL(string spec) { uri = new Uri(spec); }
        public override string ToString() => uri.ToString();
    }
}

namespace Org.Json
{
    public class JSONObject : Java.Lang.Object
    {
        public JSONObject() { }
        /// <summary>
        /// The text is kept without parsing, so invalid JSON raises no JSONException, and ToString
        /// returns it unchanged rather than re-serialized.
        /// </summary>
        public JSONObject(string json) { Text = json; }
        string Text { get; } = "{}";
        public override string ToString() => Text;
    }
}
