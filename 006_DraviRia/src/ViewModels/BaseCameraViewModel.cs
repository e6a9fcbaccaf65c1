using System;
using System.IO;
using System.Threading.Tasks;
using Config;
using Xamarin.Essentials;

namespace DraviRia.ViewModels
{
    /// <summary>
    /// Takes or picks a photo for the document upload screens. The photo is handed over through
    /// BaseConfiguration: UploadDocumentsBase64, UploadDocumentsFileName, UploadDocumentsFileType
    /// and UploadDocumentsFileSize; IsCancel tells whether the user gave up.
    /// </summary>
    public class BaseCameraViewModel : BaseViewModel
    {
        public BaseCameraViewModel()
        {
        }

        /// <summary>
        /// Opens the camera.
        /// </summary>
        public async Task TakePicture()
        {
            await Store(() => MediaPicker.CapturePhotoAsync());
        }

        /// <summary>
        /// Opens the photo picker; true when a photo was chosen.
        /// </summary>
        public async Task<bool> SelectPicture()
        {
            return await Store(() => FilePicker.PickAsync());
        }

        /// <summary>
        /// Opens the photo picker; true when a photo was chosen.
        /// </summary>
        public async Task<bool> SelectImage()
        {
            return await Store(() => FilePicker.PickAsync());
        }

        private async Task<bool> Store(Func<Task<FileResult>> pick)
        {
            BaseConfiguration.IsCancel = true;
            try
            {
                var photo = await pick();
                if (photo == null)
                    return false;
                byte[] bytes;
                using (var stream = await photo.OpenReadAsync())
                using (var memory = new MemoryStream())
                {
                    await stream.CopyToAsync(memory);
                    bytes = memory.ToArray();
                }
                var extension = Path.GetExtension(photo.FileName);
                BaseConfiguration.UploadDocumentsBase64 = Convert.ToBase64String(bytes);
                BaseConfiguration.UploadDocumentsFileName = photo.FileName;
                BaseConfiguration.UploadDocumentsFileType = string.IsNullOrEmpty(extension) ? "jpg" : extension.TrimStart('.').ToLowerInvariant();
                BaseConfiguration.UploadDocumentsFileSize = string.Format("{0:0.##} MB", bytes.Length / (1024.0 * 1024.0));
                BaseConfiguration.IsCancel = false;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
