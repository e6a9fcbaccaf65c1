/*
 * Code-behind for the registration page, plus the value converters its bindings use. The
 * constructor builds the page, shows the navigation bar, and gives each input field a spoken
 * label: a localized prefix plus the field's name, both picked from arrays by the current language
 * index. Back presses are handled here rather than by the platform. The converters turn a bool
 * binding into a theme or fixed colour, and a date string into a DateTime and back. All but the
 * date converter are one-way and return null from ConvertBack.
 */
using System;
using ExtendedViews;
using Interfaces;
using RALRIVEL.ViewModels;
using DraviRia.Extensions;
using DraviRia.Extensions.Views;
using DraviRia.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RALRIVEL.Views
{
    using Config = global::Config;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterPage : BaseGradientContentPage
    {

        public RegisterPage(IAppContext iAppContext) : base(iAppContext)
        {
            // InitializeComponent must run first so the named fields such as EmailAddress and
            // Password exist before labels are attached to them.
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, true);

            // The card-number label text comes from the configuration service rather than the
            // static Config tables, so this lookup serves only the last label.
            var _configuration = DependencyService.Get<IConfiguration>();
            // Each label is the localized prefix joined directly to the field name, with no
            // separator, both taken at index LangNum.
            AccessibilityEffect.SetAccessibilityLabel(EmailAddress, Config.BaseConfiguration.TextEnter[Config.BaseConfiguration.LangNum] + Config.BaseConfiguration.TextEmailAddress[Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(Password, Config.BaseConfiguration.TextEnter[Config.BaseConfiguration.LangNum] + Config.BaseConfiguration.TextPassword[Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(ConfirmPassword, Config.BaseConfiguration.TextEnter[Config.BaseConfiguration.LangNum] + Config.BaseConfiguration.TextConfirmPassword[Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(ZipCode, Config.BaseConfiguration.TextEnter[Config.BaseConfiguration.LangNum] + Config.BaseConfiguration.TextMailingAddressZipCode[Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(EBTCardNo, Config.BaseConfiguration.TextEnter[Config.BaseConfiguration.LangNum] + _configuration.GetTexteRALRIVELCardNumber()[Config.BaseConfiguration.LangNum]);
        }


        /// <summary>
        /// Null whenever the binding context is not a BaseRegisterPageViewModel, because it uses an
        /// as cast.
        /// </summary>
        public BaseRegisterPageViewModel ViewModel => BindingContext as BaseRegisterPageViewModel;



        /// <summary>
        /// Returning true tells Xamarin.Forms the press is handled, so the default pop never runs.
        /// With no signed-in user the page is popped from the root navigation stack; otherwise the
        /// base class's menu navigation takes over.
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

    // Custom converters

    public class DateConverter : IValueConverter
    {
        /// <summary>
        /// Parses with the fixed pattern MM/dd/yyyy under the invariant culture, so the device
        /// locale cannot swap day and month. Null, non-string or empty input yields null, and a
        /// string not matching the pattern makes ParseExact throw FormatException.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value is string && (string)value != "")
            {
                return DateTime.ParseExact((string)value, "MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            }
            return null;
        }

        /// <summary>
        /// Formats a DateTime back into the same MM/dd/yyyy shape, so a value round-trips through
        /// both methods; anything else yields null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            if (value != null && value is DateTime)
            {
                return ((DateTime)value).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            }

            return null;
        }
    }

    public class NegateColorConverter : IValueConverter
    {
        /// <summary>
        /// The value must be a bool. True gives the fixed grey RGB(195,195,195); false gives the
        /// theme manager's entry background colour on every platform.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)value)
            {
                return Color.FromRgb(195, 195, 195);
            }
            else
            {
                var platform = Device.RuntimePlatform;
                var _thememanager = DependencyService.Get<IThemeManager>();
                if (platform == Device.iOS)
                {
                    return _thememanager.TextFieldEntryBackgroundColor;
                }
                else if (platform == Device.Android)
                {
                    return _thememanager.TextFieldEntryBackgroundColor;
                }
                else
                {
                    return _thememanager.TextFieldEntryBackgroundColor;
                }
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public class NegateColorConverter2 : IValueConverter
    {
        /// <summary>
        /// Same pattern as NegateColorConverter, except that true yields Color.LightGray instead of
        /// an RGB grey.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var _thememanager = DependencyService.Get<IThemeManager>();
            if (!(bool)value)
            {
                return _thememanager.TextFieldEntryBackgroundColor;
            }
            else
            {
                return Color.LightGray;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public class ButtonTextColorConverter : IValueConverter
    {
        /// <summary>
        /// True selects the theme's dark button text colour and false the light one; the theme
        /// manager is resolved on every call.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            var _thememanager = DependencyService.Get<IThemeManager>();
            if ((bool)value)
            {

                return _thememanager.DarkButtonTextColor;
            }
            else
            {

                return _thememanager.LightButtonTextColor;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

    public class ButtonColorConverter2 : IValueConverter
    {
        /// <summary>
        /// True gives the theme's dark enabled-button background, false its light one.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var _thememanager = DependencyService.Get<IThemeManager>();
            if ((bool)value)
            {
                return _thememanager.DarkButtonEnabledBackgroundColor;
            }
            else
            {
                return _thememanager.LightButtonEnabledBackgroundColor;

            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
    public class ButtonColorConverter : IValueConverter
    {
        /// <summary>
        /// Differs from ButtonColorConverter2 only in the false case, which returns the fixed
        /// colour RGB(200,191,231) instead of a theme colour.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var _thememanager = DependencyService.Get<IThemeManager>();
            if ((bool)value)
            {
                return _thememanager.DarkButtonEnabledBackgroundColor;
            }
            else
            {
                return Color.FromRgb(200, 191, 231);

            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }

}
