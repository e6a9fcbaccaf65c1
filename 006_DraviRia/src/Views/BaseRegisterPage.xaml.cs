/*
 * Supports the registration form. The constructor hides each caption label from the accessibility
 * tree and gives its input a spoken label made of the localized "enter" text plus the field name,
 * both picked by BaseConfiguration.LangNum. The birth-date picker is bound two-way to the view
 * model's CardholderBirthDate string through DateConverter. Back navigation pops the page when no
 * user is signed in and otherwise opens the default menu. The remaining classes are one-way
 * converters that turn a bool into a color, mostly read from the IThemeManager service on each
 * call.
 */
using System;
using DraviRia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using DraviRia.Extensions;
using Enums;
using ZXing;
using ZXing.Common;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;
using Config;
using Interfaces;
using Autofac;
using Lottie.Forms;
using SignaturePad.Forms;
using ExtendedViews;
using ZXing.QrCode;
using Rg.Plugins.Popup.Pages;
using TextAlignment = Xamarin.Forms.TextAlignment;
using Core;
using DraviRia.Extensions.Views;

namespace DraviRia.Views
{   
    public partial class BaseRegisterPage : BaseGradientContentPage
    {
        public BaseRegisterPage(IAppContext iAppContext) : base(iAppContext)
        {
            // InitializeComponent must run first, because it creates the named controls (LEmail,
            // EmailAddress and the rest) that the following lines use.
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, true);

            IConfiguration config = DependencyService.Get<IConfiguration>();

            // Each caption label leaves the accessibility tree so a screen reader does not
            // announce it on its own; its meaning moves into the input's label on the next line.
            // For example, the email input is read as TextEnter followed by TextEmailAddress in
            // the current language.
            AccessibilityEffect.SetInAccessibleTree(LEmail, false);
            AccessibilityEffect.SetAccessibilityLabel(EmailAddress, global::Config.BaseConfiguration.TextEnter[global::Config.BaseConfiguration.LangNum] + global::Config.BaseConfiguration.TextEmailAddress[global::Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetInAccessibleTree(LPassword, false);
            AccessibilityEffect.SetAccessibilityLabel(Password, global::Config.BaseConfiguration.TextEnter[global::Config.BaseConfiguration.LangNum] + global::Config.BaseConfiguration.TextPassword[global::Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetInAccessibleTree(LConfirmPassword, false);
            AccessibilityEffect.SetAccessibilityLabel(ConfirmPassword, global::Config.BaseConfiguration.TextEnter[global::Config.BaseConfiguration.LangNum] + global::Config.BaseConfiguration.TextConfirmPassword[global::Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetInAccessibleTree(LAddress, false);
            AccessibilityEffect.SetAccessibilityLabel(ZipCode, global::Config.BaseConfiguration.TextEnter[global::Config.BaseConfiguration.LangNum] + global::Config.BaseConfiguration.TextMailingAddressZipCode[global::Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetInAccessibleTree(LEBTCardNo, false);
            AccessibilityEffect.SetAccessibilityLabel(EBTCardNo, global::Config.BaseConfiguration.TextEnter[global::Config.BaseConfiguration.LangNum] + global::Config.BaseConfiguration.TexteRALRIVELCardNumber[global::Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetInAccessibleTree(LDateOfBirth, false);
            AccessibilityEffect.SetAccessibilityLabel(DateOfBirth, global::Config.BaseConfiguration.TextEnter[global::Config.BaseConfiguration.LangNum] + global::Config.BaseConfiguration.TextBirthDate[global::Config.BaseConfiguration.LangNum]);
            // The picker holds a nullable DateTime while the view model stores the birth date as
            // an MM/dd/yyyy string; DateConverter translates both ways, so an empty string shows
            // as no date.
            DateOfBirth.SetBinding(CustomDatePicker.NullableDateProperty, new Binding("CardholderBirthDate", BindingMode.TwoWay, new DateConverter()));
            // MaximumDate is read once, when the page is built, so no later date can be picked.
            DateOfBirth.MaximumDate = DateTime.Now;
            AccessibilityEffect.SetInAccessibleTree(imgRegisterPageIcon, false);

        }

        public BaseRegisterPageViewModel ViewModel
        {
            get { return BindingContext as BaseRegisterPageViewModel; }
        }

        /// <summary>
        /// Returning true marks the back press as handled, so Xamarin.Forms does not pop the page
        /// itself. A user who is not signed in is popped off the root navigation stack, while a
        /// signed-in user goes to the default menu.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (CurrentUserSingleton.Instance.CurrentUser == null)
            {
                _iAppContext.RootNavigation.PopAsync();
            }
            else
            {
                base.DefaultMenuNavigation();
            }

            return true;
        }
    }

    /// <summary>
    /// Converts between an MM/dd/yyyy string and a DateTime, always with the invariant culture so
    /// the format does not depend on device settings.
    /// </summary>
    public class DateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null, non-string and empty values give null. A non-empty string that does not match
            // MM/dd/yyyy makes ParseExact throw. Example: "03/07/1990" becomes 7 March 1990.
            if (value != null && value is string && value != "")
            {
                var dateString = (string)value;
                return DateTime.ParseExact(dateString, "MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A DateTime, such as the one chosen in DateOfBirth, becomes a string like
            // "03/07/1990"; null or any other type gives null.
            if (value != null && value is DateTime)
            {
                return ((DateTime)value).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            }

            return null;
        }
    }


    /// <summary>
    /// True gives a fixed grey and false gives the theme's text-field entry background. The value
    /// must be a bool, since the cast throws on null or any other type.
    /// </summary>
    public class NegateColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)value)
            {
                return Color.FromRgb(195, 195, 195);
            }

            // The theme manager is looked up on every call, so the color comes from whichever
            // IThemeManager is registered at that moment.
            var _themeManager = DependencyService.Get<IThemeManager>();
            if (Device.RuntimePlatform == Device.iOS)
                return _themeManager.TextFieldEntryBackgroundColor;
            else if (Device.RuntimePlatform == Device.Android)
                return _themeManager.TextFieldEntryBackgroundColor;
            else
                return _themeManager.TextFieldEntryBackgroundColor;
        }

        /// <summary>
        /// Conversion is one-way; ConvertBack returns null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// The reverse of NegateColorConverter: false gives the theme's entry background and true gives
    /// Color.LightGray.
    /// </summary>
    public class NegateColorConverter2 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var _themeManager = DependencyService.Get<IThemeManager>();

            if (!(bool)value)
            {
                return _themeManager.TextFieldEntryBackgroundColor;
            }

            return Color.LightGray;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// True picks the theme's dark button text color, false its light one.
    /// </summary>
    public class ButtonTextColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var _themeManager = DependencyService.Get<IThemeManager>();
            if ((bool)value)
            {
                return _themeManager.DarkButtonTextColor;
            }

            return _themeManager.LightButtonTextColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }


    public class ButtonColorConverter2 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var _themeManager = DependencyService.Get<IThemeManager>();
            if ((bool)value)
            {
                return _themeManager.DarkButtonEnabledBackgroundColor;
            }

            return _themeManager.LightButtonEnabledBackgroundColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    /// <summary>
    /// Matches ButtonColorConverter2 for true, but false gives a fixed RGB color that does not come
    /// from the theme.
    /// </summary>
    public class ButtonColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var _themeManager = DependencyService.Get<IThemeManager>();
            if ((bool)value)
            {
                return _themeManager.DarkButtonEnabledBackgroundColor;
            }

            return Color.FromRgb(200, 191, 231);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }


}
