/*
 * Shows a review of the file picked from device storage and lets the user pick again. The
 * constructor and refresh rebuild the view from the shared BaseConfiguration upload fields: a
 * stored type of ".doc", ".pdf" or ".docx" shows a document icon with name, type and size labels,
 * and anything else shows the stored Base64 content decoded as an image. UploadFromDevice runs the
 * picker again, writes the shared fields only for accepted files and switches between the two
 * views through ExtIsVisible and ImageIsVisible. The document label setters store null unless
 * ExtIsVisible is already true, so that flag must be set before the labels are assigned.
 */
using Plugin.FilePicker;
using System;
using System.IO;
using System.Windows.Input;
using Config;
using Enums;
using DraviRia.Extensions;
using Factories;
using Interfaces;
using Services;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using Xamarin.Forms;
using static Config.BaseConfiguration;

namespace DraviRia.ViewModels
{
    public class BaseTakeDocumentFromDevicePageViewModel : BaseViewModel
    {
        ImageSource _UploadDocIcon;
        ImageSource _SelectImageViaDevice;
        private bool _extIsVisible;
        private bool _ImageIsVisible;

        /// <summary>
        /// The label texts are taken from the tables at LangNum once, at construction; later
        /// notifications re-read these stored strings.
        /// </summary>
        private string _ReviewFileText = BaseConfiguration.ReviewFileText[LangNum];
        private string _LableDocumentName = BaseConfiguration.LableDocumentName[LangNum];
        private string _DocumentNameText;
        private string _LableDocumentType = BaseConfiguration.LableDocumentType[LangNum];
        private string _DocumentTypeText;
        private string _LabelDocumentSize = BaseConfiguration.LabelDocumentSize[LangNum];
        private string _DocumentSizeText;

        public BaseTakeDocumentFromDevicePageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            Title = TextUploadDocument[LangNum];
            // The string literals are subscriber keys; refresh and cleanup listen for the messages
            // "TakeDocumentFromDevice" and "TakeDocumentFromDeviceCleanup" sent with a string
            // sender and argument.
            MessagingCenter.Subscribe<string, string>("Refresh", "TakeDocumentFromDevice", (sender, arg) =>
            {
                refresh();
            });
            MessagingCenter.Subscribe<string, string>("Cleanup", "TakeDocumentFromDeviceCleanup", (sender, arg) =>
            {
                cleanup();
            });

            // The type is compared with its leading dot, as UploadFromDevice stores it; a type
            // stored without a dot, such as "png" from camera detection, falls to the image
            // branch.
            var ext = BaseConfiguration.UploadDocumentsFileType;
            if (ext == ".doc" || ext == ".pdf" || ext == ".docx")
            {
                // ExtIsVisible is set first because the DocumentNameText, DocumentTypeText and
                // DocumentSizeText setters would store null while it is false.
                ExtIsVisible = true;
                ImageIsVisible = false;
                UploadDocIcon = BaseConfiguration.DocIcon;
                DocumentNameText = BaseConfiguration.UploadDocumentsFileName;
                // Within this branch anything that is neither ".doc" nor ".docx" is ".pdf", so
                // ".docx" gives "DOCX" and ".pdf" gives "PDF".
                DocumentTypeText = ext == ".doc" ? "DOC" : ext == ".docx" ? "DOCX" : "PDF";
                // Here the size suffix is fixed English text, while refresh and UploadFromDevice
                // append TextMaxAllowed5MB for the current language.
                DocumentSizeText = BaseConfiguration.UploadDocumentsFileSize + "(Max Allowed 5 MB)";





            }
            else
            {
                ExtIsVisible = false;
                // With no stored content, neither flag is set to true, so both panes stay hidden
                // until refresh, which sets ImageIsVisible to true either way.
                if (!string.IsNullOrEmpty(BaseConfiguration.UploadDocumentsBase64))
                {
                    ExtIsVisible = false;
                    ImageIsVisible = true;
                    SelectImageViaDevice = null;
                    byte[] base64string = Convert.FromBase64String(BaseConfiguration.UploadDocumentsBase64);
                    // FromStream takes a factory, so each load of the image gets a fresh
                    // MemoryStream over the same decoded bytes instead of a stream that has
                    // already been read to its end.
                    SelectImageViaDevice = ImageSource.FromStream(() => new MemoryStream(base64string));
                }
            }

        }
        public string ReviewFileText
        {
            get
            {
                return _ReviewFileText;
            }
            set
            {
                _ReviewFileText = value;
                OnPropertyChanged("ReviewFileText");
            }
        }

