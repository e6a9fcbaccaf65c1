/*
 * Android implementation of the shared helper interface, registered with Xamarin.Forms
 * DependencyService by the assembly attribute so that shared code gets it through
 * DependencyService.Get. It measures wrapped text, starts other apps through intents (dialer, Play
 * Store, file viewer, app settings) and reads Firebase push data. Lesson media arrive as base64
 * strings and are written into the app's Personal folder, and GetPath later rebuilds the same file
 * names so players can find them. Most writers empty that folder first, and names include
 * CurrentUserSingleton.SelectedLessonID when set, so the lesson ID must be the same at write time
 * and at lookup. Several members are fixed answers that need no native work.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content.Resources;
using Enums;
using DraviRia.Droid;
using BralaNia.Extensions;
using Xamarin.Forms;
using Environment = Android.OS.Environment;
using File = Java.IO.File;
using Path = System.IO.Path;
using Uri = Android.Net.Uri;

[assembly: Dependency(typeof(BralaNia.Extensions.NativeHelper))]
namespace BralaNia.Extensions
{
    public class NativeHelper : Interfaces.IHelper
    {
        Intent intent = new Intent(Intent.ActionDial);

        
        /// <summary>
        /// Static, so all instances share it: GetTypeface creates it on the first call with a
        /// non-null font name and returns it again on every later non-null call.
        /// </summary>
        private static Typeface textTypeface;
        /// <summary>
        /// Returns the height in pixels that the text takes when wrapped to the given width, found
        /// by measuring an off-screen TextView; fontSize is in pixels, not scaled units.
        /// </summary>
        public double MeasureTextSize(string text, double width, double fontSize = 16, string fontName = null)
        {
            TextView textView =
                new TextView(Android.App.Application.Context)
                {
                    Typeface = GetTypeface(fontName)
                };

            textView.SetText(text, TextView.BufferType.Normal);
            textView.SetTextSize(ComplexUnitType.Px, (float)fontSize);

            // A width of 0 means no width was given: the device width less 80 is used, e.g. a
            // DeviceWidth of 1080 measures at 1000 px.
            if (width == 0)
            {
                width = Config.BaseConfiguration.DeviceWidth - 80;
            }

            // AtMost caps the width so long text wraps, and Unspecified lets the height grow with
            // the number of wrapped lines, which is the value read back.
            int widthSpec = Android.Views.View.MeasureSpec.MakeMeasureSpec((int)width, Android.Views.MeasureSpecMode.AtMost);
            int heightSpec =
            Android.Views.View.MeasureSpec.MakeMeasureSpec(0, Android.Views.MeasureSpecMode.Unspecified);
            textView.Measure(widthSpec, heightSpec);

            return textView.MeasuredHeight;
        }

        private static Typeface GetTypeface(string fontName)
        {
            // A null font name gives the system default typeface and leaves the cache untouched.
            return (fontName != null ? (textTypeface ?? (textTypeface = Typeface.Create(fontName, TypefaceStyle.Normal))) : Typeface.Default);
        }



        public Task<bool> OpenMapsForDirections(double lat, double longi)
        {
            return Task.FromResult(true);
        }

        public Task<bool> OpenMapsForAddress(string address)
        {
            return Task.FromResult(true);
        }

        public Task<bool> OpenNewUrl(string number)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Tries to open the string as a URI; if no app handles it, the same string is treated as a
        /// package ID and its Play Store page is opened.
        /// </summary>
        public bool OpenLink(string appScheme)
        {
            try
            {
                Android.Net.Uri uri = Android.Net.Uri.Parse(appScheme);
                Intent intent = new Intent(Intent.ActionView, uri);
                // Only ActivityNotFoundException falls through to the Play Store attempt; any
                // other exception from this call reaches the caller.
                Forms.Context.StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                try
                {
                    Uri uri = Uri.Parse("market://details?id=" + appScheme);
                    Intent intent = new Intent(Intent.ActionView, uri);
                    try
                    {
                        Forms.Context.StartActivity(intent);
                    }
                    catch (System.Exception ex)
                    {
                        // Both messages are arrays indexed by the current language number, joined
                        // with a space.
                        Toast.MakeText(Forms.Context,
                        Config.BaseConfiguration.TextUnabletoopen[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextPleaseopengoogleplaystoreandsearchforgovIN[Config.BaseConfiguration.LangNum],
                                       ToastLength.Short).Show();
                    }
                    // Still true when the toast was shown; false comes only from an exception
                    // while building the market URI or intent.
                    return true;
                }
                catch (System.Exception ex)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Maps a pin name to its drawable ID; matching is case-sensitive, and null or any unknown
        /// name gives pin_pink.
        /// </summary>
        public static int FetchResource(string name)
        {
            int resource = Resource.Drawable.pin_pink;
            switch (name)
            {
                case "pin_blue":
                    resource = Resource.Drawable.pin_blue;
                    break;
                case "pin_brown":
                    resource = Resource.Drawable.pin_brown;
                    break;
                // Both spellings share the one grey drawable.
                case "pin_grey":
                case "pin_gray":
                    resource = Resource.Drawable.pin_gray;
                    break;
                case "pin_green":
                    resource = Resource.Drawable.pin_green;
                    break;
                case "pin_pink":
                    resource = Resource.Drawable.pin_pink;
                    break;

                case "pin_purple":
                    resource = Resource.Drawable.pin_purple;
                    break;

                case "pin_red":
                    resource = Resource.Drawable.pin_red;
                    break;

                case "pin_yellow":
                    resource = Resource.Drawable.pin_yellow;
                    break;
            }
            return resource;
        }
        public bool SetFontSize()
        {
            return true;
        }
        /// <summary>
        /// ActionDial opens the dialer with the number filled in and leaves the call to the user;
        /// true once the dialer is started, false on any exception.
        /// </summary>
        public Task<bool> Dial(string number)
        {
            try
            {
                Android.Net.Uri uri = Android.Net.Uri.Parse("tel:" + number);
                var context = Forms.Context;
                Intent intent = new Intent(Intent.ActionDial, uri);
                context.StartActivity(intent);
                return Task.FromResult(true);
            }
            catch (System.Exception ex)
            {
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Opens a PDF at the root of external storage; Path.ChangeExtension swaps the file's
        /// extension, e.g. "report.txt" with "pdf" gives "report.pdf".
        /// </summary>
        public bool OpenURL(string filename, string extension)
        {
            try
            {
                Uri uri = Uri.FromFile(new File(Android.OS.Environment.ExternalStorageDirectory + "/" + System.IO.Path.ChangeExtension(filename, extension)));
                // The MIME type is always PDF, whatever extension is passed.
                string contentType = "application/pdf";
                Intent intent = new Intent(Intent.ActionView);

                intent.SetDataAndType(uri, contentType);
                intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearWhenTaskReset);

                try
                {
                    // A failure to start a viewer is swallowed here and the method still returns
                    // true; false comes only from building the URI or intent.
                    Forms.Context.StartActivity(intent);
                }
                catch (System.Exception ex)
                {

                }
                return true;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }
        //to get the device absolute path
        public string GetPath(LessonSlideType slideType, ContentType contentType, string slideID = "", bool imageSlideWithAudio = false, string audioExtension = ".mp3")
        {
            var fileExtension = "";
            if (contentType.Equals(ContentType.AUDIO))
            {
                fileExtension = audioExtension;
            }
            else if (contentType.Equals(ContentType.VIDEO))
            {
                fileExtension = ".mp4";
            }
            else if (contentType.Equals(ContentType.IMAGE))
            {
                fileExtension = ".JPG";
            }

            Interfaces.IConfiguration _configuration = DependencyService.Get<Interfaces.IConfiguration>();
            var fileStorePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            Console.WriteLine("File path {0}: " + fileStorePath);
            // Default name without lesson ID, e.g. slide "3" of a video gives Name + "3.mp4"; the
            // branches below replace it for the cases the writers name differently.
            var file = fileStorePath + "/" + ((LessonSlideType)slideType).Name.ToString() + (slideID).ToString() + fileExtension;
            if (slideType.Equals(LessonSlideType.IMAGESLIDETYPE))
            {
                if (imageSlideWithAudio)
                {
                    // Audio that plays over an image slide carries the lesson ID, matching
                    // GenerateAudioFile when a lesson is selected.
                    file = System.IO.Path.Combine(fileStorePath, ((LessonSlideType)slideType).Name.ToString() + ((string)DraviRia.Extensions.CurrentUserSingleton.SelectedLessonID).ToString() + (slideID).ToString() + fileExtension);
                }
                else
                {
                    file = fileStorePath + "/" + ((LessonSlideType)slideType).Name.ToString() + (slideID).ToString() + fileExtension;
                }
            }
            else if (slideType.Equals(LessonSlideType.VIDEOSLIDETYPE))
            {
                file = fileStorePath + "/" + ((LessonSlideType)slideType).Name.ToString() + (slideID).ToString() + fileExtension;
                if (DraviRia.Extensions.CurrentUserSingleton.SelectedLessonID != null)
                {
                    // With a lesson selected, the name matches GenerateVideoFile, e.g. lesson "12"
                    // and slide "3" give Name + "123.mp4"; the extension is forced to .mp4 here.
                    file = fileStorePath + "/" + ((LessonSlideType)slideType).Name.ToString() + ((string)DraviRia.Extensions.CurrentUserSingleton.SelectedLessonID).ToString() + (slideID).ToString() + ".mp4";
                }
            }
            else if (contentType.Equals(ContentType.AUDIO))
            {
                // Non-image, non-video slides with audio content take the lesson ID only when one
                // is selected, like GenerateAudioFile.
                if (DraviRia.Extensions.CurrentUserSingleton.SelectedLessonID != null)
                {
                    file = fileStorePath + "/" + ((LessonSlideType)slideType).Name.ToString() + ((string)DraviRia.Extensions.CurrentUserSingleton.SelectedLessonID).ToString() + (slideID).ToString() + audioExtension;
                }
            }
            Uri uri = Uri.FromFile(new File(file));
            // Going through a file URI and back to its path returns the absolute path of the built
            // name.
            return uri.Path;
        }
        public void GenerateAudioFile(string audioString, LessonSlideType slideType, string slideID = "", string audioExtension = ".mp3")
        {
            string fileStorePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            // An image slide's audio follows its image, which clearing would delete.
            if (!slideType.Equals(LessonSlideType.IMAGESLIDETYPE))
                ClearTempFloder(fileStorePath);
            // Same naming as GetPath: Name + slideID + extension, or with the lesson ID inserted
            // before slideID when one is selected.
            var filePath = fileStorePath + "/" + ((LessonSlideType)slideType).Name.ToString() + (slideID).ToString() + audioExtension;
            if (DraviRia.Extensions.CurrentUserSingleton.SelectedLessonID != null)
            {
                filePath = fileStorePath + "/" + ((LessonSlideType)slideType).Name.ToString() + ((string)DraviRia.Extensions.CurrentUserSingleton.SelectedLessonID).ToString() + (slideID).ToString() + audioExtension;
            }
            // Throws FormatException when the string is not valid base64, before any file is
            // opened.
            byte[] bytes = Convert.FromBase64String(audioString);
            using (Stream writer = System.IO.File.OpenWrite(filePath))
            {
                writer.Write(bytes, 0, bytes.Length);
            }
        }
        public void GenerateImageFile(string imageString, LessonSlideType slideType, string name, string slideID)
        {
            //save file to documents folder
            string fileStorePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            // Always clears the folder, so an earlier image or audio file of another slide is gone
            // after this call.
            ClearTempFloder(fileStorePath);
            // Named from the slide type Name and name only, with the fixed .JPG extension that
            // GetPath uses for images.
            var filePath = fileStorePath + "/" + ((LessonSlideType)slideType).Name.ToString() + name + ".JPG";
            byte[] bytes = Convert.FromBase64String(imageString);
            using (Stream writer = System.IO.File.OpenWrite(filePath))
            {
                byte[] bytes1 = Convert.FromBase64String(imageString);
                writer.Write(bytes1, 0, bytes1.Length);
            }
        }
        /// <summary>
        /// slideID defaults to "99", so calls without one share a single file name per lesson.
        /// </summary>
        public void GenerateVideoFile(string imageString, LessonSlideType slideType, string slideID = "99")
        {
            string fileStorePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            ClearTempFloder(fileStorePath);
            var filePath = fileStorePath + "/" + ((LessonSlideType)slideType).Name.ToString() + (slideID).ToString() + ".mp4";
            if (DraviRia.Extensions.CurrentUserSingleton.SelectedLessonID != null)
            {
                filePath = fileStorePath + "/" + ((LessonSlideType)slideType).Name.ToString() + ((string)DraviRia.Extensions.CurrentUserSingleton.SelectedLessonID).ToString() + (slideID).ToString() + ".mp4";
            }
            byte[] bytes = Convert.FromBase64String(imageString);
            using (Stream writer = System.IO.File.OpenWrite(filePath))
            {
                writer.Write(bytes, 0, bytes.Length);
            }

        }

        /// <summary>
        /// Deletes every file directly in the Personal folder, listed afresh on each call;
        /// subfolders and their files are left alone.
        /// </summary>
        public void ClearTempFloder(string tempFloderPath)
        {
            var tempStorage = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            string[] filesNames = Directory.GetFiles(tempStorage);
            int fileCount = filesNames.Count();
            for (int i = 0; i < fileCount; i++)
            {
                System.IO.File.Delete(filesNames[i]);
                Console.WriteLine("File  {0} Deleted:", i);
            }
        }
        /// <summary>
        /// Writes into a tmp folder beside Personal rather than inside it, so ClearTempFloder never
        /// removes these images; OpenWrite needs that folder to exist already.
        /// </summary>
        public void GenerateLessonImageFile(string imageString, string lessonName)
        {
            var file = System.IO.Path.Combine(
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal),
            "..", "tmp");
            var filePath = System.IO.Path.Combine(file, (lessonName).ToString() + ".JPG");
            byte[] bytes = Convert.FromBase64String(imageString);
            using (Stream writer = System.IO.File.OpenWrite(filePath))
            {
                writer.Write(bytes, 0, bytes.Length);
            }
        }
        /// <summary>
        /// Looks in the same tmp folder for lessonName + name + ".JPG"; a file written by
        /// GenerateLessonImageFile is found with an empty name.
        /// </summary>
        public string GetLessonImageFile(string lessonName, string name)
        {
            var fileExtension = ".JPG";

            Interfaces.IConfiguration _configuration = DependencyService.Get<Interfaces.IConfiguration>();
            var _storeFile = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "..", "tmp");
            Uri uri = Uri.FromFile(new File(System.IO.Path.Combine(_storeFile, (lessonName).ToString() + name + fileExtension)));
            return uri.Path;
        }

        public bool DeviceNotchIsAvailable => false;

        /// <summary>
        /// Starts the dialer like Dial and returns the number it dialled as a tel: address, or null
        /// when no dialer could be started.
        /// </summary>
        public string DialS(string number)
        {
            try
            {
                Android.Net.Uri uri = Android.Net.Uri.Parse("tel:" + number);
                Forms.Context.StartActivity(new Intent(Intent.ActionDial, uri));
                // The returned text is the parsed tel: URI, i.e. "tel:" followed by the number.
                return uri.ToString();
            }
            catch (System.Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Opens the app's Play Store page, where the user rates the app; the store's web page when
        /// the Play Store app is missing.
        /// </summary>
        public void ShowUserRatingDialog()
        {
            var packageName = Forms.Context.PackageName;
            try
            {
                Forms.Context.StartActivity(new Intent(Intent.ActionView, Uri.Parse("market://details?id=" + packageName)));
            }
            catch (ActivityNotFoundException)
            {
                // This second StartActivity is not guarded, so a phone with no browser either
                // makes it throw to the caller.
                Forms.Context.StartActivity(new Intent(Intent.ActionView, Uri.Parse("https://play.google.com/store/apps/details?id=" + packageName)));
            }
        }

        /// <summary>
        /// Links open in the phone's browser app, which the user leaves with back: nothing to close.
        /// </summary>
        public Task CloseBrowser()
        {
            return Task.CompletedTask;
        }

        public void DismissKeyboard()
        {
            // Requires Forms.Context to be an Activity; the cast throws otherwise, and the window
            // token of its decor view identifies the window whose keyboard is hidden.
            var activity = (Android.App.Activity)Forms.Context;
            var inputManager = (Android.Views.InputMethods.InputMethodManager)activity.GetSystemService(Context.InputMethodService);
            inputManager.HideSoftInputFromWindow(activity.Window.DecorView.WindowToken, 0);
        }

        public string GetCellphoneProvider()
        {
            var telephonyManager = (Android.Telephony.TelephonyManager)Forms.Context.GetSystemService(Context.TelephonyService);
            // The display name of the network operator the phone is registered with, as reported
            // by TelephonyManager.
            return telephonyManager.NetworkOperatorName;
        }

        /// <summary>
        /// Android before 13 asks no permission for notifications: they are allowed unless the user
        /// turned them off in the app's settings.
        /// </summary>
        public bool IsPushNotificationPermissionGranted
        {
            get
            {
                var notificationManager = (Android.App.NotificationManager)Forms.Context.GetSystemService(Context.NotificationService);
                return notificationManager.AreNotificationsEnabled();
            }
        }

        public void RequestPushNotificationPermission()
        {
        }

        /// <summary>
        /// There is no permission prompt to wait for, so the status is always settled.
        /// </summary>
        public Task<bool> CheckNotificationsAuthorizationStatus()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Opens the app's page in the phone's settings (permissions, notifications).
        /// </summary>
        public void LaunchSettingsApp()
        {
            Intent settingsIntent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings, Uri.Parse("package:" + Forms.Context.PackageName));
            // NewTask is needed to start an activity from a context that may not be an Activity.
            settingsIntent.SetFlags(ActivityFlags.NewTask);
            Forms.Context.StartActivity(settingsIntent);
        }

        public bool IsPaddingNeeded => false;

        public bool IsFooterNeeded => false;

        public string DeviceType()
        {
            // The Name value of the ANDROID member of the app's DeviceType enum class.
            return Enums.DeviceType.ANDROID.Name;
        }

        /// <summary>
        /// Android receives pushes through Firebase, not an Azure notification hub.
        /// </summary>
        public Task RegisterWithAzureNotificationHub()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Logs the data of each push that arrives, key by key, as MainActivity does for the extras of
        /// the intent that opened the app.
        /// </summary>
        public void SetFirebaseOnNotificationReceived()
        {
            // Each call adds another handler, so calling this twice logs every push twice.
            Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.OnNotificationReceived += (source, e) =>
            {
                foreach (var data in e.Data)
                {
                    Android.Util.Log.Debug("NativeHelper", "Key: {0} Value: {1}", data.Key, data.Value);
                }
            };
        }

        /// <summary>
        /// The Firebase token the app stored under user.PushToken when Firebase handed it over.
        /// </summary>
        public string PushToken
        {
            get
            {
                object token = null;
                // With no current Application the lookup is skipped and null is returned; a stored
                // value that is not a string also gives null.
                Xamarin.Forms.Application.Current?.Properties.TryGetValue("user.PushToken", out token);
                return token as string;
            }
        }

        /// <summary>
        /// The path of a file of this name in the phone's Downloads folder, which is created when
        /// missing.
        /// </summary>
        public string GetDownloadsPath(string fileName)
        {
            var downloads = Environment.GetExternalStoragePublicDirectory(Environment.DirectoryDownloads).AbsolutePath;
            // CreateDirectory does nothing when the folder exists; only the folder is ensured,
            // never the file itself.
            Directory.CreateDirectory(downloads);
            return Path.Combine(downloads, fileName);
        }
    }
}
