using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Config;
using Core;
using Enums;
using Factories;
using Interfaces;
using Services;
using DalsaNor.Interfaces;
using DraviRia.Extensions;
using SoldaRex.Models;
using Xamarin.Forms;

namespace DraviRia.ViewModels
{
    /// <summary>
    /// View model for submitting a food item that is not on the approved list. The user takes
    /// three photos in turn (front, back, UPC code), then picks a category, adds a description and
    /// submits them with the scanned UPC (UPCSubmit). StepNumber tells the page which step is
    /// active.
    /// </summary>
    public class BaseSubmitUPCPageViewModel : BaseViewModel
    {
        #region Fields
        private const int PhotoSteps = 3;
        private readonly string[] _photos = new string[PhotoSteps];
        private ImageSource _photoPreview;
        private bool _isPhotoConfirm;
        private List<MobileUPCCategory> _categories = new List<MobileUPCCategory>();
        private List<string> _categoriesList = new List<string>();
        private string _selectedIssueID = "-1";
        private string _itemDescription = "";
        private PhoneFlashType _flash = PhoneFlashType.OFF;
        private PhoneCameraType _camera = PhoneCameraType.REAR;
        #endregion

        #region Events
        /// <summary>
        /// Static events shared by every instance; the page removes its handler before adding it.
        /// </summary>
        public static event ToggleFlashChangeEventHandler OnToggleFlashChange = delegate { };
        public static event ToggleCameraChangeEventHandler OnToggleCameraModeChange = delegate { };
        public static event ToggleCameraVisibilityChangeEventHandler OnToggleCameraVisibilityChange = delegate { };
        public static event ToggleCameraVisibilityChangeEventHandler2 OnToggleCameraVisibilityChange2 = delegate { };
        public static event ToggleCameraSession OnToggleCameraSession = delegate { };
        #endregion

        #region Properties
        /// <summary>
        /// The active step: 1 front photo, 2 back photo, 3 UPC photo, 4 category and submit.
        /// </summary>
        public static int StepNumber { get; set; } = 1;

        /// <summary>
        /// The title of the active step.
        /// </summary>
        public string ScreenTitle
        {
            get
            {
                switch (StepNumber)
                {
                    case 1: return BaseConfiguration.UPCScreen1Title[BaseConfiguration.LangNum];
                    case 2: return BaseConfiguration.UPCScreen22Title[BaseConfiguration.LangNum];
                    case 3: return BaseConfiguration.UPCScreen3Title[BaseConfiguration.LangNum];
                    default: return BaseConfiguration.UPCScreen4Title[BaseConfiguration.LangNum];
                }
            }
        }

        public bool IsCameraStep => StepNumber <= PhotoSteps;
        public bool IsSubmitStep => StepNumber > PhotoSteps;

        public string ScannedUPCCode => CurrentUserSingleton.Instance.CurrentUser?.scannedUPCCode;

        /// <summary>
        /// The photo just taken, shown until the user keeps or retakes it.
        /// </summary>
        public ImageSource PhotoPreview
        {
            get { return _photoPreview; }
            set
            {
                _photoPreview = value;
                OnPropertyChanged("PhotoPreview");
            }
        }

        /// <summary>
        /// True while a taken photo waits for the user to keep or retake it.
        /// </summary>
        public bool IsPhotoConfirm
        {
            get { return _isPhotoConfirm; }
            set
            {
                _isPhotoConfirm = value;
                OnPropertyChanged("IsPhotoConfirm");
            }
        }

        public List<MobileUPCCategory> Categories
        {
            get { return _categories; }
            set
            {
                _categories = value;
                OnPropertyChanged("Categories");
            }
        }

        /// <summary>
        /// The category descriptions shown by the picker; the picker index is SelectedIssueID.
        /// </summary>
        public List<string> CategoriesList
        {
            get { return _categoriesList; }
            set
            {
                _categoriesList = value;
                OnPropertyChanged("CategoriesList");
            }
        }

        /// <summary>
        /// The category picker index as text; "-1" while nothing is selected.
        /// </summary>
        public string SelectedIssueID
        {
            get { return _selectedIssueID; }
            set
            {
                _selectedIssueID = value;
                OnPropertyChanged("SelectedIssueID");
                OnPropertyChanged("SelectedCategoryIndex");
            }
        }

        /// <summary>
        /// The category picker index, for a SelectedIndex binding; the same value as
        /// SelectedIssueID.
        /// </summary>
        public int SelectedCategoryIndex
        {
            get
            {
                int index;
                return int.TryParse(SelectedIssueID, out index) ? index : -1;
            }
            set { SelectedIssueID = value.ToString(); }
        }

        public string ItemDescription
        {
            get { return _itemDescription; }
            set
            {
                _itemDescription = value;
                OnPropertyChanged("ItemDescription");
            }
        }
        #endregion

        #region Constructors
        public BaseSubmitUPCPageViewModel(INavigator navigator, SoldaRex.Services.IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            Title = BaseConfiguration.TextSubmitUPC[BaseConfiguration.LangNum];
            MessagingCenter.Subscribe<string, string>("Refresh", "SubmitUPCPage", (sender, arg) => { refresh(); });
        }

        public BaseSubmitUPCPageViewModel()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Starts again at the first photo with empty fields.
        /// </summary>
        public override void refresh()
        {
            FaTitle = BaseConfiguration.TextSubmitUPC[0];
            base.refresh();
            Title = BaseConfiguration.TextSubmitUPC[BaseConfiguration.LangNum];
            for (var i = 0; i < PhotoSteps; i++)
            {
                _photos[i] = null;
            }
            PhotoPreview = null;
            IsPhotoConfirm = false;
            SelectedIssueID = "-1";
            ItemDescription = "";
            // The camera session was stopped after the last photo of an earlier visit; it is
            // started again for the first photo.
            var restartCamera = !IsCameraStep;
            SetStep(1);
            OnPropertyChanged("ScannedUPCCode");
            if (restartCamera)
            {
                OnToggleCameraSession(true);
                OnToggleCameraVisibilityChange(true);
            }
        }

