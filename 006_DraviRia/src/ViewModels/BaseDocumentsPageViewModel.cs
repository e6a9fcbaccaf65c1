/*
 * Loads the signed-in user's document list from the web service, shows either that list or a
 * default no-documents message, and saves a chosen document to the device downloads folder.
 * refresh resets the flags and calls GetDocuments, which sends GETDOCUMENTS. AppendPayLoad builds
 * the request parameters for both request types. The selected document's id, name and URL live in
 * the Selected properties, which must be set before SelectedDocumentsCommand runs GetDocument with
 * GETDOCUMENT. Both fetches store their results in the static
 * CurrentUserSingleton.selectedDocuments list, so the list and the download share that state, and
 * FileHelper decodes the Base64 content and writes it to a path from the platform IHelper.
 */
using Core;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Enums;
using DraviRia.Extensions;
using Factories;
using Services;
using Interfaces;
using Xamarin.Forms;
using SoldaRex.Services;
using DalsaNor.Interfaces;

namespace DraviRia.ViewModels
{
    public class BaseDocumentsPageViewModel : BaseViewModel
    {
        #region private variables and properties
        private bool _showDefaultMessage;
        private DocumentsItemList _items;
        private bool _isNotEmpty;
        private bool _isRefreshing;
        /// <summary>
        /// These selection fields feed the GETDOCUMENT payload; nothing in this class clears them,
        /// so they keep the last selection.
        /// </summary>
        private string _selectedDocId;
        private string _selectedDocName;
        private string _selectedReportURL;
        private string _selectedReportName;


        #endregion
        #region Property Get Strings

