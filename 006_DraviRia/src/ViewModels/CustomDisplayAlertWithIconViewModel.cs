/*
 * Backs a popup alert that shows a title, a message, an optional icon and an optional action
 * button. The constructor stores the texts, maps the action string to a MenuType through
 * CurrentUserSingleton.pushActions, sets the IsIcon and IsAction flags, resolves the theme manager
 * and creates the two commands. Both commands close the top popup through PopupNavigation, and
 * only the action command then broadcasts the chosen MenuType over MessagingCenter. Colors and
 * font families come from the resolved IThemeManager, while sizes come from static
 * BaseThemeManager members or literals.
 */
using System;
using System.Windows.Input;
using Enums;
using Xamarin.Forms;
using ViewModels;
using Interfaces;
using Config;
using Factories;
using DraviRia.Extensions;
using Rg.Plugins.Popup.Services;

namespace DraviRia.ViewModels
{
    /// <summary>
    /// The global:: prefix is needed because inside DraviRia.ViewModels a bare ViewModels would
    /// resolve to this namespace. With it, the base is ViewModels.CoreViewModel from the global
    /// namespace.
    /// </summary>
    public class CustomDisplayAlertWithIconViewModel : global::ViewModels.CoreViewModel
    {
        /// <summary>
        /// Resolved once in the constructor from DependencyService. Every color and font-family
        /// getter dereferences it, so a null result there makes those getters throw
        /// NullReferenceException. It is protected, so a derived class may replace it, and bindings
        /// see the new values only on their next read.
        /// </summary>
        protected IThemeManager _themeManager;

        /// <summary>
        /// Plain auto-properties with no change notification. The constructor sets them before any
        /// binding reads them, and later assignments do not update a view that has already bound.
        /// </summary>
        public string title { get; set; }
        public string message { get; set; }
        public string icon { get; set; }
        /// <summary>
        /// Holds the resolved MenuType, not the raw action string. It is MenuType.HOME when the
        /// string is not a pushActions key.
        /// </summary>
        public MenuType action { get; set; }

        /// <summary>
        /// Both commands are created once in the constructor, and the private setters stop anything
        /// outside the class from replacing them.
        /// </summary>
        public ICommand ActionCommand { private set; get; }
        public ICommand CancelCommand { private set; get; }

        /// <summary>
        /// Fixed after construction: IsAction copies showAction, and IsIcon is true only for a
        /// non-null, non-empty icon. Neither raises change notification.
        /// </summary>
        public bool IsAction { get; private set; }
        public bool IsIcon { get; private set; }

        /// <summary>
        /// Every color from here to BenefitCellColor forwards to a member of _themeManager on each
        /// get and raises no change notification. A theme switch therefore shows only when a
        /// binding re-reads the value.
        /// </summary>
        public Color NavigationBarBackground
        {
            get
            {
                return _themeManager.NavigationBarBackgroundColor;
            }
        }

        public Color NavigationBarTextColor
        {
            get
            {
                return _themeManager.NavigationBarTextColor;
            }
        }

        public Color GreetingTextColor
        {
            get
            {
                return _themeManager.GreetingTextColor;
            }
        }

        /// <summary>
        /// The page gradient top reads GradientTopColor, the same theme member that
        /// BaseWillowPageViewModel exposes as BGColor.
        /// </summary>
        public Color GradientColorTop
        {
            get
            {
                return _themeManager.GradientTopColor;
            }
        }

        public Color GradientColorBottom
        {
            get
            {
                return _themeManager.GradientBottomColor;
            }
        }

        /// <summary>
        /// The menu gradient top has its own theme member, GradientMenuTopColor.
        /// </summary>
        public Color MenuGradientColorTop
        {
            get
            {
                return _themeManager.GradientMenuTopColor;
            }
        }

