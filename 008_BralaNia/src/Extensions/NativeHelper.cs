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

namespace BralaNia.Extensions
{
    public class NativeHelper
    {
        Intent intent = new Intent(Intent.ActionDial);

        
        private static Typeface textTypeface;
        public double MeasureTextSize(string text, double width, double fontSize = 16, string fontName = null)
        {
            TextView textView =
                new TextView(Android.App.Application.Context)
                {
                    Typeface = GetTypeface(fontName)
                };

            textView.SetText(text, TextView.BufferType.Normal);
            textView.SetTextSize(ComplexUnitType.Px, (float)fontSize);

            if (width == 0)
            {
                width = Config.BaseConfiguration.DeviceWidth - 80;
            }

            int widthSpec = Android.Views.View.MeasureSpec.MakeMeasureSpec((int)width, Android.Views.MeasureSpecMode.AtMost);
            int heightSpec =
            Android.Views.View.MeasureSpec.MakeMeasureSpec(0, Android.Views.MeasureSpecMode.Unspecified);
            textView.Measure(widthSpec, heightSpec);

            return textView.MeasuredHeight;
        }

        private static Typeface GetTypeface(string fontName)
        {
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

        public bool OpenLink(string appScheme)
        {
            try
            {
                Android.Net.Uri uri = Android.Net.Uri.Parse(appScheme);
                Intent intent = new Intent(Intent.ActionView, uri);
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
                        Toast.MakeText(Forms.Context,
                        Config.BaseConfiguration.TextUnabletoopen[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextPleaseopengoogleplaystoreandsearchforgovIN[Config.BaseConfiguration.LangNum],
                                       ToastLength.Short).Show();
                    }
                    return true;
                }
                catch (System.Exception ex)
                {
                    return false;
                }
            }
            return true;
        }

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

        public bool OpenURL(string filename, string extension)
        {
            try
            {
                Uri uri = Uri.FromFile(new File(Android.OS.Environment.ExternalStorageDirectory + "/printdoc.pdf"));
                string contentType = "application/pdf";
                Intent intent = new Intent(Intent.ActionView);

                intent.SetDataAndType(uri, contentType);
                intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearWhenTaskReset);

                try
                {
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
        public string GetPath(LessonSlideType slideType, ContentType contentType, string slideID, bool imageSlideWithAudio)
        {
            var fileExtension = "";
            if (contentType.Equals(ContentType.AUDIO))
            {
                fileExtension = ".mp3";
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
            var file = fileStorePath + "/" + ((LessonSlideType)slideType).Name.ToString() + (slideID).ToString() + fileExtension;
            if (slideType.Equals(LessonSlideType.IMAGESLIDETYPE))
            {
                if (imageSlideWithAudio)
                {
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
                    file = fileStorePath + "/" + ((LessonSlideType)slideType).Name.ToString() + ((string)DraviRia.Extensions.CurrentUserSingleton.SelectedLessonID).ToString() + (slideID).ToString() + ".mp4";
                }
            }
            else if (contentType.Equals(ContentType.AUDIO))
            {
                if (DraviRia.Extensions.CurrentUserSingleton.SelectedLessonID != null)
                {
                    file = fileStorePath + "/" + ((LessonSlideType)slideType).Name.ToString() + ((string)DraviRia.Extensions.CurrentUserSingleton.SelectedLessonID).ToString() + (slideID).ToString() + ".mp3";
                }
            }
            Uri uri = Uri.FromFile(new File(file));
            return uri.Path;
        }
        public void GenerateAudioFile(string audioString, LessonSlideType slideType, string slideID)
        {
            string fileStorePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            ClearTempFloder(fileStorePath);
            var filePath = fileStorePath + "/" + ((LessonSlideType)slideType).Name.ToString() + (slideID).ToString() + ".mp3";
            if (DraviRia.Extensions.CurrentUserSingleton.SelectedLessonID != null)
            {
                filePath = fileStorePath + "/" + ((LessonSlideType)slideType).Name.ToString() + ((string)DraviRia.Extensions.CurrentUserSingleton.SelectedLessonID).ToString() + (slideID).ToString() + ".mp3";
            }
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
            ClearTempFloder(fileStorePath);
            var filePath = fileStorePath + "/" + ((LessonSlideType)slideType).Name.ToString() + name + ".JPG";
            byte[] bytes = Convert.FromBase64String(imageString);
            using (Stream writer = System.IO.File.OpenWrite(filePath))
            {
                byte[] bytes1 = Convert.FromBase64String(imageString);
                writer.Write(bytes1, 0, bytes1.Length);
            }
        }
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
        public string GetLessonImageFile(string lessonName, string name)
        {
            var fileExtension = ".JPG";

            Interfaces.IConfiguration _configuration = DependencyService.Get<Interfaces.IConfiguration>();
            var _storeFile = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "..", "tmp");
            Uri uri = Uri.FromFile(new File(System.IO.Path.Combine(_storeFile, (lessonName).ToString() + name + fileExtension)));
            return uri.Path;
        }

        public bool DeviceNotchIsAvailable => false;
    }
}