        private void SetStep(int step)
        {
            StepNumber = step;
            OnPropertyChanged("ScreenTitle");
            OnPropertyChanged("IsCameraStep");
            OnPropertyChanged("IsSubmitStep");
        }

        /// <summary>
        /// Loads the categories for the picker.
        /// </summary>
        public override async void GetUPCCategoriesTypes()
        {
            var result = (MobileUPCCategory[])await ProcessWebServiceRequest(WebServiceRequestType.GETUPCCATEGORIES);
            Categories = result == null ? new List<MobileUPCCategory>() : result.ToList();
            CategoriesList = Categories.Select(c => c.Description).ToList();
        }

        /// <summary>
        /// The camera hands over the photo as bytes, a stream or a file path. It is kept as Base64
        /// text for the active step and shown for confirmation.
        /// </summary>
        private void OnPhotoTaken(object photo)
        {
            if (!IsCameraStep || photo == null)
                return;
            byte[] bytes = null;
            if (photo is byte[] data)
            {
                bytes = data;
            }
            else if (photo is Stream stream)
            {
                using (var memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    bytes = memory.ToArray();
                }
            }
            else if (photo is string path && File.Exists(path))
            {
                bytes = File.ReadAllBytes(path);
            }
            if (bytes == null)
                return;
            _photos[StepNumber - 1] = Convert.ToBase64String(bytes);
            PhotoPreview = ImageSource.FromStream(() => new MemoryStream(bytes));
            IsPhotoConfirm = true;
            OnToggleCameraVisibilityChange(false);
        }

        /// <summary>
        /// Keeps the photo and moves to the next step; after the last photo the camera stops and
        /// the categories are loaded.
        /// </summary>
        private void OnKeepPhoto()
        {
            if (!IsCameraStep || string.IsNullOrEmpty(_photos[StepNumber - 1]))
                return;
            IsPhotoConfirm = false;
            PhotoPreview = null;
            SetStep(StepNumber + 1);
            if (IsCameraStep)
            {
                OnToggleCameraVisibilityChange(true);
            }
            else
            {
                OnToggleCameraSession(false);
                OnToggleCameraVisibilityChange2(false);
                GetUPCCategoriesTypes();
            }
        }

        private void OnRetakePhoto()
        {
            if (IsCameraStep)
            {
                _photos[StepNumber - 1] = null;
            }
            IsPhotoConfirm = false;
            PhotoPreview = null;
            OnToggleCameraVisibilityChange(true);
        }

        /// <summary>
        /// Checks that a category was picked, then submits.
        /// </summary>
        private async void OnSubmit()
        {
            if (SelectedIssueID == "-1" || string.IsNullOrEmpty(SelectedIssueID))
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextError[BaseConfiguration.LangNum], BaseConfiguration.TextSubmitFoodItem[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                return;
            }
            UPCSubmit();
        }

        /// <summary>
        /// Sends the photos, the category and the description with the scanned UPC. The server's
        /// answer is shown; on success the page goes back to the scan page.
        /// </summary>
        public override async void UPCSubmit()
        {
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextSubmitUPC[0], "UPCSubmit");
            var result = (string[])await ProcessWebServiceRequest(WebServiceRequestType.UPCSUBMIT);
            if (result != null)
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextSuccess[BaseConfiguration.LangNum], result.FirstOrDefault() ?? "", BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                await _navigation.PopAsync();
            }
            else if (_error == null)
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], BaseConfiguration.TextUPCSubmitRejected[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
            }
        }

        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            var requestParams = new RequestParams();
            if (requestType == WebServiceRequestType.GETUPCCATEGORIES)
            {
                requestParams.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                requestParams.Add("Language", BaseConfiguration.LangCodeList[BaseConfiguration.LangNum]);
            }
            else if (requestType == WebServiceRequestType.UPCSUBMIT)
            {
                int index;
                var category = int.TryParse(SelectedIssueID, out index) && index >= 0 && index < Categories.Count ? Categories[index].CategoryID : "";
                requestParams.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                requestParams.Add("UPC", ScannedUPCCode);
                requestParams.Add("CategoryID", category);
                requestParams.Add("Description", ItemDescription);
                requestParams.Add("FrontImage", _photos[0] ?? "");
                requestParams.Add("BackImage", _photos[1] ?? "");
                requestParams.Add("UPCImage", _photos[2] ?? "");
                requestParams.Add("Language", BaseConfiguration.LangCodeList[BaseConfiguration.LangNum]);
            }
            return requestParams;
        }
        #endregion

        #region Commands
        public ICommand PhotoTakenCommand => new Command<object>(OnPhotoTaken);
        public ICommand KeepPhotoCommand => new Command(OnKeepPhoto);
        public ICommand RetakePhotoCommand => new Command(OnRetakePhoto);
        public ICommand SubmitCommand => new Command(OnSubmit);
        public ICommand CancelCommand => new Command(async () => { await _navigation.PopAsync(); });

        public ICommand FlashCommand => new Command(() =>
        {
            _flash = _flash == PhoneFlashType.ON ? PhoneFlashType.OFF : PhoneFlashType.ON;
            OnToggleFlashChange(_flash);
        });

        public ICommand FlipCameraCommand => new Command(() =>
        {
            _camera = _camera == PhoneCameraType.FRONT ? PhoneCameraType.REAR : PhoneCameraType.FRONT;
            OnToggleCameraModeChange(_camera);
        });
        #endregion
    }
}