        /// <summary>
        /// Reads GradientBottomColor, the same member as GradientColorBottom, so the menu and page
        /// gradients always end on one color.
        /// </summary>
        public Color MenuGradientColorBottom
        {
            get
            {
                return _themeManager.GradientBottomColor;
            }
        }

        /// <summary>
        /// The three MenuButton colors map to three separate theme members, so background, border
        /// and text can change independently.
        /// </summary>
        public Color MenuButtonColorBackground
        {
            get
            {
                return _themeManager.MenuButtonBackgroundColor;
            }
        }

        public Color MenuButtonColorBorder
        {
            get
            {
                return _themeManager.MenuButtonBorderColor;
            }
        }

        public Color MenuButtonColorText
        {
            get
            {
                return _themeManager.MenuButtonTextColor;
            }
        }

        /// <summary>
        /// The entry colors read the TextFieldEntry members of the theme. The placeholder color
        /// below is a separate member, so hint text can be colored differently from typed text.
        /// </summary>
        public Color EntryColorBackground
        {
            get
            {
                return _themeManager.TextFieldEntryBackgroundColor;
            }
        }

        public Color EntryTextColor
        {
            get
            {
                return _themeManager.TextFieldEntryTextColor;
            }
        }

        public Color PlaceholderTextColor
        {
            get
            {
                return _themeManager.PlaceholderTextColor;
            }
        }

