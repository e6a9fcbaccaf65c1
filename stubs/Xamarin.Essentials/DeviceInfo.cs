// Stand-in for Xamarin.Essentials (the served package throws for every device API): DeviceInfo
// describes the stand-in device; Platform and Connectivity as the app calls them.
using System;

namespace Xamarin.Essentials
{
    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string name;
        DevicePlatform(string name) { this.name = name; }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public bool Equals(DevicePlatform other) => string.Equals(name, other.name, StringComparison.Ordinal);
        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
        public override string ToString() => name ?? "";
        public static bool operator ==(DevicePlatform a, DevicePlatform b) => a.Equals(b);
        public static bool operator !=(DevicePlatform a, DevicePlatform b) => !a.Equals(b);
    }

    public static class DeviceInfo
    {
        /// <summary>
        /// Always Android here, whatever runs the app; the library reports the platform the app
        /// actually runs on.
        /// </summary>
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static string Manufacturer => "stand-in";
        public static string Model => "ConsoleDevice";
        public static string VersionString => "10.0";
    }

    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public static class Connectivity
    {
        /// <summary>
        /// Always Internet here; the library reports the device's current connection.
        /// </summary>
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;
    }

    public static class Platform
    {
        // Android's MainActivity calls these; the stand-in device has no activity to hook into.
        public static void Init(object activity, object bundle) { }
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, object grantResults) { }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException(string message) : base(message) { }
    }
}

namespace Xamarin.Essentials
{
    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message) { }
    }
}
