// Stand-in for the ZXing.Net.Mobile.Forms package (not served here): only the members the app calls.
// There is no camera: the device's user "scans" a code and the device calls RaiseScanResult on
// ZXingScannerView.Current. ZXing.Result and BarcodeFormat come from the real ZXing.Net package.
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using ZXing.Mobile;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public bool PureBarcode { get; set; }
        public bool TryHarder { get; set; }
        public bool DisableAutofocus { get; set; }
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
    }

    public static class MobileBarcodeScanner
    {
        // Android's MainActivity calls Initialize(Application): no camera to set up here.
        public static void Initialize(object application) { }
    }
}

namespace ZXing.Net.Mobile.Forms
{
    public delegate void ScanResultDelegate(Result result);

    public class ZXingScannerView : View
    {
        // The scanner view whose camera is on, for the device to deliver a scanned code to.
        public static ZXingScannerView Current { get; private set; }

        bool isScanning;
        public bool IsScanning
        {
            get => isScanning;
            set
            {
                isScanning = value;
                if (value) Current = this;
                else if (Current == this) Current = null;
            }
        }

        public bool IsAnalyzing { get; set; }
        public bool IsTorchOn { get; set; }
        public MobileBarcodeScanningOptions Options { get; set; } = new MobileBarcodeScanningOptions();

        public event ScanResultDelegate OnScanResult;

        public void AutoFocus() { }

        // A code is decoded only while the camera runs and analysis is on, and only in the
        // formats the options allow. Returns whether the code was delivered.
        public bool RaiseScanResult(Result result)
        {
            if (!IsScanning || !IsAnalyzing || result == null)
                return false;
            var formats = Options?.PossibleFormats;
            if (formats != null && formats.Count > 0 && !formats.Contains(result.BarcodeFormat))
                return false;
            OnScanResult?.Invoke(result);
            return true;
        }
    }

    // The overlay over the camera: the top text and, when shown, a flash button.
    public class ZXingDefaultOverlay : Grid
    {
        readonly Label topLabel = new Label { HorizontalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.Start };
        readonly Button flashButton = new Button { Text = "Flash", IsVisible = false, VerticalOptions = LayoutOptions.End };

        public ZXingDefaultOverlay()
        {
            flashButton.Clicked += (sender, e) => FlashButtonClicked?.Invoke(flashButton, e);
            Children.Add(topLabel);
            Children.Add(flashButton);
        }

        public event EventHandler FlashButtonClicked;

        public string TopText
        {
            get => topLabel.Text;
            set => topLabel.Text = value;
        }

        public bool ShowFlashButton
        {
            get => flashButton.IsVisible;
            set => flashButton.IsVisible = value;
        }
    }
}