        /// <summary>
        /// BorderColor, LightBorderColor, FrameBorderColor and RendererBorderColor each read a
        /// distinct theme member of the same name.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return _themeManager.BorderColor;
            }
        }

        public Color LightBorderColor
        {
            get
            {
                return _themeManager.LightBorderColor;
            }
        }

        /// <summary>
        /// FrameBorderColor, FrameTextColor and FrameBackgroundColor style a frame from three
        /// separate theme members.
        /// </summary>
        public Color FrameBorderColor
        {
            get
            {
                return _themeManager.FrameBorderColor;
            }
        }

        public Color FrameTextColor
        {
            get
            {
                return _themeManager.FrameTextColor;
            }
        }

        public Color FrameBackgroundColor
        {
            get
            {
                return _themeManager.FrameBackgroundColor;
            }
        }

        public Color RendererBorderColor
        {
            get
            {
                return _themeManager.RendererBorderColor;
            }
        }

        /// <summary>
        /// Font family names come from the theme as strings, one each for regular, medium and bold,
        /// and are read afresh on each get.
        /// </summary>
        public string FontFamily
        {
            get
            {
                return _themeManager.FontFamily;
            }
        }

        public string FontFamilyMedium
        {
            get
            {
                return _themeManager.FontFamilyMedium;
            }
        }

        public string FontFamilyBold
        {
            get
            {
                return _themeManager.FontFamilyBold;
            }
        }

        /// <summary>
        /// One disabled background serves both button styles. Enabled buttons have Dark and Light
        /// variants, each paired with its own text color below.
        /// </summary>
        public Color ButtonBackgroundColorDisabled
        {
            get
            {
                return _themeManager.ButtonDisabledBackgroundColor;
            }
        }

        public Color DarkButtonBackgroundColorEnabled
        {
            get
            {
                return _themeManager.DarkButtonEnabledBackgroundColor;
            }
        }

        public Color LightButtonBackgroundColorEnabled
        {
            get
            {
                return _themeManager.LightButtonEnabledBackgroundColor;
            }
        }

        public Color DarkButtonTextColor
        {
            get
            {
                return _themeManager.DarkButtonTextColor;
            }
        }

        public Color LightButtonTextColor
        {
            get
            {
                return _themeManager.LightButtonTextColor;
            }
        }

        public Color BodyMenuItemsBackgroundColor
        {
            get
            {
                return _themeManager.BodyMenuItemsBackgroundColor;
            }
        }

        /// <summary>
        /// HyperLinkColor and NonHyperLinkColor are separate members, so linked and plain text can
        /// be colored apart. UIColors_Link_Label_Text is a third link-related color read from its
        /// own member.
        /// </summary>
        public Color HyperLinkColor
        {
            get
            {
                return _themeManager.HyperLinkColor;
            }
        }

        public Color NonHyperLinkColor
        {
            get
            {
                return _themeManager.NonHyperLinkColor;
            }
        }

        public Color SocialNetworkAuthenticateColor
        {
            get
            {
                return _themeManager.SocialNetworkAuthenticateColor;
            }
        }

        public Color DisclaimerColor
        {
            get
            {
                return _themeManager.DisclaimerColor;
            }
        }
        public Color UIColors_Link_Label_Text
        {
            get
            {
                return _themeManager.UIColors_Link_Label_Text;
            }
        }

        public Color BenefitCellColor
        {
            get
            {
                return _themeManager.BenefitCellColor;
            }
        }
        /// <summary>
        /// Always 2 above FontSize: if FontNormalD is 14, this returns 16, and any change to
        /// FontNormalD moves both values.
        /// </summary>
        public int FontSizeTextField
        {
            get
            {
                return BaseThemeManager.FontNormalD + 2;
            }
        }

        /// <summary>
        /// Font sizes and dimensions from here to Size250D read static BaseThemeManager members, so
        /// unlike the colors they do not depend on _themeManager being resolved.
        /// </summary>
        public int FontSize
        {
            get
            {
                return BaseThemeManager.FontNormalD;
            }
        }

        public int FontSizeXSmall
        {
            get
            {
                return BaseThemeManager.FontXSmallD;
            }
        }

        public int FontSizeSmall
        {
            get
            {
                return BaseThemeManager.FontSmallD;
            }
        }

        public int FontSizeMedium
        {
            get
            {
                return BaseThemeManager.FontMediumD;
            }
        }

        public int FontSizeLarge
        {
            get
            {
                return BaseThemeManager.FontLargeD;
            }
        }

        public int FontSizeXLarge
        {
            get
            {
                return BaseThemeManager.FontXLargeD;
            }
        }

        public int FontSizeXXLarge
        {
            get
            {
                return BaseThemeManager.FontXXLargeD;
            }
        }

        /// <summary>
        /// Reads FontRLargexD, a member separate from the FontLargeD used by FontSizeLarge.
        /// </summary>
        public int FontSizeLargexR
        {
            // For Reaver Literature Fonts
            get
            {
                return BaseThemeManager.FontRLargexD;
            }
        }

        public int FontSizeLargeR
        {
            // For Reaver Literature Fonts
            get
            {
                return BaseThemeManager.FontRLargeD;
            }
        }

        public int FontSizeCaptionR
        {
            // For Reaver Literature Fonts
            get
            {
                return BaseThemeManager.FontRCaptionD;
            }
        }

        public int FontSizeMediumR
        {
            // For Reaver Literature Fonts
            get
            {
                return BaseThemeManager.FontRMediumD;
            }
        }

        public int FontSizeSmallR
        {
            // For Reaver Literature Fonts
            get
            {
                return BaseThemeManager.FontRSmallD;
            }
        }

        /// <summary>
        /// Unlike its R neighbours, this reads FontSmall1D rather than a FontR member.
        /// </summary>
        public int FontSizeSmall1R
        {
            // For Reaver Literature Fonts
            get
            {
                return BaseThemeManager.FontSmall1D;
            }
        }

        /// <summary>
        /// The title, card and button font sizes each have their own static member instead of
        /// deriving from FontNormalD.
        /// </summary>
        public int FontSizeTitle
        {
            get
            {
                return BaseThemeManager.FontTitleD;
            }
        }

        public int FontSizeCard
        {
            get
            {
                return BaseThemeManager.FontCardD;
            }
        }

        public int FontSizeButton
        {
            get
            {
                return BaseThemeManager.FontButtonD;
            }
        }

        /// <summary>
        /// ButtonHeight reads ButtonHeightD, whereas ButtonHeight1 below reads TextFieldHeightD.
        /// </summary>
        public int ButtonHeight
        {
            get
            {
                return BaseThemeManager.ButtonHeightD;
            }
        }

        /// <summary>
        /// Returns the same value as TextFieldHeight, so a button bound here lines up with text
        /// fields of that height.
        /// </summary>
        public int ButtonHeight1
        {
            get
            {
                return BaseThemeManager.TextFieldHeightD;
            }
        }

        /// <summary>
        /// The navigation heights are doubles. DeviceNavHeight, DeviceNavHeight1, DeviceNavHeight2
        /// and DeviceStatusNavHeight each read a separate member.
        /// </summary>
        public double DeviceNavHeight
        {
            get
            {
                return BaseThemeManager.DeviceNavHeightD;
            }
        }
        public double DeviceNavHeight1
        {
            get
            {
                return BaseThemeManager.DeviceNavHeight1D;
            }
        }
        public double DeviceNavHeight2
        {
            get
            {
                return BaseThemeManager.DeviceNavHeight2D;
            }
        }
        public double DeviceStatusNavHeight
        {
            get
            {
                return BaseThemeManager.DeviceStatusNavHeightD;
            }
        }

        /// <summary>
        /// ButtonRowHeight is a double while ButtonHeight is an int, so the two can differ by a
        /// fraction.
        /// </summary>
        public double ButtonRowHeight
        {
            get
            {
                return BaseThemeManager.ButtonRowHeightD;
            }
        }

        /// <summary>
        /// ImageHeightD keeps the D suffix of its BaseThemeManager member, unlike the other height
        /// properties.
        /// </summary>
        public double ImageHeightD
        {
            get
            {
                return BaseThemeManager.ImageHeightD;
            }
        }

        public int TextFieldHeight
        {
            get
            {
                return BaseThemeManager.TextFieldHeightD;
            }
        }

        /// <summary>
        /// Reads EntryFieldHeightD, a member separate from the TextFieldHeightD used by
        /// TextFieldHeight.
        /// </summary>
        public int EntryFieldHeight
        {
            get
            {
                return BaseThemeManager.EntryFieldHeightD;
            }
        }

        /// <summary>
        /// The int cast truncates toward zero: a Size5D of 5.8 gives a radius of 5, while Size5D
        /// itself stays 5.8. The same holds for the 10, 15 and 20 radii.
        /// </summary>
        public int RoundedCornerView5Radius
        {
            get
            {
                return (int)(BaseThemeManager.Size5D);
            }
        }

        public int RoundedCornerView10Radius
        {
            get
            {
                return (int)(BaseThemeManager.Size10D);
            }
        }

        public int RoundedCornerView15Radius
        {
            get
            {
                return (int)(BaseThemeManager.Size15D);
            }
        }

        public int RoundedCornerView20Radius
        {
            get
            {
                return (int)(BaseThemeManager.Size20D);
            }
        }

        /// <summary>
        /// The border widths stay doubles, so fractional stroke widths pass through without
        /// rounding.
        /// </summary>
        public double BorderWidthOfEntry
        {
            get
            {
                return BaseThemeManager.BorderWidthOfEntry;
            }
        }

        public double BorderWidthOfBox
        {
            get
            {
                return BaseThemeManager.BorderWidthOfBox;
            }
        }

        public double BorderWidthOfEntry1
        {
            get
            {
                return BaseThemeManager.BorderWidthOfEntry1;
            }
        }

        /// <summary>
        /// GridHeight is an int read straight from BaseThemeManager, with no cast here.
        /// </summary>
        public int GridHeight
        {
            get
            {
                return BaseThemeManager.GridHeight;
            }
        }

        /// <summary>
        /// Each SizeND passes the like-named BaseThemeManager double through unchanged, so it can
        /// differ from the same number with the F suffix below.
        /// </summary>
        public double Size2D
        {
            get
            {
                return BaseThemeManager.Size2D;
            }
        }

        public double Size4D
        {
            get
            {
                return BaseThemeManager.Size4D;
            }
        }

        public double Size5D
        {
            get
            {
                return BaseThemeManager.Size5D;
            }
        }

        public double Size6D
        {
            get
            {
                return BaseThemeManager.Size6D;
            }
        }

        public double Size8D
        {
            get
            {
                return BaseThemeManager.Size8D;
            }
        }

        public double Size10D
        {
            get
            {
                return BaseThemeManager.Size10D;
            }
        }

        public double Size13D
        {
            get
            {
                return BaseThemeManager.Size13D;
            }
        }

        public double Size15D
        {
            get
            {
                return BaseThemeManager.Size15D;
            }
        }

        public double Size17D
        {
            get
            {
                return BaseThemeManager.Size17D;
            }
        }

        public double Size20D
        {
            get
            {
                return BaseThemeManager.Size20D;
            }
        }

        public double Size25D
        {
            get
            {
                return BaseThemeManager.Size25D;
            }
        }

        public double Size30D
        {
            get
            {
                return BaseThemeManager.Size30D;
            }
        }

        public double Size40D
        {
            get
            {
                return BaseThemeManager.Size40D;
            }
        }

        public double Size45D
        {
            get
            {
                return BaseThemeManager.Size45D;
            }
        }

        public double Size48D
        {
            get
            {
                return BaseThemeManager.Size48D;
            }
        }

        public double Size50D
        {
            get
            {
                return BaseThemeManager.Size50D;
            }
        }

        public double Size60D
        {
            get
            {
                return BaseThemeManager.Size60D;
            }
        }

        public double Size70D
        {
            get
            {
                return BaseThemeManager.Size70D;
            }
        }

        public double Size80D
        {
            get
            {
                return BaseThemeManager.Size80D;
            }
        }

        public double Size90D
        {
            get
            {
                return BaseThemeManager.Size90D;
            }
        }

        public double Size100D
        {
            get
            {
                return BaseThemeManager.Size100D;
            }
        }

        public double Size110D
        {
            get
            {
                return BaseThemeManager.Size110D;
            }
        }

        public double Size120D
        {
            get
            {
                return BaseThemeManager.Size120D;
            }
        }

        public double Size130D
        {
            get
            {
                return BaseThemeManager.Size130D;
            }
        }

        public double Size150D
        {
            get
            {
                return BaseThemeManager.Size150D;
            }
        }

        public double Size200D
        {
            get
            {
                return BaseThemeManager.Size200D;
            }
        }

        public double Size250D
        {
            get
            {
                return BaseThemeManager.Size250D;
            }
        }

        /// <summary>
        /// Each SizeNF is a fixed literal that ignores the theme and returns the number in its name
        /// as a double, so Size135F returns 135.
        /// </summary>
        public double Size1F
        {
            get
            {
                return 1d;
            }
        }

        public double Size2F
        {
            get
            {
                return 2d;
            }
        }

        public double Size3F
        {
            get
            {
                return 3d;
            }
        }

        public double Size4F
        {
            get
            {
                return 4d;
            }
        }

        public double Size5F
        {
            get
            {
                return 5d;
            }
        }

        public double Size6F
        {
            get
            {
                return 6d;
            }
        }

        public double Size8F
        {
            get
            {
                return 8d;
            }
        }
        public double Size10F
        {
            get
            {
                return 10d;
            }
        }

        public double Size12F
        {
            get
            {
                return 12d;
            }
        }

        public double Size13F
        {
            get
            {
                return 13d;
            }
        }

        public double Size14F
        {
            get
            {
                return 14d;
            }
        }

        public double Size15F
        {
            get
            {
                return 15d;
            }
        }

        public double Size16F
        {
            get
            {
                return 16d;
            }
        }

        public double Size17F
        {
            get
            {
                return 17d;
            }
        }

        public double Size18F
        {
            get
            {
                return 18d;
            }
        }

        public double Size20F
        {
            get
            {
                return 20d;
            }
        }

        public double Size25F
        {
            get
            {
                return 25d;
            }
        }

        public double Size30F
        {
            get
            {
                return 30d;
            }
        }

        public double Size35F
        {
            get
            {
                return 35d;
            }
        }

        public double Size40F
        {
            get
            {
                return 40d;
            }
        }

        public double Size45F
        {
            get
            {
                return 45d;
            }
        }

        public double Size48F
        {
            get
            {
                return 48d;
            }
        }

        public double Size50F
        {
            get
            {
                return 50d;
            }
        }

        public double Size60F
        {
            get
            {
                return 60d;
            }
        }

        public double Size70F
        {
            get
            {
                return 70d;
            }
        }

        public double Size80F
        {
            get
            {
                return 80d;
            }
        }

        public double Size90F
        {
            get
            {
                return 90d;
            }
        }

        public double Size100F
        {
            get
            {
                return 100d;
            }
        }

        public double Size110F
        {
            get
            {
                return 110d;
            }
        }

        public double Size120F
        {
            get
            {
                return 120d;
            }
        }

        public double Size130F
        {
            get
            {
                return 130d;
            }
        }

        public double Size135F
        {
            get
            {
                return 135d;
            }
        }

        public double Size140F
        {
            get
            {
                return 140d;
            }
        }

        public double Size145F
        {
            get
            {
                return 145d;
            }
        }

        public double Size150F
        {
            get
            {
                return 150d;
            }
        }

        public double Size155F
        {
            get
            {
                return 155d;
            }
        }

        public double Size160F
        {
            get
            {
                return 160d;
            }
        }

        public double Size165F
        {
            get
            {
                return 165d;
            }
        }

        public double Size170F
        {
            get
            {
                return 170d;
            }
        }

        public double Size175F
        {
            get
            {
                return 175d;
            }
        }

        public double Size200F
        {
            get
            {
                return 200d;
            }
        }

        public double Size250F
        {
            get
            {
                return 250d;
            }
        }

        /// <summary>
        /// Takes the action as a string key and converts it once here, so later changes to
        /// pushActions do not alter this popup.
        /// </summary>
        public CustomDisplayAlertWithIconViewModel(string title, string message, string icon, bool showAction, string action)
        {
            this.title = title;
            this.message = message;
            this.icon = icon;

            MenuType outMenu;
            // A key found in pushActions gives its MenuType. Any string not in the map falls back
            // to MenuType.HOME, so the action always has a target.
            if (CurrentUserSingleton.pushActions.TryGetValue(action, out outMenu))
            {
                this.action = outMenu;
            }
            else
            {
                this.action = MenuType.HOME;
            }

            if (String.IsNullOrEmpty(icon))
                IsIcon = false;
            else
                IsIcon = true;

            IsAction = showAction;
            // Resolved before any getter can run, since bindings can reach the instance only after
            // construction ends.
            _themeManager = DependencyService.Get<IThemeManager>();
            // Command(Action) has no CanExecute predicate, so both buttons stay enabled.
            ActionCommand = new Command(OnActionClicked);
            CancelCommand = new Command(OnCancelCommand);
        }

        /// <summary>
        /// The pop is started without being awaited, so the message is sent while the popup may
        /// still be closing. Sender and message name are both "PushAction" and the argument is the
        /// MenuType; a subscriber receives it only if it subscribes with string and MenuType as
        /// type arguments.
        /// </summary>
        private void OnActionClicked()
        {
            PopupNavigation.Instance.PopAsync(true);
            MessagingCenter.Send<string, MenuType>("PushAction", "PushAction", action);
        }

        /// <summary>
        /// Only closes the popup and sends no message, so PushAction subscribers never learn of a
        /// cancel.
        /// </summary>
        private void OnCancelCommand()
        {
            PopupNavigation.Instance.PopAsync(true);
        }
    }
}
