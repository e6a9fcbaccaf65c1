/*
 * Applies this app's theme in the constructor: purple navigation bar, light grey body, button and
 * frame colors, benefit cell styling, Roboto font names chosen per platform, and the clinic and
 * store search radius settings. All of these are written to the base class or to static
 * BaseConfiguration and BaseThemeManager members. The rest of the file implements every
 * IThemeManager property explicitly, forwarding get and set to the base property of the same name,
 * so interface callers read and change the values the constructor set.
 */
using Config;
using Config.Constants;
using Interfaces;
using Xamarin.Forms;

namespace RALRIVEL.Config
{
    public class ThemeManager : BaseThemeManager, IThemeManager
    {
        public ThemeManager()
        {
            // Several later assignments copy this color and the text color below, so these two
            // lines must come first.
            base.NavigationBarBackgroundColor = Color.FromRgb(132, 60, 159);
            base.NavigationBarTextColor = Color.White;
            base.GreetingTextColor = Color.FromRgb(0, 0, 0);
            // One shared value feeds all four gradient ends, so the top and bottom of each
            // gradient are the same color.
            Color bodyColor = Color.FromRgb(240, 240, 240);
            base.GradientTopColor = bodyColor;
            base.GradientBottomColor = bodyColor;
            base.GradientMenuTopColor = bodyColor;
            base.GradientMenuBottomColor = bodyColor;
            // This has the same RGB as bodyColor but is set on its own, so changing bodyColor does
            // not change it.
            base.MenuButtonBackgroundColor = Color.FromRgb(240, 240, 240);
            base.MenuButtonBorderColor = Color.FromRgb(128, 128, 128);
            base.MenuButtonTextColor = Color.FromRgb(255, 255, 255);
            base.TextFieldEntryBackgroundColor = Color.FromRgb(255, 255, 255);
            // Xamarin.Forms Color is a struct, so this copies the navigation bar color at this
            // moment. A later change to NavigationBarBackgroundColor through the interface does
            // not carry over to the button, frame or quantity colors.
            base.DarkButtonEnabledBackgroundColor = base.NavigationBarBackgroundColor;
            // Three-digit hex is shorthand with each digit doubled, so "#ddd" is RGB 221, 221,
            // 221.
            base.LightButtonEnabledBackgroundColor = Color.FromHex("#ddd");
            base.DarkButtonTextColor = base.NavigationBarTextColor;
            base.LightButtonTextColor = Color.Black;
            base.BodyMenuItemsBackgroundColor = Color.White;
            base.FrameBorderColor = base.NavigationBarBackgroundColor;
            base.FrameTextColor = base.NavigationBarTextColor;
            base.RendererBorderColor = Color.FromHex("#c5c5c5");
            base.BenefitCellColor = Color.White;
            // This is a static member, so building any ThemeManager overwrites the value shared by
            // every theme instance.
            BaseThemeManager.BenefitQtyUOMColor = base.NavigationBarBackgroundColor;
            base.BenefitCellAlpha = 1.0f;

            // These radius settings are static configuration set as a side effect of the
            // constructor. They hold only after a ThemeManager has been constructed, and each
            // construction resets them. Each default of 10 lies within its maximum of 60.
            BaseConfiguration.DynamicDefaultRadius = true;
            BaseConfiguration.MaxClinicRadius = 60;
            BaseConfiguration.DefaultClinicRadius = 10;
            BaseConfiguration.MaxStoreRadius = 60;
            BaseConfiguration.DefaultStoreRadius = 10;

            // Android references a bundled font as "file#family", while other platforms take the
            // family name alone. The platform check is a plain string comparison with "Android".
            base.FontFamily = Device.RuntimePlatform == "Android" ? "Roboto-Regular.ttf#Roboto-Regular" : "Roboto-Regular";
            base.FontFamilyMedium = Device.RuntimePlatform == "Android" ? "Roboto-Medium.ttf#Roboto-Medium" : "Roboto-Medium";
            base.FontFamilyBold = Device.RuntimePlatform == "Android" ? "Roboto-Bold.ttf#Roboto-Bold" : "Roboto-Bold";
        }

