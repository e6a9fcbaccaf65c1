/*
 * A registration page loads its XAML, shows the navigation bar and gives screen-reader labels to
 * its email, password, confirm-password, zip code, card number and birth-date fields, using text
 * tables indexed by the current language. It also hides its icon from the accessibility tree. Its
 * back button pops the app's root navigation stack. Four value converters turn a boolean binding
 * into a background or text color, looking up the theme manager through DependencyService on every
 * call. Their ConvertBack returns null.
 */
using System;
using System.Globalization;
using ExtendedViews;
using Interfaces;
using Rg.Plugins.Popup.Pages;
using DraviRia;
using DraviRia.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Config;

namespace RALRIVEL.Views
{
    public partial class RegisterPage : BaseGradientContentPage
    {

		public RegisterPage(IAppContext appContext) : base(appContext)
		{
			// This must run first, since it assigns the named XAML fields that the calls below
			// pass in.
			InitializeComponent();

			#region Change the visible tree
			NavigationPage.SetHasNavigationBar(this, true);
			// The config instance is only needed for the card-number label; every other label
			// comes from static tables.
			BaseConfiguration config = DependencyService.Get<BaseConfiguration>();
			#endregion

			#region Accessibility
			// Each label indexes its table by LangNum, so LangNum must be a valid index into every
			// table used here.
			AccessibilityEffect.SetAccessibilityLabel(EmailAddress, BaseConfiguration.TextEmailAddress[BaseConfiguration.LangNum]);
			AccessibilityEffect.SetAccessibilityLabel(Password, BaseConfiguration.TextPassword[BaseConfiguration.LangNum]);
			AccessibilityEffect.SetAccessibilityLabel(ConfirmPassword, BaseConfiguration.TextConfirmPassword[BaseConfiguration.LangNum]);
			AccessibilityEffect.SetAccessibilityLabel(ZipCode, BaseConfiguration.TextAuthorizedRepresentative[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextMailingAddressZipCode[BaseConfiguration.LangNum]);
			AccessibilityEffect.SetAccessibilityLabel(EBTCardNo, config.GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum]);
			// The label joins three strings with spaces, for example representative text,
			// birth-date text and the format hint.
			AccessibilityEffect.SetAccessibilityLabel(DateOfBirth, BaseConfiguration.TextAuthorizedRepresentative[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextBirthDate[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextinMMDDYYFormat[BaseConfiguration.LangNum]);
			AccessibilityEffect.SetInAccessibleTree(imgRegisterPageIcon, false);
			#endregion
		}
		protected override bool OnBackButtonPressed()
		{
			// The pop is not awaited, and returning true marks the press as handled so the
			// platform does not also go back.
			_iAppContext.RootNavigation.PopAsync();
			return true;
		}

    }

	/// <summary>
	/// Converts the boolean value when button is disabled new background color is being set
	/// </summary>
	public class NegateColorConverter2 : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var themeManager = DependencyService.Get<IThemeManager>();

			// The value must be a boxed bool, because a null or non-bool value throws on this
			// cast. False gives the theme's entry background and true gives light gray.
			if (!(bool)value)
			{
				return themeManager.TextFieldEntryBackgroundColor;
			}
			else
			{
				return Color.LightGray;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}


	/// <summary>
	/// Converts the buttons text color
	/// </summary>
	public class ButtonTextColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var themeManager = DependencyService.Get<IThemeManager>();

			// True selects the dark button text color and false selects the light one.
			if ((bool)value)
			{
				return themeManager.DarkButtonTextColor;
			}
			else
			{
				return themeManager.LightButtonTextColor;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}

	/// <summary>
	/// Converts the buttons background color
	/// </summary>
	public class ButtonColorConverter2 : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var themeManager = DependencyService.Get<IThemeManager>();

			// Both branches use theme colors, so the result follows the current theme.
			if ((bool)value)
			{
				return themeManager.DarkButtonEnabledBackgroundColor;
			}
			else
			{
				return themeManager.LightButtonEnabledBackgroundColor;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}

	/// <summary>
	/// Converts the buttons background color to 'Primary Color Disabled' if necessary conditions are not met
	/// </summary>
	public class ButtonColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var themeManager = DependencyService.Get<IThemeManager>();

			if ((bool)value)
			{
				return themeManager.DarkButtonEnabledBackgroundColor;
			}
			else
			{
				// False returns a fixed RGB color with components from 0 to 255, so unlike the
				// true branch it does not change with the theme.
				return Color.FromRgb(200, 191, 231);
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}

}
