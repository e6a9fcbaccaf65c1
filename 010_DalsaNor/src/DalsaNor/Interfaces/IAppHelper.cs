using System.IO;
using System.Threading.Tasks;
using Enums;

namespace DalsaNor.Interfaces
{
    /// <summary>
    /// Platform helpers the shared code reaches through DependencyService: permission checks,
    /// photo conversion and closing the app.
    /// </summary>
    public interface IAppHelper
    {
        /// <summary>
        /// Asks for the permission when it is not granted yet; true when it is granted afterwards.
        /// </summary>
        Task<bool> CheckPermission(PermissionType permissionType);
        /// <summary>
        /// Re-encodes an image as JPEG; quality runs from 0 to 1.
        /// </summary>
        Task<Stream> ConvertToJpegAsync(double quality, Stream imageStream);
        void CloseApp();
    }
}