        public string TextNoNotificationsAreAvailable { get { return global::Config.BaseConfiguration.TextNoDocumentsAreAvailable[global::Config.BaseConfiguration.LangNum]; } }
        public string TextLoadMore { get { return global::Config.BaseConfiguration.TextLoadMore[global::Config.BaseConfiguration.LangNum]; } }
        public string WarningIcon { get { return global::Config.BaseConfiguration.WarningIcon; } }
        #endregion
        #region Xaml bound Properties
        public bool ShowDefaultMessage
        {
            get
            {
                return _showDefaultMessage;
            }
            set
            {
                _showDefaultMessage = value;
                OnPropertyChanged("ShowDefaultMessage");
            }

        }
        public DocumentsItemList Items2
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                OnPropertyChanged("Items2");
            }

        }

        public bool IsNotEmpty
        {
            get
            {
                return _isNotEmpty;
            }
            set
            {
                _isNotEmpty = value;
                OnPropertyChanged("IsNotEmpty");
            }
        }

        /// <summary>
        /// Every set of IsRefreshing also sets IsBusy to the same value, so the refresh indicator
        /// and the busy indicator move together.
        /// </summary>
        public bool IsRefreshing
        {
            get
            {
                return _isRefreshing;
            }
            set
            {
                _isRefreshing = value;
                OnPropertyChanged("IsRefreshing");
                IsBusy = value;
            }
        }
        public string SelectedDocId
        {
            get
            {
                return _selectedDocId;
            }
            set
            {
                _selectedDocId = value;
                OnPropertyChanged("SelectedDocId");
            }
        }
        public string SelectedDocName
        {
            get
            {
                return _selectedDocName;
            }
            set
            {
                _selectedDocName = value;
                OnPropertyChanged("SelectedDocName");
            }
        }
        public string SelectedReportURL
        {
            get
            {
                return _selectedReportURL;
            }
            set
            {
                _selectedReportURL = value;
                OnPropertyChanged("SelectedReportURL");
            }
        }
        public string SelectedReportName
        {
            get
            {
                return _selectedReportName;
            }
            set
            {
                _selectedReportName = value;
                OnPropertyChanged("SelectedReportName");
            }
        }
        #endregion
        #region "Constructors"
        public BaseDocumentsPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            // The view starts in the refreshing state with the default message hidden, until
            // GetDocuments decides between the list and the message.
            ShowDefaultMessage = false;
            IsRefreshing = true;
            Title = global::Config.BaseConfiguration.TextNotifications[global::Config.BaseConfiguration.LangNum];

            OnPropertyChanged("TextClear");
            OnPropertyChanged("TextCaption");

            // The message names are DocumentsPage and DocumentsPageCleanup; the first arguments
            // are only subscriber objects.
            MessagingCenter.Subscribe<string, string>("Refresh", "DocumentsPage", (sender, arg) =>
            {
                refresh();
            });

            MessagingCenter.Subscribe<string, string>("Cleanup", "DocumentsPageCleanup", (sender, arg) =>
            {
                cleanup();
            });

        }

        public BaseDocumentsPageViewModel()
        {
           
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Returns the page to its start state: items emptied, message hidden, refreshing on and
        /// ActiveEBTCard cleared. Items2 itself is kept, so bindings still point to the same list
        /// object.
        /// </summary>
        private void cleanup()
        {
            if (Items2 != null && Items2.Items != null && Items2.Items.Count() > 0)
            { Items2.Items.Clear(); }
            ShowDefaultMessage = false;
            IsRefreshing = true;
            ActiveEBTCard = "";
        }
        #endregion

        #region Baseclass overrides
        public override void refresh()
        {
            // Index 0 is used here, so FaTitle does not follow LangNum, while Title below does.
            FaTitle = global::Config.BaseConfiguration.TextNotifications[0];
            base.refresh();

            OnPropertyChanged("TextClear");
            OnPropertyChanged("TextCaption");
            Title = global::Config.BaseConfiguration.TextDocuments[global::Config.BaseConfiguration.LangNum];

            OnPropertyChanged("TextNoNotificationsAreAvailable");
            OnPropertyChanged("TextLoadMore");

            // The flags are reset so that neither the list nor the default message shows while
            // GetDocuments fetches.
            IsRefreshing = true;
            IsNotEmpty = false;
            ShowDefaultMessage = false;
            GetDocuments();
            IsRefreshing = false;
        }

        /// <summary>
        /// Builds request parameters for each request type; any type other than GETDOCUMENTS and
        /// GETDOCUMENT gets an empty payload. Language is the code at LangNum, so LangNum 1 sends
        /// LangCodeList[1].
        /// </summary>
        public override SoldaRex.Models.RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            SoldaRex.Models.RequestParams payload = new SoldaRex.Models.RequestParams();

            if (requestType == WebServiceRequestType.GETDOCUMENTS)
            {
                // The null-conditional yields null as the token when no current user is set.
                payload.Add("Token", DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                payload.Add("Language", global::Config.BaseConfiguration.LangCodeList[global::Config.BaseConfiguration.LangNum]);
            }
            if (requestType == WebServiceRequestType.GETDOCUMENT)
            {
                payload.Add("Token", DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                // These values come from the Selected properties, so those must be set before the
                // GETDOCUMENT request is made.
                payload.Add("reportName", SelectedReportName);
                payload.Add("reportURL", SelectedReportURL);
                payload.Add("FamilyId", DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser.RALRIVELFamilyID);
                payload.Add("DocId", SelectedDocId);
                payload.Add("Language", global::Config.BaseConfiguration.LangCodeList[global::Config.BaseConfiguration.LangNum]);
                payload.Add("UserId", "FL RALRIVEL");
            }
            return payload;
        }

        private void OnSelectedDocumentsCommand()
        { GetDocument(); }

        /// <summary>
        /// Replaces the list with the service result, then sets exactly one of IsNotEmpty and
        /// ShowDefaultMessage to true. Trace: 3 documents returned give Items2 with 3 items and
        /// IsNotEmpty true; a null response after an earlier load clears the shared list, wraps the
        /// now empty list and shows the default message.
        /// </summary>
        public async override void GetDocuments()
        {

            if (Items2 != null && Items2.Items.Count() > 0)
            { Items2.Items.Clear(); }

            // The object[] result is cast to MobileDocument[]; a null result stays null.
            var response = (MobileDocument[])(await ProcessWebServiceRequest(WebServiceRequestType.GETDOCUMENTS));

            // The shared static list is emptied first, so a null response leaves none of the
            // documents from an earlier load.
            if (CurrentUserSingleton.selectedDocuments != null)
            { CurrentUserSingleton.selectedDocuments.Clear(); }
            if (response != null)
            { CurrentUserSingleton.selectedDocuments = response.OfType<MobileDocument>().ToList(); }
            if (CurrentUserSingleton.selectedDocuments != null)
            { Items2 = new DocumentsItemList(CurrentUserSingleton.selectedDocuments); }
            
            if (Items2 != null) //If set displays Details List if not then default messages
            {
                if (Items2.Items.Count() > 0)
                {
                    IsNotEmpty = true;
                    ShowDefaultMessage = false;
                }
                else
                {
                    IsNotEmpty = false;
                    ShowDefaultMessage = true;
                }
            }
            else
            {
                IsNotEmpty = false;
                ShowDefaultMessage = true;
            }
        }

        /// <summary>
        /// Fetches the selected document, keeps its Base64 content in
        /// CurrentUserSingleton.selectedDocumentBase64 and saves it as SelectedReportName plus the
        /// extension from response[0].DocumentType; a report named Statement with type pdf is saved
        /// as Statement.pdf. Each returned document is saved under that same name. IsBusy is set
        /// for the whole call.
        /// </summary>
        public async override void GetDocument()
        {
            IsBusy = true;
            object[] response2 = await ProcessWebServiceRequest(WebServiceRequestType.GETDOCUMENT);

            MobileDocument[] response = (MobileDocument[])response2;
            if (response != null)
            {
                CurrentUserSingleton.selectedDocuments = response.OfType<MobileDocument>().ToList();

                foreach (MobileDocument Mdocument in CurrentUserSingleton.selectedDocuments)
                {

                    // An empty Document is stored as string.Empty, which FileHelper decodes to an
                    // empty byte array.
                    CurrentUserSingleton.selectedDocumentBase64 = Mdocument.Document.Length > 0 ? Mdocument.Document : string.Empty;
                    if (await DraviRia.ViewModels.FileHelper.SaveFileToDownloads(SelectedReportName + "." + response[0].DocumentType, CurrentUserSingleton.selectedDocumentBase64))
                    {
                        // Only the message text differs by platform; both fill SelectedReportName
                        // into the format string.
                        if (Device.RuntimePlatform == "iOS")
                        {
                            await this._dialogProvider.DisplayAlert(global::Config.BaseConfiguration.TextSuccess[global::Config.BaseConfiguration.LangNum], String.Format(global::Config.BaseConfiguration.TextReportDownloadedSuccessfully[global::Config.BaseConfiguration.LangNum], SelectedReportName), global::Config.BaseConfiguration.TextOK[global::Config.BaseConfiguration.LangNum]);
                        }
                        else
                        {
                            await this._dialogProvider.DisplayAlert(global::Config.BaseConfiguration.TextSuccess[global::Config.BaseConfiguration.LangNum], String.Format(global::Config.BaseConfiguration.TextDroidReportDownloadedSuccessfully[global::Config.BaseConfiguration.LangNum], SelectedReportName), global::Config.BaseConfiguration.TextOK[global::Config.BaseConfiguration.LangNum]);
                        }


                        // The navigation to HOME is started but not awaited, and is skipped when
                        // RootPage is null.
                        _iAppContext.RootPage?.NavigateToMenuPageAsync(MenuType.HOME);
                    }
                    else
                    {
                        // A false result covers a denied permission, an empty downloads path and
                        // any exception inside SaveFileToDownloads.
                        await this._dialogProvider.DisplayAlert(global::Config.BaseConfiguration.TextError[global::Config.BaseConfiguration.LangNum], String.Format(global::Config.BaseConfiguration.TextFailureToSaveDocument[global::Config.BaseConfiguration.LangNum], SelectedReportName), global::Config.BaseConfiguration.TextOK[global::Config.BaseConfiguration.LangNum]);
                    }
                }
            }
            IsBusy = false;


        }

        
        #endregion
        #region Commands
        /// <summary>
        /// Each get builds a new Command; new hides any base member of the same name.
        /// </summary>
        public new ICommand SelectedDocumentsCommand
        {
            get
            {
                return new Command(() =>
                {
                    OnSelectedDocumentsCommand();
                });
            }
        }
        #endregion
    }
    
    
    /// <summary>
    /// Static helpers for writing Base64-encoded document content to a platform downloads path.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// Fills the buffer from the stream; one Read may return fewer bytes than asked for.
        /// </summary>
        public static void ReadFully(System.IO.Stream stream, byte[] buffer)
        {
            int offset = 0, read;
            // The loop ends when the buffer is full or when Read returns 0 at the end of the
            // stream; in the second case the rest of the buffer keeps its earlier contents.
            while (offset < buffer.Length && (read = stream.Read(buffer, offset, buffer.Length - offset)) > 0)
            {
                offset += read;
            }
        }

        /// <summary>
        /// Returns true only after the bytes are written; every other path, exceptions included,
        /// returns false instead of throwing.
        /// </summary>
        public static async Task<bool> SaveFileToDownloads(string fileName, string content)
        {
            try
            {
                // A storage write permission is requested on iOS only; other platforms go straight
                // to decoding.
                if (Device.RuntimePlatform == "iOS")
                {
                    var status = await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.StorageWrite>();

                    if (status != Xamarin.Essentials.PermissionStatus.Granted)
                    {
                        return false;
                    }
                }

                global::Interfaces.IHelper idev = DependencyService.Get<global::Interfaces.IHelper>();
                // Invalid Base64 throws FormatException, which is caught below; an empty string
                // gives zero bytes and so an empty file.
                byte[] pdfBuffer = Convert.FromBase64String(content);

                // The platform IHelper builds the full path for the file name; a null or empty
                // path means there is nowhere to write.
                string path = idev.GetDownloadsPath(fileName);

                if (string.IsNullOrEmpty(path))
                {
                    return false;
                }

                // WriteAllBytes creates the file or overwrites an existing file with the same
                // name.
                System.IO.File.WriteAllBytes(path, pdfBuffer);

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error saving file: {ex}");
                return false;
            }
        }
    }
}
