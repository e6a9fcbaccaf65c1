/*
 * Defines a green app theme as a DependencyService service. The constructor lets BaseThemeManager
 * set its defaults, then overrides navigation, gradient, menu button, frame and button colors and
 * picks platform-specific Roboto font names. The IThemeManager members are explicit
 * implementations that forward each get and set to the matching base property, so code holding an
 * IThemeManager reads and changes the same values the constructor set. Properties the constructor
 * does not touch keep whatever BaseThemeManager gave them.
 */
using Config;
using Xamarin.Forms;
using Interfaces;


[assembly: Xamarin.Forms.Dependency(typeof(RALRIVEL.Config.ThemeManager))]
namespace RALRIVEL.Config
{
	public class ThemeManager : BaseThemeManager, IThemeManager
	{
		/// <summary>
		/// The base constructor runs before this body, so each assignment here replaces the base
		/// default for that property.
		/// </summary>
		public ThemeManager() : base()
		{
            NavigationBarBackgroundColor = Color.Green;
            
            // Chained assignment evaluates right to left and gives all five properties the same
            // light green, RGB 225, 240, 220, so the top and bottom stops of both gradients are
            // equal.
            GradientTopColor =
            GradientBottomColor =
            GradientMenuTopColor =
            GradientMenuBottomColor = 
            MenuButtonBackgroundColor = Color.FromRgb(225, 240, 220);


            MenuButtonBorderColor = Color.Green;

            // A transparent background with a green border means frames show only as a green
            // outline over whatever lies behind them.
            FrameBackgroundColor = Color.Transparent;
            FrameBorderColor = Color.Green;

            // FromHex reads the leading # and the three byte pairs, giving RGB 197, 197, 197, a
            // light gray.
            RendererBorderColor = Color.FromHex("#c5c5c5");

            DarkButtonEnabledBackgroundColor = Color.Green;
            LessonCellColor = Color.White;
            // Copies the value assigned above, so it is Green. Color is a struct, so later changes
            // to NavigationBarBackgroundColor do not carry over here, and moving this line above
            // that assignment would copy the base default instead.
            BenefitQtyUOMColor = base.NavigationBarBackgroundColor;

            // On Android a bundled font is named as file#family, for example
            // Roboto-Regular.ttf#Roboto-Regular, while other platforms take the family name alone;
            // any RuntimePlatform value other than the exact string Android gets the bare name.
            FontFamily = Device.RuntimePlatform == "Android" ? "Roboto-Regular.ttf#Roboto-Regular" : "Roboto-Regular";
            FontFamilyMedium = Device.RuntimePlatform == "Android" ? "Roboto-Medium.ttf#Roboto-Medium" : "Roboto-Medium";
            FontFamilyBold = Device.RuntimePlatform == "Android" ? "Roboto-Bold.ttf#Roboto-Bold" : "Roboto-Bold";
        }