        public ImageSource UploadDocIcon
        {
            get
            {
                return _UploadDocIcon;
            }
            set
            {
                _UploadDocIcon = value;
                OnPropertyChanged("UploadDocIcon");
            }
        }

        public ImageSource SelectImageViaDevice
        {
            get
            {
                return _SelectImageViaDevice;
            }
            set
            {
                _SelectImageViaDevice = value;
                OnPropertyChanged("SelectImageViaDevice");
            }
        }

        public bool ExtIsVisible
        {
            get
            {
                return _extIsVisible;
            }
            set
            {
                _extIsVisible = value;
                OnPropertyChanged("ExtIsVisible");
            }
        }
        public bool ImageIsVisible
        {
            get
            {
                return _ImageIsVisible;
            }
            set
            {
                _ImageIsVisible = value;
                OnPropertyChanged("ImageIsVisible");
            }
        }
        public string LableDocumentName
        {
            get
            {
                return _LableDocumentName;
            }
            set
            {
                // Like the other document label setters, this keeps the value only while
                // ExtIsVisible is true and otherwise stores null; e.g. assigning "a.pdf" while
                // ExtIsVisible is false leaves null. Change notification is raised in both cases.
                if (ExtIsVisible)
                {
                    _LableDocumentName = value;
                }
                else
                {
                    _LableDocumentName = null;
                }

                OnPropertyChanged("LableDocumentName");
            }
        }

        public string DocumentNameText
        {
            get
            {
                return _DocumentNameText;
            }
            set
            {
                // Because of this guard, an assignment made before ExtIsVisible turns true is
                // lost, which fixes the order of assignments in the constructor, refresh and
                // UploadFromDevice.
                if (ExtIsVisible)
                {
                    _DocumentNameText = value;
                }
                else
                {
                    _DocumentNameText = null;
                }

                OnPropertyChanged("DocumentNameText");
            }
        }
        public string LableDocumentType
        {
            get
            {
                return _LableDocumentType;
            }
            set
            {
                if (ExtIsVisible)
                {
                    _LableDocumentType = value;
                }
                else
                {
                    _LableDocumentType = null;
                }
                OnPropertyChanged("LableDocumentType");
            }
        }

        public string DocumentTypeText
        {
            get
            {
                return _DocumentTypeText;
            }
            set
            {
                if (ExtIsVisible)
                {
                    _DocumentTypeText = value;
                }
                else
                {
                    _DocumentTypeText = null;
                }


                OnPropertyChanged("DocumentTypeText");
            }
        }
        public string LabelDocumentSize
        {
            get
            {
                return _LabelDocumentSize;
            }
            set
            {
                if (ExtIsVisible)
                {
                    _LabelDocumentSize = value;
                }
                else
                {
                    _LabelDocumentSize = null;
                }

                OnPropertyChanged("LabelDocumentSize");
            }
        }

        public string DocumentSizeText
        {
            get
            {
                return _DocumentSizeText;
            }
            set
            {
                if (ExtIsVisible)
                {
                    _DocumentSizeText = value;
                }
                else
                {
                    _DocumentSizeText = null;
                }

                OnPropertyChanged("DocumentSizeText");
            }
        }

