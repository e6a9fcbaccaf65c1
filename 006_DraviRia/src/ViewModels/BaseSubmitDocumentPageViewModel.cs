/*
 * Runs an upload-document page in which the user picks a file from the camera, the gallery or
 * device storage, reviews it, adds a note and submits it. Each picker path writes the file's
 * base64 text, type, name and size into shared BaseConfiguration fields and sets
 * BaseConfiguration.IsCamera or IsDevice. ReviewPageView then copies those values into
 * Base64String and FileExtension and sets the visibility flags that the bound page switches on.
 * Confirm or Submit calls ProcessWebServiceRequest with UPLOADDOCUMENT, and the AppendPayLoad
 * override supplies its parameters. On-screen text comes from localized arrays indexed by
 * BaseConfiguration.LangNum, and refresh re-raises their change notices.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Essentials;
using Plugin.FilePicker;
using DraviRia.Extensions;
using Config;
using System.Threading.Tasks;
using Enums;
using Plugin.FilePicker.Abstractions;

namespace DraviRia.ViewModels
{
	/// <summary>
	/// Each flag below drives one section of the page: instructions, upload options, review, note
	/// entry and success. The methods switch sections by setting several of these flags together.
	/// </summary>
	public class BaseSubmitDocumentPageViewModel : BaseViewModel
	{
		/// <summary>
		/// Backing fields for the bindable properties. Each setter stores its value and raises
		/// OnPropertyChanged, even when the new value equals the old one.
		/// </summary>
		private bool _InstructionVisible;
		private bool _isinstruction;
		private bool _ischange;
		private bool _selectoptionsvisible;
		private bool _reviewdocumentVisible;
		private bool _isretakeimage;
		private bool _isreselectfromgallery;
		private bool _isreupload;
		private ImageSource _SelectedImage;
		private bool _extIsVisible;
		private bool _ImageIsVisible;
		private string _DocumentNameText;
		private string _DocumentTypeText;
		private string _DocumentSizeText;
		private bool _issubmitdocument;
		private string _charactersRemaining;
		private string _textdescription;
		private bool _issucessfullysubmit;
		private bool _isuploaded;
		/// <summary>
		/// Holds the chosen file's bytes as base64, and this exact text is sent as FileDoc.
		/// ReviewPageView and OnConfirmCommandPress copy it from
		/// BaseConfiguration.UploadDocumentsBase64.
		/// </summary>
		private string _base64string;
		/// <summary>
		/// The format depends on where the file came from: LoadPhotoAsync gives "jpg" with no dot,
		/// the device image path gives ".jpg", and device documents give "DOC", "DOCX" or "PDF".
		/// </summary>
		private string _fileextension;

		#region ViewModel_Text

		/// <summary>
		/// Each text getter indexes a localized array with the current LangNum. Bindings only pick
		/// up a new language when refresh raises OnPropertyChanged for that property.
		/// </summary>
		public string Instruction
		{
			get { return BaseConfiguration.TextUploadDocumentInstr[BaseConfiguration.LangNum]; }
		}
		public string InstructionStep1
		{
			get { return BaseConfiguration.TextUploadDocumentStep1[BaseConfiguration.LangNum]; }
		}
		public string InstructionStep2
		{
			get { return BaseConfiguration.TextUploadDocumentStep2[BaseConfiguration.LangNum]; }
		}
		public string InstructionStep3
		{
			get { return BaseConfiguration.TextUploadDocumentStep3[BaseConfiguration.LangNum]; }
		}
		public string Check
		{
			get { return BaseConfiguration.TextUploadDocumentCheck[BaseConfiguration.LangNum]; }
		}
		public string TextUploadOption
		{
			get { return BaseConfiguration.SelectUploadDocumentOption[BaseConfiguration.LangNum]; }
		}
		public string TextUploadTakeApicture
		{
			get { return BaseConfiguration.TextUploadTakeApicture[BaseConfiguration.LangNum]; }
		}
		public string TextUploadGalleryPicture
		{
			get { return BaseConfiguration.TextUploadGalleryPicture[BaseConfiguration.LangNum]; }
		}
		public string TextUploadMyDevice
		{
			get { return BaseConfiguration.TextUploadMyDevice[BaseConfiguration.LangNum]; }
		}
		public string ReviewFileText
		{
			get { return BaseConfiguration.ReviewFileText[BaseConfiguration.LangNum]; }
		}
		public string ReviewPictureText
		{
			get { return BaseConfiguration.ReviewPictureText[BaseConfiguration.LangNum]; }
		}
		public string SubmitDoumentPageText
		{
			get { return BaseConfiguration.SubmitDoumentPageText[BaseConfiguration.LangNum]; }
		}
		public string LabelDescription
		{
			get { return BaseConfiguration.LabelDescription[BaseConfiguration.LangNum]; }
		}
		public string PlaceHolderText
		{
			get { return BaseConfiguration.PlaceHolderText[BaseConfiguration.LangNum]; }
		}
		public string YouAreDoneText
		{
			get { return BaseConfiguration.YouAreDoneText[BaseConfiguration.LangNum]; }
		}
		public string SuccessMessageText
		{
			get { return BaseConfiguration.SuccessMessageText[BaseConfiguration.LangNum]; }
		}
		public string TextUploadNext
		{
			get { return BaseConfiguration.TextUploadNextDocument[BaseConfiguration.LangNum]; }
		}
		public string TextReselect
		{
			get { return BaseConfiguration.TextReselect[BaseConfiguration.LangNum]; }
		}
		public string TextConfirm
		{
			get { return BaseConfiguration.TextConfirm[BaseConfiguration.LangNum]; }
		}
		public string TextRetake
		{
			get { return BaseConfiguration.TextRetake[BaseConfiguration.LangNum]; }
		}
		public string TextSubmit
		{
			get { return BaseConfiguration.TextSubmit[BaseConfiguration.LangNum]; }
		}
		#endregion
		public ImageSource UploadDocIcon
		{
			get { return BaseConfiguration.DocIcon; }
		}

		public bool InstructionVisible
		{
			get { return _InstructionVisible; }
			set
			{
				_InstructionVisible = value;
				OnPropertyChanged(nameof(InstructionVisible));

			}
		}

		public bool IsInstruction
		{
			get { return _isinstruction; }
			set
			{
				_isinstruction = value;
				OnPropertyChanged(nameof(IsInstruction));

			}
		}
		public bool IsChange
		{
			get { return _ischange; }
			set
			{
				_ischange = value;
				OnPropertyChanged(nameof(IsChange));

			}
		}

		public bool SelectOptionsVisible
		{
			get { return _selectoptionsvisible; }
			set
			{
				_selectoptionsvisible = value;
				OnPropertyChanged(nameof(SelectOptionsVisible));

			}
		}

		public bool ReviewDocumentVisible
		{
			get { return _reviewdocumentVisible; }
			set
			{
				_reviewdocumentVisible = value;
				OnPropertyChanged(nameof(ReviewDocumentVisible));

			}
		}

		public bool IsRetakeImage
		{
			get { return _isretakeimage; }
			set
			{
				_isretakeimage = value;
				OnPropertyChanged(nameof(IsRetakeImage));

			}
		}

		public bool IsReSelectFromGallery
		{
			get { return _isreselectfromgallery; }
			set
			{
				_isreselectfromgallery = value;
				OnPropertyChanged(nameof(IsReSelectFromGallery));

			}
		}

		public bool IsReupload
		{
			get { return _isreupload; }
			set
			{
				_isreupload = value;
				OnPropertyChanged(nameof(IsReupload));

			}
		}

		public ImageSource SelectedImage
		{
			get { return _SelectedImage; }
			set
			{
				_SelectedImage = value;
				OnPropertyChanged(nameof(SelectedImage));

			}
		}

		public bool ExtIsVisible
		{
			get { return _extIsVisible; }
			set
			{
				_extIsVisible = value;
				OnPropertyChanged(nameof(ExtIsVisible));

			}
		}

		public bool ImageIsVisible
		{
			get { return _ImageIsVisible; }
			set
			{
				_ImageIsVisible = value;
				OnPropertyChanged(nameof(ImageIsVisible));

			}
		}

		/// <summary>
		/// This label is read once, for the LangNum in effect when the instance is created. refresh
		/// re-raises its notice but does not read the array again.
		/// </summary>
		private string _LableDocumentName = BaseConfiguration.LableDocumentName[BaseConfiguration.LangNum];
		/// <summary>
		/// The setter keeps a value only while ExtIsVisible is true and stores null otherwise.
		/// Callers must set ExtIsVisible to true first, as ReviewPageView and OnConfirmCommandPress
		/// do before they fill in the document text.
		/// </summary>
		public string LableDocumentName
		{
			get { return _LableDocumentName; }
			set
			{
				if(ExtIsVisible)
				{
					_LableDocumentName = value;
				}
				else
				{
					_LableDocumentName = null;
				}
				OnPropertyChanged(nameof(LableDocumentName));

			}
		}
		/// <summary>
		/// Same ExtIsVisible rule as LableDocumentName. Assigning null, as cleanup does, always
		/// stores null.
		/// </summary>
		public string DocumentNameText
		{
			get { return _DocumentNameText; }
			set
			{
				if(ExtIsVisible)
				{
					_DocumentNameText = value;
				}
				else
				{
					_DocumentNameText = null;
				}
				OnPropertyChanged(nameof(DocumentNameText));

			}
		}
		private string _LableDocumentType = BaseConfiguration.LableDocumentType[BaseConfiguration.LangNum];
		public string LableDocumentType
		{
			get { return _LableDocumentType; }
			set
			{
				if(ExtIsVisible)
				{
					_LableDocumentType = value;
				}
				else
				{
					_LableDocumentType = null;
				}
				OnPropertyChanged(nameof(LableDocumentType));

			}
		}
		/// <summary>
		/// Same ExtIsVisible rule, so a document type set while an image is shown is dropped.
		/// </summary>
		public string DocumentTypeText
		{
			get { return _DocumentTypeText; }
			set
			{
				if(ExtIsVisible)
				{
					_DocumentTypeText = value;
				}
				else
				{
					_DocumentTypeText = null;
				}
				OnPropertyChanged(nameof(DocumentTypeText));

			}
		}
		private string _LabelDocumentSize = BaseConfiguration.LabelDocumentSize[BaseConfiguration.LangNum];
		public string LabelDocumentSize
		{
			get { return _LabelDocumentSize; }
			set
			{
				if(ExtIsVisible)
				{
					_LabelDocumentSize = value;
				}
				else
				{
					_LabelDocumentSize = null;
				}
				OnPropertyChanged(nameof(LabelDocumentSize));

			}
		}
		/// <summary>
		/// Same ExtIsVisible rule. The value shown is the formatted size text built in
		/// UploadFromDevice.
		/// </summary>
		public string DocumentSizeText
		{
			get { return _DocumentSizeText; }
			set
			{
				if(ExtIsVisible)
				{
					_DocumentSizeText = value;
				}
				else
				{
					_DocumentSizeText = null;
				}
				OnPropertyChanged(nameof(DocumentSizeText));

			}
		}

		public bool IsSubmitDocument
		{
			get { return _issubmitdocument; }
			set
			{
				_issubmitdocument = value;
				OnPropertyChanged(nameof(IsSubmitDocument));

			}
		}

		/// <summary>
		/// Normally written by the TextDescription setter in the form "label : n". cleanup and the
		/// submit paths set it to an empty string directly.
		/// </summary>
		public string CharactersRemaining
		{
			get { return _charactersRemaining; }
			set
			{
				_charactersRemaining = value;
				OnPropertyChanged(nameof(CharactersRemaining));
			}
		}

		/// <summary>
		/// The note is capped at 100 characters. For example, 40 characters are stored and show 60
		/// remaining, while 130 characters are cut to the first 100 and show 0.
		/// </summary>
		public string TextDescription
		{
			get
			{
				return _textdescription;
			}
			set
			{
				if (value != null)
				{
					if (value.Length > 100)
					{
						// The remaining count below is computed from the stored 100 characters.
						_textdescription = value.Substring(0, 100);
						//Shows how many characters are reamining out of the total
						CharactersRemaining = $"{BaseConfiguration.TextCharactersRemaining[BaseConfiguration.LangNum]}" + " : " + (100 - _textdescription.Length);
						// This path raises OnPropertyChanged before returning, so a bound editor
						// is told that the text was truncated.
						OnPropertyChanged(nameof(TextDescription));
						return;
					}
					else
					{
						_textdescription = value;

						//Shows how many characters are reamining out of the total
						CharactersRemaining = $"{BaseConfiguration.TextCharactersRemaining[BaseConfiguration.LangNum]}" + " : " + (100 - value.Length);
					}
				}
				else
				{
					// A null assignment is stored as an empty string, so after any assignment the
					// Note parameter is never null. The field starts out null until the first
					// assignment.
					_textdescription = "";

					//Shows how many characters are reamining out of the total
					CharactersRemaining = $"{BaseConfiguration.TextCharactersRemaining[BaseConfiguration.LangNum]}" + " : " + "100";
				}

				OnPropertyChanged(nameof(TextDescription));
			}
		}

		public bool IsSucessfullySubmit
		{
			get { return _issucessfullysubmit; }
			set
			{
				_issucessfullysubmit = value;
				OnPropertyChanged(nameof(IsSucessfullySubmit));

			}
		}

		public string SuccessIcon
		{
			get { return BaseConfiguration.SuccessIcon;}
		}

		public bool IsUploaded
		{
			get { return _isuploaded; }
			set
			{
				_isuploaded = value;
				OnPropertyChanged(nameof(IsUploaded));

			}
		}

		/// <summary>
		/// Read by AppendPayLoad as the FileDoc parameter and by StoreGalleryImage to redraw the
		/// earlier picture.
		/// </summary>
		public string Base64String
		{
			get { return _base64string; }
			set
			{
				_base64string = value;
				OnPropertyChanged(nameof(Base64String));

			}
		}

		public string FileExtension
		{
			get { return _fileextension; }
			set
			{
				_fileextension = value;
				OnPropertyChanged(nameof(FileExtension));

			}
		}

		/// <summary>
		/// The subscriber keys are the literal strings "Refresh" and "Cleanup", not this instance.
		/// Messages named SubmitDocument and SubmitDocumentCleanup, with a string sender and a
		/// string argument, run refresh and cleanup.
		/// </summary>
		public BaseSubmitDocumentPageViewModel(Services.INavigator navigator, SoldaRex.Services.IService service, Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, Interfaces.IThemeManager themeManager, DalsaNor.Interfaces.IAnalyticsReport analyticsreport, Interfaces.IAppContext appContext)
			: base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
		{
			Title = BaseConfiguration.TextUploadDocument[BaseConfiguration.LangNum];
			MessagingCenter.Subscribe<string, string>("Refresh", "SubmitDocument", (sender, arg) => { refresh(); });
			MessagingCenter.Subscribe<string, string>("Cleanup", "SubmitDocumentCleanup", (sender, arg) => { cleanup(); });
		}

		/// <summary>
		/// This constructor sets no Title and subscribes to no messages, so refresh and cleanup
		/// only run here if called directly.
		/// </summary>
		public BaseSubmitDocumentPageViewModel()
		{

		}


		public override void refresh()
		{
			// FaTitle always uses the first entry of the array, whatever LangNum is. Title is set
			// after base.refresh so that it reflects the current LangNum.
			FaTitle = BaseConfiguration.TextUploadDocument[0];
			base.refresh();
			Title = BaseConfiguration.TextUploadDocument[BaseConfiguration.LangNum];


			#region  View_Lable_Text
			OnPropertyChanged(nameof(Instruction));
			OnPropertyChanged(nameof(InstructionStep1));
			OnPropertyChanged(nameof(InstructionStep2));
			OnPropertyChanged(nameof(InstructionStep3));
			OnPropertyChanged(nameof(Check));
			OnPropertyChanged(nameof(TextUploadOption));
			OnPropertyChanged(nameof(TextUploadTakeApicture));
			OnPropertyChanged(nameof(TextUploadGalleryPicture));
			OnPropertyChanged(nameof(TextUploadMyDevice));
			OnPropertyChanged(nameof(ReviewFileText));
			OnPropertyChanged(nameof(ReviewPictureText));
			OnPropertyChanged(nameof(SubmitDoumentPageText));
			OnPropertyChanged(nameof(LabelDescription));
			OnPropertyChanged(nameof(PlaceHolderText));
			OnPropertyChanged(nameof(YouAreDoneText));
			OnPropertyChanged(nameof(SuccessMessageText));
			OnPropertyChanged(nameof(TextUploadNext));
			OnPropertyChanged(nameof(TextReselect));
			OnPropertyChanged(nameof(TextConfirm));
			OnPropertyChanged(nameof(TextSubmit));

			OnPropertyChanged(nameof(TextRetake));
			#endregion
			#region   Set view to initial
			//This is to clean the other view
			IsSubmitDocument = false;
			// ReviewPageView below sets ReviewDocumentVisible to true on every call, so after a
			// refresh the review section shows, using whatever upload values BaseConfiguration
			// still holds.
			IsSucessfullySubmit = false;
			//Show the document view
			ReviewPageView();
			#endregion Set view to initial
			OnPropertyChanged(nameof(SelectedImage));
			OnPropertyChanged(nameof(ExtIsVisible));
			OnPropertyChanged(nameof(ImageIsVisible));
			OnPropertyChanged(nameof(LableDocumentName));
			OnPropertyChanged(nameof(DocumentNameText));
			OnPropertyChanged(nameof(LableDocumentType));
			OnPropertyChanged(nameof(DocumentTypeText));
			OnPropertyChanged(nameof(LabelDocumentSize));
			OnPropertyChanged(nameof(DocumentSizeText));
			OnPropertyChanged(nameof(CharactersRemaining));
			OnPropertyChanged(nameof(TextDescription));
			OnPropertyChanged(nameof(Base64String));
			OnPropertyChanged(nameof(FileExtension));
			// IsBusy is cleared last, after the view state has been rebuilt.
			IsBusy = false;
		}



		/// <summary>
		/// The order matters: setting TextDescription to an empty string also sets
		/// CharactersRemaining to "label : 100", and the next line blanks it. Base64String and the
		/// BaseConfiguration upload values are not cleared here.
		/// </summary>
		private void cleanup()
		{
			TextDescription = "";
			CharactersRemaining = "";
			SelectedImage = null;
			DocumentNameText = null;
			DocumentSizeText = null;
			DocumentTypeText = null;
			IsInstruction = false;
			ReviewDocumentVisible = false;
			IsSubmitDocument = false;
			IsSucessfullySubmit = false;
		}

		/// <summary>
		/// The camera flags are set first so that ReviewPageView takes its camera branch. On iOS
		/// the capture is handed to BaseCameraViewModel and the shared values are reviewed unless
		/// BaseConfiguration.IsCancel is set. On Android the camera permission is checked,
		/// requested if needed, and the method returns quietly if it is refused. Other platforms
		/// only change the flags.
		/// </summary>
		private async void ImageFromCameraOptions()
		{
			BaseConfiguration.IsDevice = false;
			BaseConfiguration.IsCamera = true;
			if (Device.RuntimePlatform == "iOS")
			{
				BaseCameraViewModel baseCameraViewModel = new BaseCameraViewModel();
				await baseCameraViewModel.TakePicture();
				if (!BaseConfiguration.IsCancel)
				{
					
					this.Base64String = BaseConfiguration.UploadDocumentsBase64;
					FileExtension = BaseConfiguration.UploadDocumentsFileType;
					ReviewPageView();
				}
			}
			if (Device.RuntimePlatform == "Android")
			{
				var cameraStatus = await Permissions.CheckStatusAsync<Permissions.Camera>();
				if (cameraStatus != PermissionStatus.Granted)
				{
					cameraStatus = await Permissions.RequestAsync<Permissions.Camera>();
				}
				if (cameraStatus != PermissionStatus.Granted)
					return;
				await TakePicture();
			}
		}

		/// <summary>
		/// Set by LoadPhotoAsync, and TakePicture treats a non-empty value as a finished capture.
		/// The two zero-length returns in LoadPhotoAsync leave it unchanged.
		/// </summary>
		private string PhotoName;



		/// <summary>
		/// Any exception in the permission step shows an alert and ends the method before the
		/// camera opens. Exceptions from capture or loading show an alert with the exception type
		/// as its title.
		/// </summary>
		async Task TakePicture()
		{
			try
			{
				var storageStatus = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
				await Xamarin.Forms.DependencyService.Get<DalsaNor.Interfaces.IAppHelper>().CheckPermission(PermissionType.STORAGE);
				if (storageStatus != PermissionStatus.Granted)
				{
					storageStatus = await Permissions.RequestAsync<Permissions.StorageWrite>();
				}

			}
			catch (Exception ex)
			{
				await Application.Current.MainPage.DisplayAlert("Exception-Permission", "THREW: " + ex.Message, "OK");
				return;
			}

			try
			{
				// CapturePhotoAsync returns null when the user cancels, and LoadPhotoAsync then
				// sets PhotoName to null so that no review follows.
				var photo = await MediaPicker.CapturePhotoAsync();
				await LoadPhotoAsync(photo);
				Console.WriteLine("CapturePhotoAsync COMPLETED: " + PhotoName);
				if (!string.IsNullOrEmpty(PhotoName))
				{
					ReviewPageView();
				} 
			}
			catch (FeatureNotSupportedException fnsEx)
			{
				Console.WriteLine("CapturePhotoAsync THREW: FeatureNotSupportedException: " + fnsEx.Message);
				await Application.Current.MainPage.DisplayAlert("FeatureNotSupportedException", "THREW: " + fnsEx.Message, "OK");
			}
			catch (PermissionException pEx)
			{
				Console.WriteLine("CapturePhotoAsync THREW: PermissionException: " + pEx.Message);
				await Application.Current.MainPage.DisplayAlert("PermissionException", "THREW: " + pEx.Message, "OK");
			}
			catch (Exception ex)
			{
				Console.WriteLine("CapturePhotoAsync THREW: Exception: " + ex.Message);
				await Application.Current.MainPage.DisplayAlert("Exception", "THREW: " + ex.Message, "OK");
			}
		}

		/// <summary>
		/// The photo is opened twice: once only to test its length, and again as input to the
		/// helper's JPEG conversion at quality 1.0. On success it writes the base64 text, the file
		/// name and the extension into BaseConfiguration.
		/// </summary>
		async Task LoadPhotoAsync(FileResult photo)
		{
			if (photo == null)
			{
				PhotoName = null;
				return;
			}
			// canceled
			if ((await photo.OpenReadAsync()).Length == 0)
			{
				Console.WriteLine("stream1.Length == 0!!");
				return;
			}
			var service = Xamarin.Forms.DependencyService.Get<DalsaNor.Interfaces.IAppHelper>();
			var stream = await service.ConvertToJpegAsync(1.0, await photo.OpenReadAsync());
			if (stream.Length == 0)
			{
				Console.WriteLine("stream.Length == 0!!");
				return;
			}
			byte[] bytes = new byte[stream.Length];
			// A single Read call of stream.Length bytes fills the buffer sized just above it.
			stream.Read(bytes, 0, Convert.ToInt32(stream.Length));



			string encoded = Convert.ToBase64String(bytes);

			if (!string.IsNullOrEmpty(encoded))
			{
				BaseConfiguration.UploadDocumentsBase64 = encoded;
				PhotoName = photo.FileName;
				string[] extArr = photo.FileName.Split('.');
				BaseConfiguration.UploadDocumentsFileName = photo.FileName;

				// The extension is the text after the last dot, without the dot. For example,
				// "IMG_20.jpg" gives "jpg". Split always yields at least one element, so a name
				// with no dot, such as "scan", gives the whole name.
				BaseConfiguration.UploadDocumentsFileType = extArr.Length > 0 ? extArr[extArr.Length - 1] : "???";
			}
		}

		/// <summary>
		/// Compares the first five characters, upper-cased, against fixed prefixes and returns the
		/// matching extension, or an empty string when none match. A string shorter than five
		/// characters makes Substring throw ArgumentOutOfRangeException.
		/// </summary>
		public static string GetFileExtension(string base64String)
		{
			var data = base64String.Substring(0, 5);

			switch (data.ToUpper())
			{
				case "IVBOR":
					return "png";
				case "/9J/4":
					return "jpg";
				case "AAAAF":
					return "mp4";
				case "0M8R4":
					return "doc";
				case "UEsDB":
					return "docx";
				case "JVBER":
					return "pdf";
				case "AAABA":
					return "ico";
				case "UMFYI":
					return "rar";
				case "E1XYD":
					return "rtf";
				case "U1PKC":
					return "txt";
				case "MQOWM":
				case "77U/M":
					return "srt";
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Returns false for a file that is too large, an unsupported format or any exception (the
		/// exception is caught and discarded). It returns true for images, documents and a
		/// cancelled pick.
		/// </summary>
		public async Task<bool> UploadFromDevice()
		{
			try
			{
				BaseConfiguration.IsDevice = true;
				BaseConfiguration.IsCamera = false;
				FileData file = await CrossFilePicker.Current.PickFile();

				if (file != null)
				{
					string fileName = file.FileName;
					FileInfo fileinfo = new FileInfo(fileName);
					// The extension is lower-cased and keeps its dot, so "Scan.JPG" gives ".jpg",
					// which is the form ReviewPageView's device branch compares against.
					string ext = fileinfo.Extension.ToLower();
					// This is set before the format check, so it stays true even when the file is
					// then rejected.
					ReviewDocumentVisible = true;
					if (ext == ".jpg" || ext == ".png" || ext == ".jpeg")
					{
						Stream stream = file.GetStream();
						byte[] bytes = new byte[stream.Length];
						FileHelper.ReadFully(stream, bytes);
						string encoded = Convert.ToBase64String(bytes);

						if (!string.IsNullOrEmpty(encoded))
						{
							BaseConfiguration.UploadDocumentsBase64 = encoded;
							BaseConfiguration.UploadDocumentsFileType = ext;
							ReviewPageView();
						}
						// Images have no size limit on this path, and true is returned even when
						// the encoded text is empty.
						return true;
					}
					else if (ext == ".doc" || ext == ".pdf" || ext == ".docx")
					{
						ExtIsVisible = true;
						Stream stream = file.GetStream();
						byte[] bytes = new byte[stream.Length];


						long fileSize = stream.Length;
						string byteSize = FileSizeFormatter.FormatSize(stream.Length);

						// The limit is 5,000,000 bytes. For example, a 4,900,000-byte PDF passes,
						// while a 5,000,001-byte one shows the alert and returns false.
						if (fileSize > 5000000)
						{
							await Application.Current.MainPage.DisplayAlert("Failed", "Max Document File Size 5 MB", "OK");
							return false;
						}
						BaseConfiguration.UploadDocumentsBase64 = ConvertBase64(stream);
						BaseConfiguration.UploadDocumentsFileName = fileName;
						// Stored in upper case so that it matches the "DOC", "DOCX" and "PDF"
						// checks in ReviewPageView.
						BaseConfiguration.UploadDocumentsFileType = ext == ".doc" ? "DOC" : (ext == ".docx" ? "DOCX" : "PDF");
						BaseConfiguration.UploadDocumentsFileSize = byteSize + "(Max Allowed 5 MB)";
						ReviewPageView();
					}
					else
					{
						await Application.Current.MainPage.DisplayAlert("Failed", "Document format is not supported", "OK");
						return false;
					}
				}
				else
				{
					// A cancelled pick sets IsChange to whatever ReviewDocumentVisible currently
					// is.
					IsChange = ReviewDocumentVisible == true ? true : false;
				}
				return true;
			}
			catch (Exception e)
			{
				string exceptionMessage = e.Message;
				return false;
			}
		}

		/// <summary>
		/// Copies the stream from its current position to the end into memory and returns the
		/// standard base64 encoding of those bytes.
		/// </summary>
		public string ConvertBase64(Stream stream)
		{
			byte[] bytes;
			using (var memoryStream = new MemoryStream())
			{
				stream.CopyTo(memoryStream);
				bytes = memoryStream.ToArray();
			}
			string base64 = Convert.ToBase64String(bytes);
			byte[] bytes1 = Encoding.UTF8.GetBytes(base64);
			string text = bytes1.ToString();
			return base64;
		}

		/// <summary>
		/// This method does not set IsCamera or IsDevice itself, so ReviewPageView picks its branch
		/// from whatever those flags hold after the BaseCameraViewModel call. On platforms other
		/// than iOS and Android, capture stays false.
		/// </summary>
		public async Task<bool> SelectPhotoFromGallery()
		{
			bool capture = false;

			if (Device.RuntimePlatform == "iOS")
			{
				BaseCameraViewModel baseCameraViewModel = new BaseCameraViewModel();
				capture = await baseCameraViewModel.SelectPicture();
			}
			if (Device.RuntimePlatform == "Android")
			{
				BaseCameraViewModel baseCameraViewModel = new BaseCameraViewModel();
				capture = await baseCameraViewModel.SelectImage();
			}
			if (capture)
			{
				ReviewPageView();
				return true;
			}
			else
			{
				await StoreGalleryImage();
				return false;
			}
		}

		/// <summary>
		/// Always returns false. It only redraws SelectedImage from the earlier Base64String after
		/// a cancelled gallery pick.
		/// </summary>
		public async Task<bool> StoreGalleryImage()
		{
			if (BaseConfiguration.IsCancel == true && this.Base64String != null)
			{
				// This needs Base64String to hold earlier content. With a null value,
				// the redraw is skipped.
				byte[] bytes = System.Convert.FromBase64String(this.Base64String);
				this.SelectedImage = ImageSource.FromStream(() => new System.IO.MemoryStream(bytes));
			}
			return false;
		}
		/// <summary>
		/// Show Captured Data To View
		/// </summary>
		private async void ReviewPageView()
		{
			// Callers do not await this method because it is async void. The camera branch needs a
			// non-null Base64String, the device branch chooses between an image preview and the
			// document details by the form of FileExtension, and any other case decodes
			// Base64String as a gallery image.
			ReviewDocumentVisible = true;
			Base64String = BaseConfiguration.UploadDocumentsBase64;
			FileExtension = BaseConfiguration.UploadDocumentsFileType;

			if (BaseConfiguration.IsCamera)
			{
				if (Base64String != null)
				{
					ExtIsVisible = false;
					IsReupload = false;
					ImageIsVisible = true;
					IsRetakeImage = true;
					IsReSelectFromGallery = false;
					SelectedImage = null;
					byte[] bytes = System.Convert.FromBase64String(this.Base64String);
					this.SelectedImage = ImageSource.FromStream(() => new System.IO.MemoryStream(bytes));
				}
				else
				{
					return;
				}
			}
			else if (BaseConfiguration.IsDevice)
			{
				IsRetakeImage = false;
				SelectOptionsVisible = false;
				IsReSelectFromGallery = false;
				IsReupload = true;
				// Only the dotted, lower-case forms written by UploadFromDevice match here.
				if (FileExtension == ".jpg" || FileExtension == ".png" || FileExtension == ".jpeg")
				{
					if (!string.IsNullOrEmpty(Base64String))
					{
						ExtIsVisible = false;
						ImageIsVisible = true;
						SelectedImage = null;
						byte[] bytes = System.Convert.FromBase64String(this.Base64String);
						this.SelectedImage = ImageSource.FromStream(() => new System.IO.MemoryStream(bytes));
					}
				}
				else if (FileExtension == "DOC" || FileExtension == "PDF" || FileExtension == "DOCX")
				{
					// ExtIsVisible is set to true before the document text so that the gated
					// setters keep the values.
					SelectedImage = null;
					ExtIsVisible = true;
					ImageIsVisible = false;
					DocumentNameText = BaseConfiguration.UploadDocumentsFileName;
					DocumentTypeText = FileExtension;
					DocumentSizeText = BaseConfiguration.UploadDocumentsFileSize;
				}
				else
				{
					// Any other FileExtension, for example the "jpg" form without a dot, shows
					// this alert and leaves the review flags as set above.
					await Application.Current.MainPage.DisplayAlert("Failed", "Document format is not supported", "OK");
					return;
				}
			}
			else
			{
				ExtIsVisible = false;
				IsReupload = false;
				ImageIsVisible = true;
				IsRetakeImage = false;
				IsReSelectFromGallery = true;
				SelectedImage = null;
				byte[] bytes = System.Convert.FromBase64String(this.Base64String);
				this.SelectedImage = ImageSource.FromStream(() => new System.IO.MemoryStream(bytes));
			}
		}
		/// <summary>
		/// Accepts image extensions both with and without a dot, because the camera path stores
		/// "jpg" and the device path stores ".jpg". It then submits right away.
		/// </summary>
		private void OnConfirmCommandPress()
		{
			IsChange = false;
			//Show file view if the document is confirmed 
			FileExtension = BaseConfiguration.UploadDocumentsFileType;
			if (FileExtension == "jpg" || FileExtension == "png" || FileExtension == "jpeg" || FileExtension == ".jpg" || FileExtension == ".png" || FileExtension == ".jpeg")
			{
				DocumentNameText = null;
				DocumentTypeText = null;
				DocumentSizeText = null;
				ExtIsVisible = false;
				Base64String = BaseConfiguration.UploadDocumentsBase64;
				byte[] bytes = System.Convert.FromBase64String(this.Base64String);
				this.SelectedImage = ImageSource.FromStream(() => new System.IO.MemoryStream(bytes));
			}
			else
			{
				// The document text is cleared while ExtIsVisible may still be false, and it is
				// refilled only after ExtIsVisible becomes true, so the gated setters keep the new
				// values.
				SelectedImage = null;
				DocumentNameText = null;
				DocumentTypeText = null;
				DocumentSizeText = null;
				ExtIsVisible = true;
				DocumentNameText = BaseConfiguration.UploadDocumentsFileName;
				DocumentTypeText = BaseConfiguration.UploadDocumentsFileType;
				DocumentSizeText = BaseConfiguration.UploadDocumentsFileSize;
			}
			OnSubmitDocumentCommandPress();
		}

		/// <summary>
		/// Call Upload Document API
		/// </summary>
		private async void OnSubmitDocumentCommandPress()
		{
			// IsBusy is raised before the request, and a null response is treated as a failure. On
			// success the page moves to the success section and the note is cleared. On failure
			// the review section stays visible so the user can submit again.
			this.IsBusy = true;
			//Api integration Submit Document
			string[] response = (string[])await base.ProcessWebServiceRequest(WebServiceRequestType.UPLOADDOCUMENT);
			if (response != null)
			{
				this.IsBusy = false;
				SelectOptionsVisible = false;
				ReviewDocumentVisible = false;
				IsSubmitDocument = false;
				IsSucessfullySubmit = true;
				TextDescription = "";
				CharactersRemaining = "";

			}
			else
			{
				await Application.Current.MainPage.DisplayAlert("Failed", "Upload document failed", "OK");
				this.IsBusy = false;
				ReviewDocumentVisible = true;
			}


		}

		/// <summary>
		/// Only UPLOADDOCUMENT gets parameters; any other request type receives an empty
		/// RequestParams. Token is null when there is no current user. FileType is sent in whatever
		/// form FileExtension holds, such as "jpg", ".jpg" or "PDF".
		/// </summary>
		public override SoldaRex.Models.RequestParams AppendPayLoad(WebServiceRequestType requestType)
		{
			SoldaRex.Models.RequestParams parameters = new SoldaRex.Models.RequestParams();
			if (requestType == WebServiceRequestType.UPLOADDOCUMENT)
			{
				parameters.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
				parameters.Add("FileDoc", this.Base64String);
				parameters.Add("FileType", this.FileExtension);
				parameters.Add("DocID", CurrentUserSingleton.SelectedUploadDocumentID);
				parameters.Add("Note", TextDescription);
			}
			return parameters;
		}

		/// <summary>
		/// Start Again Button to redirect to Home Page
		/// </summary>
		private async void OnStartAgainCommandPress()
		{
			// The step flags are written to the shared configuration before the navigation back to
			// the root page.
			BaseConfiguration.IsStep1Show = true;
			BaseConfiguration.IsStep2Show = false;
			await _navigation.PopToRootAsync();
		}

		/// <summary>
		/// Every read of a command property creates a new Command. ImageFromCameraOptions is async
		/// void, so this command finishes before the camera work does.
		/// </summary>
		public ICommand CameraOption
		{
			get
			{
				return new Command(async () => ImageFromCameraOptions());
			}
		}
		public ICommand GalleryOption
		{
			get
			{
				return new Command(async () => await SelectPhotoFromGallery());
			}
		}
		public ICommand DeviceOption
		{
			get
			{
				return new Command(async () => await UploadFromDevice());
			}
		}
		/// <summary>
		/// Runs synchronously, but the submit it starts is async void and continues after Execute
		/// returns.
		/// </summary>
		public ICommand ConfirmCommand
		{
			get
			{
				return new Command(() => OnConfirmCommandPress());
			}
		}
		/// <summary>
		/// The command triggered by submit document.
		/// </summary>
		public ICommand SubmitDocumentCommand
		{
			get
			{
				return new Command(() => OnSubmitDocumentCommandPress());
			}
		}
		/// <summary>
		/// The command triggered by Start Again.
		/// </summary>
		public ICommand StartAgainCommand
		{
			get
			{
				return new Command(() => OnStartAgainCommandPress());
			}
		}
		/// <summary>
		/// The command triggered by Done.
		/// </summary>
		private async Task<bool> OnDoneCommandPress()
		{
			// Resets the page sections and the note before going back to the root page, and always
			// returns true. Base64String and the BaseConfiguration upload values are kept.
			IsBusy = false;
			SelectOptionsVisible = false;
			ReviewDocumentVisible = false;
			IsSubmitDocument = false;
			IsSucessfullySubmit = false;
			SelectOptionsVisible = false;
			TextDescription = "";
			CharactersRemaining = "";
			await _navigation.PopToRootAsync();
			return true;
		}
		/// <summary>
		/// The command triggered by Done.
		/// </summary>
		public ICommand DoneCommand
		{
			get
			{
				// Unlike ConfirmCommand, this lambda awaits the navigation inside the command's
				// own async delegate.
				return new Command(async () => await OnDoneCommandPress());
			}
		}
	}
}
