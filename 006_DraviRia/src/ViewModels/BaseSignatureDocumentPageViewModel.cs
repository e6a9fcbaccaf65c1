/*
 * Shows a signature document as a PDF. The constructor copies the current user and calls
 * GetSignature, which requests GETSIGNATURE for the document held in
 * CurrentUserSingleton.selectedDetailSignature. The first returned signature's base64 Document is
 * decoded and written to TempPDF.pdf in the PDF cache folder, and DocumentSource then points
 * bindings at that file. cleanup, run on the "BaseSignatureDocumentPageCleanup" message, clears
 * the upload settings in BaseConfiguration and deletes the file. refresh re-reads the user and
 * title.
 */
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Essentials;
using Services;
using SoldaRex.Services;
using Interfaces;
using Factories;
using Enums;
using DalsaNor.Interfaces;
using Core;
using DraviRia.Extensions;
using Rg.Plugins.Popup.Services;
using SoldaRex.Models;

namespace DraviRia.ViewModels
{
	public class BaseSignatureDocumentPageViewModel : BaseViewModel
    {
        #region Fields
        
        Core.MobileUser _currentUser;
        #endregion

        public Color BGColor => _themeManager.GradientTopColor;

		bool _isRefreshing;
        public bool IsRefreshing {
            get { return _isRefreshing; }
            // Setting IsRefreshing also sets IsBusy to the same value, so one flag drives both.
            set { _isRefreshing = value; OnPropertyChanged(nameof(IsRefreshing)); IsBusy = value;  }
        }
        public Core.MobileUser CurrentUser
        {
            get { return _currentUser; }
            set { _currentUser = value; OnPropertyChanged(nameof(CurrentUser)); }
        }

        public string SignatureDescription => DraviRia.Extensions.CurrentUserSingleton.selectedDetailSignature?.DocName.ToString();
        /// <summary>
        /// Reads CurrentUser.FirstName, so it needs the user copied from CurrentUserSingleton.
        /// </summary>
        public string TextSignatureFor => $"{Config.BaseConfiguration.TextSignatureFor[Config.BaseConfiguration.LangNum]}: {CurrentUser.FirstName}";
        public string DocumentSource { get; set; }

        public BaseSignatureDocumentPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
			_navigation = navigator;
			_viewFactory = viewFactory;
			_webservice = service;
			_dialogProvider = dialogProvider;

            CurrentUser = CurrentUserSingleton.Instance.CurrentUser;
			Title = Config.BaseConfiguration.TextDetails[Config.BaseConfiguration.LangNum];
			// "Refresh" is the subscriber object and "BaseSignatureDocument" is the message name
			// that triggers refresh.
			MessagingCenter.Subscribe<string, string>("Refresh", "BaseSignatureDocument", (sender, arg) =>
			{
                refresh();
			});
			MessagingCenter.Subscribe<string, string>("Cleanup", "BaseSignatureDocumentPageCleanup", (sender, arg) =>
			{
                cleanup();
			});
            GetSignature();
        }

        public BaseSignatureDocumentPageViewModel()
        {
        }

        private void cleanup()
        {
            Config.BaseConfiguration.UploadDocumentsBase64 = string.Empty;
            Config.BaseConfiguration.UploadDocumentsFileType = string.Empty;
            // File.Exists returns false for an empty path, so a second cleanup after
            // DocumentSource was cleared deletes nothing.
            if (File.Exists(DocumentSource))
            {
                File.Delete(DocumentSource);
            }

            DocumentSource = string.Empty;
        }

        public override void refresh()
        {
            this.FaTitle = this.GetType().Name;
            base.refresh();

			// With no signed-in user, the previous CurrentUser and title are kept.
			if (CurrentUserSingleton.Instance.CurrentUser == null)
				return;

			CurrentUser = CurrentUserSingleton.Instance.CurrentUser;
			Title = Config.BaseConfiguration.TextDetails[Config.BaseConfiguration.LangNum];

            OnPropertyChanged(nameof(SignatureDescription));
        }

        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            IConfiguration iConfig;
            RequestParams parameters = new RequestParams();
            iConfig = DependencyService.Get<IConfiguration>();
            if (requestType == WebServiceRequestType.GETSIGNATURE)
            {
                parameters.Add("Token", Extensions.CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                // selectedDetailSignature is read without a null check, so it must be set before
                // GETSIGNATURE is requested.
                parameters.Add("CLDDocID", DraviRia.Extensions.CurrentUserSingleton.selectedDetailSignature.CLDDocID);
                parameters.Add("SignDocID", DraviRia.Extensions.CurrentUserSingleton.selectedDetailSignature.SignDocID);
                parameters.Add("Language", Config.BaseConfiguration.LangCodeList[Config.BaseConfiguration.LangNum]);
                // Joins the app version and build number, e.g. 1.2 and 34 give "1.2.34".
                parameters.Add("Version", $"{iConfig.AppVersion.ToString()}.{iConfig.CurrentAppBuildNumber.ToString()}");
            }

            return parameters;
        }

        /// <summary>
        /// async void: any exception after the await is not observed by
        /// callers.
        /// </summary>
        public override async void GetSignature()
        {
            IsRefreshing = true;
            var result = await ProcessWebServiceRequest(WebServiceRequestType.GETSIGNATURE);

            if (result != null)
            {
                // as gives null for any other result type, which ends in the same failure alert as
                // an empty array or unreadable base64.
                Core.MobileSignature[] mobileSignature = result as Core.MobileSignature[];

                // Only the first returned signature is used.
                byte[] byteArray = null;
                try
                {
                    if (mobileSignature != null && mobileSignature.Length > 0)
                        byteArray = Convert.FromBase64String(mobileSignature[0].Document);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error reading PDF: " + ex.Message);
                }

                if (byteArray == null)
                {
                    IsRefreshing = false;
                    await Application.Current.MainPage.DisplayAlert("Failed", "Failed to get document information", "Ok");
                    return;
                }
                string cachePath = Path.Combine(FileSystem.AppDataDirectory, Config.BaseConfiguration.PDFCacheDirectory);

                if (!Directory.Exists(cachePath))
                {
                    Directory.CreateDirectory(cachePath);
                }

                // A fixed file name, so each load replaces the previous document; the old file is
                // deleted first.
                DocumentSource = Path.Combine(cachePath, "TempPDF.pdf");

                if (File.Exists(DocumentSource))
                    File.Delete(DocumentSource);
                try
                {
                    File.WriteAllBytes(DocumentSource, byteArray);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error writing PDF: " + ex.Message);
                }

                OnPropertyChanged(nameof(DocumentSource));
                // Refreshing ends once the document is stored.
                IsRefreshing = false;
            }
            else
            {
                IsRefreshing = false;
                await Application.Current.MainPage.DisplayAlert("Failed", "Failed to get document information", "Ok");
            }
        }
    }
}