        /// <summary>
        /// Each forwarder exposes whatever the base holds. Properties the constructor never sets,
        /// such as TextFieldEntryTextColor, the font sizes and HyperLinkColor, keep the base class
        /// values.
        /// </summary>
        Color IThemeManager.NavigationBarBackgroundColor { get => base.NavigationBarBackgroundColor; set => base.NavigationBarBackgroundColor = value; }
        Color IThemeManager.NavigationBarTextColor { get => base.NavigationBarTextColor; set => base.NavigationBarTextColor = value; }
        Color IThemeManager.GreetingTextColor { get => base.GreetingTextColor; set => base.GreetingTextColor = value; }
        Color IThemeManager.GradientTopColor { get => base.GradientTopColor; set => base.GradientTopColor = value; }
        Color IThemeManager.GradientBottomColor { get => base.GradientBottomColor; set => base.GradientBottomColor = value; }
        Color IThemeManager.GradientMenuTopColor { get => base.GradientMenuTopColor; set => base.GradientMenuTopColor = value; }
        Color IThemeManager.GradientMenuBottomColor { get => base.GradientMenuBottomColor; set => base.GradientMenuBottomColor = value; }
        Color IThemeManager.MenuButtonBackgroundColor { get => base.MenuButtonBackgroundColor; set => base.MenuButtonBackgroundColor = value; }
        Color IThemeManager.MenuButtonBorderColor { get => base.MenuButtonBorderColor; set => base.MenuButtonBorderColor = value; }
        Color IThemeManager.MenuButtonTextColor { get => base.MenuButtonTextColor; set => base.MenuButtonTextColor = value; }
        Color IThemeManager.TextFieldEntryBackgroundColor { get => base.TextFieldEntryBackgroundColor; set => base.TextFieldEntryBackgroundColor = value; }
        Color IThemeManager.TextFieldEntryTextColor { get => base.TextFieldEntryTextColor; set => base.TextFieldEntryTextColor = value; }
        string IThemeManager.FontFamily { get => base.FontFamily; set => base.FontFamily = value; }
        string IThemeManager.FontFamilyMedium { get => base.FontFamilyMedium; set => base.FontFamilyMedium = value; }
        string IThemeManager.FontFamilyBold { get => base.FontFamilyBold; set => base.FontFamilyBold = value; }
        /// <summary>
        /// The font sizes are strings, not numbers, and none of them is assigned here.
        /// </summary>
        string IThemeManager.FontNormalSize { get => base.FontNormalSize; set => base.FontNormalSize = value; }
        string IThemeManager.FontSmallSize { get => base.FontSmallSize; set => base.FontSmallSize = value; }
        string IThemeManager.FontMediumSize { get => base.FontMediumSize; set => base.FontMediumSize = value; }
        string IThemeManager.FontLargeSize { get => base.FontLargeSize; set => base.FontLargeSize = value; }
        string IThemeManager.FontNormalSize2 { get => base.FontNormalSize2; set => base.FontNormalSize2 = value; }
        string IThemeManager.FontSmallSize2 { get => base.FontSmallSize2; set => base.FontSmallSize2 = value; }
        string IThemeManager.FontMediumSize2 { get => base.FontMediumSize2; set => base.FontMediumSize2 = value; }
        string IThemeManager.FontLargeSize2 { get => base.FontLargeSize2; set => base.FontLargeSize2 = value; }
        string IThemeManager.FontTitleSize { get => base.FontTitleSize; set => base.FontTitleSize = value; }
        Color IThemeManager.ButtonDisabledBackgroundColor { get => base.ButtonDisabledBackgroundColor; set => base.ButtonDisabledBackgroundColor = value; }
        Color IThemeManager.DarkButtonEnabledBackgroundColor { get => base.DarkButtonEnabledBackgroundColor; set => base.DarkButtonEnabledBackgroundColor = value; }
        Color IThemeManager.LightButtonEnabledBackgroundColor { get => base.LightButtonEnabledBackgroundColor; set => base.LightButtonEnabledBackgroundColor = value; }
        Color IThemeManager.DarkButtonTextColor { get => base.DarkButtonTextColor; set => base.DarkButtonTextColor = value; }
        Color IThemeManager.LightButtonTextColor { get => base.LightButtonTextColor; set => base.LightButtonTextColor = value; }
        Color IThemeManager.BodyMenuItemsBackgroundColor { get => base.BodyMenuItemsBackgroundColor; set => base.BodyMenuItemsBackgroundColor = value; }
        Color IThemeManager.HyperLinkColor { get => base.HyperLinkColor; set => base.HyperLinkColor = value; }
        Color IThemeManager.NonHyperLinkColor { get => base.NonHyperLinkColor; set => base.NonHyperLinkColor = value; }
        Color IThemeManager.SocialNetworkAuthenticateColor { get => base.SocialNetworkAuthenticateColor; set => base.SocialNetworkAuthenticateColor = value; }
        Color IThemeManager.PlaceholderTextColor { get => base.PlaceholderTextColor; set => base.PlaceholderTextColor = value; }
        Color IThemeManager.BorderColor { get => base.BorderColor; set => base.BorderColor = value; }
        Color IThemeManager.LightBorderColor { get => base.LightBorderColor; set => base.LightBorderColor = value; }
        Color IThemeManager.FrameBorderColor { get => base.FrameBorderColor; set => base.FrameBorderColor = value; }
        Color IThemeManager.FrameBackgroundColor { get => base.FrameBackgroundColor; set => base.FrameBackgroundColor = value; }
        Color IThemeManager.FrameTextColor { get => base.FrameTextColor; set => base.FrameTextColor = value; }
        Color IThemeManager.RendererBorderColor { get => base.RendererBorderColor; set => base.RendererBorderColor = value; }
        Color IThemeManager.BenefitCellColor { get => base.BenefitCellColor; set => base.BenefitCellColor = value; }
        /// <summary>
        /// Alpha is a float. The constructor sets it to 1.0, which reads as fully opaque for cells
        /// drawn with it.
        /// </summary>
        float IThemeManager.BenefitCellAlpha { get => base.BenefitCellAlpha; set => base.BenefitCellAlpha = value; }
        Color IThemeManager.DisclaimerColor { get => base.DisclaimerColor; set => base.DisclaimerColor = value; }
        Color IThemeManager.UIColors_Link_Label_Text { get => base.UIColors_Link_Label_Text; set => base.UIColors_Link_Label_Text = value; }
        Color IThemeManager.LessonCellColor { get => base.LessonCellColor; set => base.LessonCellColor = value; }
        /// <summary>
        /// The Roboto size strings are also passed through unchanged from the base.
        /// </summary>
        string IThemeManager.FontSizeRobotolargest { get => base.FontSizeRobotolargest; set => base.FontSizeRobotolargest = value; }
        string IThemeManager.FontSizeRobotoMedium { get => base.FontSizeRobotoMedium; set => base.FontSizeRobotoMedium = value; }
        string IThemeManager.FontSizeRobotoSmall { get => base.FontSizeRobotoSmall; set => base.FontSizeRobotoSmall = value; }
        string IThemeManager.FontSizeRobotocaptions { get => base.FontSizeRobotocaptions; set => base.FontSizeRobotocaptions = value; }
    }
}