        /// <summary>
        /// Explicit implementations are visible only through an IThemeManager reference; each
        /// forwards to the base property, so there is one stored value per property whichever path
        /// writes it.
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
        /// <summary>
        /// Font names and sizes are plain strings here, passed to and from the base with no
        /// checking or conversion.
        /// </summary>
        string IThemeManager.FontFamily { get => base.FontFamily; set => base.FontFamily = value; }
        string IThemeManager.FontFamilyMedium { get => base.FontFamilyMedium; set => base.FontFamilyMedium = value; }
        string IThemeManager.FontFamilyBold { get => base.FontFamilyBold; set => base.FontFamilyBold = value; }
        string IThemeManager.FontNormalSize { get => base.FontNormalSize; set => base.FontNormalSize = value; }
        string IThemeManager.FontSmallSize { get => base.FontSmallSize; set => base.FontSmallSize = value; }
        string IThemeManager.FontMediumSize { get => base.FontMediumSize; set => base.FontMediumSize = value; }
        string IThemeManager.FontLargeSize { get => base.FontLargeSize; set => base.FontLargeSize = value; }
        string IThemeManager.FontNormalSize2 { get => base.FontNormalSize2; set => base.FontNormalSize2 = value; }
        string IThemeManager.FontSmallSize2 { get => base.FontSmallSize2; set => base.FontSmallSize2 = value; }
        string IThemeManager.FontMediumSize2 { get => base.FontMediumSize2; set => base.FontMediumSize2 = value; }
        string IThemeManager.FontLargeSize2 { get => base.FontLargeSize2; set => base.FontLargeSize2 = value; }
        string IThemeManager.FontTitleSize { get => base.FontTitleSize; set => base.FontTitleSize = value; }
        /// <summary>
        /// From here the type is written out as Xamarin.Forms.Color, the same Color type used in
        /// the members above.
        /// </summary>
        Xamarin.Forms.Color IThemeManager.ButtonDisabledBackgroundColor { get => base.ButtonDisabledBackgroundColor; set => base.ButtonDisabledBackgroundColor = value; }
        Xamarin.Forms.Color IThemeManager.DarkButtonEnabledBackgroundColor { get => base.DarkButtonEnabledBackgroundColor; set => base.DarkButtonEnabledBackgroundColor = value; }
        Xamarin.Forms.Color IThemeManager.LightButtonEnabledBackgroundColor { get => base.LightButtonEnabledBackgroundColor; set => base.LightButtonEnabledBackgroundColor = value; }
        Xamarin.Forms.Color IThemeManager.DarkButtonTextColor { get => base.DarkButtonTextColor; set => base.DarkButtonTextColor = value; }
        Xamarin.Forms.Color IThemeManager.LightButtonTextColor { get => base.LightButtonTextColor; set => base.LightButtonTextColor = value; }
        Xamarin.Forms.Color IThemeManager.BodyMenuItemsBackgroundColor { get => base.BodyMenuItemsBackgroundColor; set => base.BodyMenuItemsBackgroundColor = value; }
        Xamarin.Forms.Color IThemeManager.HyperLinkColor { get => base.HyperLinkColor; set => base.HyperLinkColor = value; }
        Xamarin.Forms.Color IThemeManager.NonHyperLinkColor { get => base.NonHyperLinkColor; set => base.NonHyperLinkColor = value; }
        Xamarin.Forms.Color IThemeManager.SocialNetworkAuthenticateColor { get => base.SocialNetworkAuthenticateColor; set => base.SocialNetworkAuthenticateColor = value; }
        Xamarin.Forms.Color IThemeManager.PlaceholderTextColor { get => base.PlaceholderTextColor; set => base.PlaceholderTextColor = value; }
        Xamarin.Forms.Color IThemeManager.BorderColor { get => base.BorderColor; set => base.BorderColor = value; }
        Xamarin.Forms.Color IThemeManager.LightBorderColor { get => base.LightBorderColor; set => base.LightBorderColor = value; }
        Xamarin.Forms.Color IThemeManager.FrameBorderColor { get => base.FrameBorderColor; set => base.FrameBorderColor = value; }
        Xamarin.Forms.Color IThemeManager.FrameBackgroundColor { get => base.FrameBackgroundColor; set => base.FrameBackgroundColor = value; }
        Xamarin.Forms.Color IThemeManager.FrameTextColor { get => base.FrameTextColor; set => base.FrameTextColor = value; }
        Xamarin.Forms.Color IThemeManager.RendererBorderColor { get => base.RendererBorderColor; set => base.RendererBorderColor = value; }
        Xamarin.Forms.Color IThemeManager.BenefitCellColor { get => base.BenefitCellColor; set => base.BenefitCellColor = value; }
        /// <summary>
        /// The only float member; it is forwarded like the colors, with no clamping, so any value
        /// written goes straight to the base.
        /// </summary>
        float IThemeManager.BenefitCellAlpha { get => base.BenefitCellAlpha; set => base.BenefitCellAlpha = value; }
        Xamarin.Forms.Color IThemeManager.DisclaimerColor { get => base.DisclaimerColor; set => base.DisclaimerColor = value; }
        Xamarin.Forms.Color IThemeManager.UIColors_Link_Label_Text { get => base.UIColors_Link_Label_Text; set => base.UIColors_Link_Label_Text = value; }
        Xamarin.Forms.Color IThemeManager.LessonCellColor { get => base.LessonCellColor; set => base.LessonCellColor = value; }
        /// <summary>
        /// Each of these Roboto size members forwards to its own base property, apart from the
        /// FontSize members above.
        /// </summary>
        string IThemeManager.FontSizeRobotolargest { get => base.FontSizeRobotolargest; set => base.FontSizeRobotolargest = value; }
        string IThemeManager.FontSizeRobotoMedium { get => base.FontSizeRobotoMedium; set => base.FontSizeRobotoMedium = value; }
        string IThemeManager.FontSizeRobotoSmall { get => base.FontSizeRobotoSmall; set => base.FontSizeRobotoSmall = value; }
        string IThemeManager.FontSizeRobotocaptions { get => base.FontSizeRobotocaptions; set => base.FontSizeRobotocaptions = value; }
    }
}
