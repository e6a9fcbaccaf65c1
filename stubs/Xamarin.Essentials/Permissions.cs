// Stand-in for Xamarin.Essentials (the served package throws for every device API): Permissions as
// the app calls them. The stand-in device grants every permission.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum PermissionStatus { Unknown, Denied, Disabled, Granted, Restricted }

    public static class Permissions
    {
        public abstract class BasePermission
        {
            /// <summary>
            /// Every permission is granted without any prompt here; the library asks the operating
            /// system and can return Denied.
            /// </summary>
            public virtual Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(PermissionStatus.Granted);
            public virtual Task<PermissionStatus> RequestAsync() => Task.FromResult(PermissionStatus.Granted);
        }

        public class CalendarRead : BasePermission { }
        public class Camera : BasePermission { }
        public class LocationWhenInUse : BasePermission { }
        public class Media : BasePermission { }
        public class Photos : BasePermission { }
        public class StorageRead : BasePermission { }
        public class StorageWrite : BasePermission { }

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new() =>
            new TPermission().CheckStatusAsync();

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() =>
            new TPermission().RequestAsync();
    }
}