        //upload from device
        public async void UploadFromDevice()
        {
            // Any exception, including one from reading FileName when PickFile yields null, ends
            // the method silently and leaves the view as it was at that point.
            try
            {
                var file = await CrossFilePicker.Current.PickFile();
                var fileName = file.FileName;
                var fileinfo = new FileInfo(fileName);
                var extension = fileinfo.Extension.ToLowerInvariant();



                if (file != null)
                {
                    // The view is switched to the image pane first; then the shared type and name
                    // are replaced and the file is read into a buffer sized from stream.Length,
                    // with no size limit.
                    if (extension == ".jpg" || extension == ".png" || extension == ".jpeg")
                    {
                        ExtIsVisible = false;
                        ImageIsVisible = true;
                        BaseConfiguration.UploadDocumentsFileType = extension;
                        BaseConfiguration.UploadDocumentsFileName = fileName;

                        Stream stream = file.GetStream();
                        byte[] byteData = new byte[stream.Length];
                        FileHelper.ReadFully(stream, byteData);
                        BaseConfiguration.UploadDocumentsBase64 = Convert.ToBase64String(byteData);

                        // The bytes are recovered by decoding the Base64 just stored, and the
                        // factory builds a new MemoryStream over them for each image load.
                        byte[] base64string = Convert.FromBase64String(BaseConfiguration.UploadDocumentsBase64);
                        SelectImageViaDevice = ImageSource.FromStream(() => new MemoryStream(base64string));
                    }
                    else if (extension == ".doc" || extension == ".pdf" || extension == ".docx")
                    {
                        // The image is cleared before the size check, so the oversized path below
                        // has to restore whichever view was showing.
                        SelectImageViaDevice = null;
                        Stream stream = file.GetStream();
                        byte[] byteData = new byte[stream.Length];
                        long docsize = stream.Length;
                        var fileSize = FileSizeFormatter.FormatSize(stream.Length);
                        // The byte limit is strict: 5,000,000 passes and 5,000,001 is rejected. On
                        // rejection the shared fields have not been written yet, so they still
                        // describe the previous file.
                        if (docsize > 5000000)
                        {
                            await Application.Current.MainPage.DisplayAlert(BaseConfiguration.TextFailed[BaseConfiguration.LangNum], BaseConfiguration.TextMaxDocumentFileSize5MB[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);

                            // ExtIsVisible has not been changed in this branch, so it still tells
                            // which view was showing: false rebuilds the image from the stored
                            // Base64, true rebuilds the document labels from the stored name and
                            // size. If the stored Base64 is null, FromBase64String throws and the
                            // catch below ends the method.
                            if (!ExtIsVisible)
                            {

                                ExtIsVisible = false;
                                ImageIsVisible = true;
                                byte[] base64string = Convert.FromBase64String(BaseConfiguration.UploadDocumentsBase64);
                                SelectImageViaDevice = ImageSource.FromStream(() => new MemoryStream(base64string));
                            }
                            else
                            {
                                ExtIsVisible = true;
                                ImageIsVisible = false;

                                UploadDocIcon = BaseConfiguration.DocIcon;
                                DocumentNameText = BaseConfiguration.UploadDocumentsFileName;
                                DocumentTypeText = extension == ".doc" ? "DOC" : extension == ".docx" ? "DOCX" : "PDF";
                                DocumentSizeText = BaseConfiguration.UploadDocumentsFileSize + "(" + TextMaxAllowed5MB[BaseConfiguration.LangNum] + ")";
                            }


                            return;
                        }

                        // The shared fields are written only after the size check passes.
                        // ConvertBase64 reads from the stream's current position, which reading
                        // stream.Length does not move.
                        BaseConfiguration.UploadDocumentsFileType = extension;
                        BaseConfiguration.UploadDocumentsFileName = fileName;
                        BaseConfiguration.UploadDocumentsBase64 = ConvertBase64(stream);

                        // ExtIsVisible turns true before the label setters run; otherwise they
                        // would store null.
                        ExtIsVisible = true;
                        ImageIsVisible = false;

                        UploadDocIcon = BaseConfiguration.DocIcon;
                        DocumentNameText = BaseConfiguration.UploadDocumentsFileName;
                        DocumentTypeText = extension == ".doc" ? "DOC" : extension == ".docx" ? "DOCX" : "PDF";
                        // The formatted size is stored before DocumentSizeText is built from it,
                        // so a later refresh shows the same value.
                        BaseConfiguration.UploadDocumentsFileSize = fileSize;
                        DocumentSizeText = BaseConfiguration.UploadDocumentsFileSize + "(" + TextMaxAllowed5MB[BaseConfiguration.LangNum] + ")";

                    }
                    else
                    {
                        //file format not supported alert
                        await Application.Current.MainPage.DisplayAlert(BaseConfiguration.TextFailed[BaseConfiguration.LangNum], BaseConfiguration.TextDocumentformatisnotsupported[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                        // An unsupported type leaves the shared fields, the view flags and the
                        // current image unchanged.
                        return;
                    }


                }

            }
            catch (Exception ex)
            {
                string str = ex.Message;
            }
        }

        // Refresh Method
      

        public override void refresh()
        {
            FaTitle = TextUploadDocument[0];
            base.refresh();
            Title = TextUploadDocument[LangNum];

            // The branching is the same as in the constructor, but here the image branch sets
            // ImageIsVisible to true even when no Base64 is stored, and the size suffix uses
            // TextMaxAllowed5MB.
            var ext = BaseConfiguration.UploadDocumentsFileType;
            if (ext == ".doc" || ext == ".pdf" || ext == ".docx")
            {
                ExtIsVisible = true;
                ImageIsVisible = false;
                UploadDocIcon = BaseConfiguration.DocIcon;
                DocumentNameText = BaseConfiguration.UploadDocumentsFileName;
                DocumentTypeText = ext == ".doc" ? "DOC" : ext == ".docx" ? "DOCX" : "PDF";
                DocumentSizeText = BaseConfiguration.UploadDocumentsFileSize + "(" + TextMaxAllowed5MB[BaseConfiguration.LangNum] + ")";
            }
            else
            {
                ExtIsVisible = false;
                ImageIsVisible = true;
                if (!string.IsNullOrEmpty(BaseConfiguration.UploadDocumentsBase64))
                {
                    SelectImageViaDevice = null;
                    byte[] base64string = Convert.FromBase64String(BaseConfiguration.UploadDocumentsBase64);

                    SelectImageViaDevice = ImageSource.FromStream(() => new MemoryStream(base64string));
                }
            }
            // All eleven bound properties are raised again, including ones whose setters just
            // raised, so bindings re-read every value, the label texts among them.
            OnPropertyChanged("ReviewFileText");
            OnPropertyChanged("UploadDocIcon");
            OnPropertyChanged("SelectImageViaDevice");
            OnPropertyChanged("ExtIsVisible");
            OnPropertyChanged("ImageIsVisible");
            OnPropertyChanged("LableDocumentName");
            OnPropertyChanged("DocumentNameText");
            OnPropertyChanged("LableDocumentType");
            OnPropertyChanged("DocumentTypeText");
            OnPropertyChanged("LabelDocumentSize");
            OnPropertyChanged("DocumentSizeText");
            IsBusy = false;
        }

        void cleanup()
        {
            // These setters store "" while ExtIsVisible is true and null otherwise, and both show
            // as empty. The visibility flags and the shared upload fields are left alone, so the
            // next refresh rebuilds the same view.
            DocumentNameText = "";
            DocumentTypeText = "";
            DocumentSizeText = "";
            UploadDocIcon = null;
            SelectImageViaDevice = null;


        }
        /// <summary>
        /// The parameterless constructor subscribes to nothing and does not read the shared fields;
        /// only the label fields initialised at their declarations have values.
        /// </summary>
        public BaseTakeDocumentFromDevicePageViewModel()
        {

        }

        /// <summary>
        /// Copies the stream from its current position into memory and returns it as Base64, 4
        /// characters per 3 bytes; a 5,000,000-byte document becomes 6,666,668 characters.
        /// </summary>
        public string ConvertBase64(Stream stream)
        {
            byte[] fileBytes;
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                fileBytes = ms.ToArray();
            }
            string s = Convert.ToBase64String(fileBytes);
            // act on the Base64 data
            
            var bytes = System.Text.Encoding.UTF8.GetBytes(s);
            bytes.ToString();

            return s;
        }

        // commands 
        public ICommand RedirectToSubmitPage
        {
            get
            {
                // Each get returns a new Command, which moves on through WCCPush with
                // NAVIGATEToSubmitDocPage.
                return new Command(() =>
                {
                    //redirect to submit document page
                    WCCPush(NavigationType.NAVIGATEToSubmitDocPage);
                });
            }
        }

        public ICommand RetakeClicked
        {
            get
            {
                // Retake opens the device file picker again, not the camera, and updates this page
                // in place through UploadFromDevice.
                return new Command(() =>
                {
                    //upload from device
                    UploadFromDevice();
                });
            }
        }

    }
}
