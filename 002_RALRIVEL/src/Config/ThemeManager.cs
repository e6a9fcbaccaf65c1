/*
 * Supplies this app's visual theme: the constructor overwrites inherited colour and font settings
 * with the app's teal, pale and orange palette and platform-specific Roboto font names, and the
 * IThemeManager members expose every setting by forwarding to the base class's properties. Any
 * setting the constructor leaves alone keeps whatever the base class holds. Because each interface
 * member reads the base property on every call, a change made later through either the class or
 * the interface is seen through both.
 */
using Xamarin.Forms;

using Interfaces;

namespace RALRIVEL.Config
{
    public class ThemeManager : global::Config.BaseThemeManager, IThemeManager
    {
        /// <summary>
        /// base() runs before this body, so these assignments win over any defaults the base
        /// constructor sets.
        /// </summary>
        public ThemeManager() : base()
        {
            // Teal nav bar; the same RGB (20, 103, 122) reappears below as the menu button border.
            NavigationBarBackgroundColor = Color.FromRgb(20, 103, 122);


            GradientTopColor = Color.FromRgb(242, 250, 250);
            // Color is a struct, so this copies the value: top and bottom match, giving a flat
            // fill, and a later change to GradientTopColor leaves the bottom colour as it is.
            GradientBottomColor = GradientTopColor;

            // The menu gradient is flattened to the same pale colour as the page.
            GradientMenuTopColor = GradientTopColor;
            GradientMenuBottomColor = GradientTopColor;

            MenuButtonBackgroundColor = Color.FromRgb(242, 250, 250);
            MenuButtonBorderColor = Color.FromRgb(20, 103, 122);

            // Orange background with white text for dark buttons; the light-button pair is not set
            // here.
            DarkButtonEnabledBackgroundColor = Color.FromRgb(247, 143, 30);
            DarkButtonTextColor = Color.White;

                        // Given as a hex string, parsed by Color.FromHex into the same kind of
                        // value as FromRgb.
                        BenefitCellColor = Color.FromHex("#A5A0CD");
            BenefitQtyUOMColor = Color.Black;
            LessonCellColor = Color.White;
            NavigationBarTextColor = Color.White;

            // On Android, Xamarin.Forms finds a bundled font by 'file.ttf#Font name'; other
            // platforms take the font name alone, so the three families each need both forms.
            FontFamily = Device.RuntimePlatform == "Android" ? "Roboto-Regular.ttf#Roboto-Regular" : "Roboto-Regular";
            FontFamilyMedium = Device.RuntimePlatform == "Android" ? "Roboto-Medium.ttf#Roboto-Medium" : "Roboto-Medium";
            FontFamilyBold = Device.RuntimePlatform == "Android" ? "Roboto-Bold.ttf#Roboto-Bold" : "Roboto-Bold";
        }
        /// <summary>
        /// Recomputed on each read from the runtime platform, giving the same string the
        /// constructor assigns to FontFamily; it does not follow later changes to FontFamily.
        /// </summary>
        public string FontFamilyRoboto
        {
            get
            {
                return Device.RuntimePlatform == "Android" ? "Roboto-Regular.ttf#Roboto-Regular" : "Roboto-Regular";
            }
            set
            {

            }
        }
        #region IThemeManager Members

        /// <summary>
        /// Explicit implementations use base., which skips any member this class might declare with
        /// the same name and always reaches the inherited property; each member of this region
        /// follows that pattern.
        /// </summary>
        Color IThemeManager.NavigationBarBackgroundColor
        {
            get { return base.NavigationBarBackgroundColor; }
            set { base.NavigationBarBackgroundColor = value; }
        }

        Color IThemeManager.NavigationBarTextColor
        {
            get { return base.NavigationBarTextColor; }
            set { base.NavigationBarTextColor = value; }
        }

        /// <summary>
        /// Not set in the constructor, so it returns the base class's value.
        /// </summary>
        Color IThemeManager.GreetingTextColor
        {
            get { return base.GreetingTextColor; }
            set { base.GreetingTextColor = value; }
        }

        /// <summary>
        /// Returns the pale colour (242, 250, 250) set in the constructor unless changed since.
        /// </summary>
        Color IThemeManager.GradientTopColor
        {
            get { return base.GradientTopColor; }
            set { base.GradientTopColor = value; }
        }

        /// <summary>
        /// Setting this through the interface does not alter GradientTopColor, since the
        /// constructor copied the value rather than linking the two.
        /// </summary>
        Color IThemeManager.GradientBottomColor
        {
            get { return base.GradientBottomColor; }
            set { base.GradientBottomColor = value; }
        }

        Color IThemeManager.GradientMenuTopColor
        {
            get { return base.GradientMenuTopColor; }
            set { base.GradientMenuTopColor = value; }
        }

        Color IThemeManager.GradientMenuBottomColor
        {
            get { return base.GradientMenuBottomColor; }
            set { base.GradientMenuBottomColor = value; }
        }

        Color IThemeManager.MenuButtonBackgroundColor
        {
            get { return base.MenuButtonBackgroundColor; }
            set { base.MenuButtonBackgroundColor = value; }
        }

        Color IThemeManager.MenuButtonBorderColor
        {
            get { return base.MenuButtonBorderColor; }
            set { base.MenuButtonBorderColor = value; }
        }

        /// <summary>
        /// The constructor sets background and border but not text colour for menu buttons.
        /// </summary>
        Color IThemeManager.MenuButtonTextColor
        {
            get { return base.MenuButtonTextColor; }
            set { base.MenuButtonTextColor = value; }
        }

        Color IThemeManager.TextFieldEntryBackgroundColor
        {
            get { return base.TextFieldEntryBackgroundColor; }
            set { base.TextFieldEntryBackgroundColor = value; }
        }

        Color IThemeManager.TextFieldEntryTextColor
        {
            get { return base.TextFieldEntryTextColor; }
            set { base.TextFieldEntryTextColor = value; }
        }

        /// <summary>
        /// Yields the platform-specific regular Roboto name the constructor chose; setting it does
        /// not change FontFamilyRoboto, which is computed separately.
        /// </summary>
        string IThemeManager.FontFamily
        {
            get { return base.FontFamily; }
            set { base.FontFamily = value; }
        }

        string IThemeManager.FontFamilyMedium
        {
            get { return base.FontFamilyMedium; }
            set { base.FontFamilyMedium = value; }
        }

        string IThemeManager.FontFamilyBold
        {
            get { return base.FontFamilyBold; }
            set { base.FontFamilyBold = value; }
        }

        /// <summary>
        /// Font sizes are stored as strings; none is set in this class, so all come from the base.
        /// </summary>
        string IThemeManager.FontNormalSize
        {
            get { return base.FontNormalSize; }
            set { base.FontNormalSize = value; }
        }

        string IThemeManager.FontSmallSize
        {
            get { return base.FontSmallSize; }
            set { base.FontSmallSize = value; }
        }

        string IThemeManager.FontMediumSize
        {
            get { return base.FontMediumSize; }
            set { base.FontMediumSize = value; }
        }

        string IThemeManager.FontLargeSize
        {
            get { return base.FontLargeSize; }
            set { base.FontLargeSize = value; }
        }

        /// <summary>
        /// The Size2 variants are separate members from the sizes above; setting one does not touch
        /// its counterpart.
        /// </summary>
        string IThemeManager.FontNormalSize2
        {
            get { return base.FontNormalSize2; }
            set { base.FontNormalSize2 = value; }
        }

        string IThemeManager.FontSmallSize2
        {
            get { return base.FontSmallSize2; }
            set { base.FontSmallSize2 = value; }
        }

        string IThemeManager.FontMediumSize2
        {
            get { return base.FontMediumSize2; }
            set { base.FontMediumSize2 = value; }
        }

        string IThemeManager.FontLargeSize2
        {
            get { return base.FontLargeSize2; }
            set { base.FontLargeSize2 = value; }
        }

        string IThemeManager.FontTitleSize
        {
            get { return base.FontTitleSize; }
            set { base.FontTitleSize = value; }
        }

        Color IThemeManager.ButtonDisabledBackgroundColor
        {
            get { return base.ButtonDisabledBackgroundColor; }
            set { base.ButtonDisabledBackgroundColor = value; }
        }

        /// <summary>
        /// Returns the orange (247, 143, 30) assigned in the constructor.
        /// </summary>
        Color IThemeManager.DarkButtonEnabledBackgroundColor
        {
            get { return base.DarkButtonEnabledBackgroundColor; }
            set { base.DarkButtonEnabledBackgroundColor = value; }
        }

        Color IThemeManager.LightButtonEnabledBackgroundColor
        {
            get { return base.LightButtonEnabledBackgroundColor; }
            set { base.LightButtonEnabledBackgroundColor = value; }
        }

        /// <summary>
        /// White, from the constructor; LightButtonTextColor below keeps the base value.
        /// </summary>
        Color IThemeManager.DarkButtonTextColor
        {
            get { return base.DarkButtonTextColor; }
            set { base.DarkButtonTextColor = value; }
        }

        Color IThemeManager.LightButtonTextColor
        {
            get { return base.LightButtonTextColor; }
            set { base.LightButtonTextColor = value; }
        }

        Color IThemeManager.BodyMenuItemsBackgroundColor
        {
            get { return base.BodyMenuItemsBackgroundColor; }
            set { base.BodyMenuItemsBackgroundColor = value; }
        }

        Color IThemeManager.HyperLinkColor
        {
            get { return base.HyperLinkColor; }
            set { base.HyperLinkColor = value; }
        }

        Color IThemeManager.NonHyperLinkColor
        {
            get { return base.NonHyperLinkColor; }
            set { base.NonHyperLinkColor = value; }
        }

        Color IThemeManager.SocialNetworkAuthenticateColor
        {
            get { return base.SocialNetworkAuthenticateColor; }
            set { base.SocialNetworkAuthenticateColor = value; }
        }

        Color IThemeManager.PlaceholderTextColor
        {
            get { return base.PlaceholderTextColor; }
            set { base.PlaceholderTextColor = value; }
        }

        Color IThemeManager.BorderColor
        {
            get { return base.BorderColor; }
            set { base.BorderColor = value; }
        }

        Color IThemeManager.LightBorderColor
        {
            get { return base.LightBorderColor; }
            set { base.LightBorderColor = value; }
        }

        Color IThemeManager.FrameBorderColor
        {
            get { return base.FrameBorderColor; }
            set { base.FrameBorderColor = value; }
        }

        Color IThemeManager.FrameBackgroundColor
        {
            get { return base.FrameBackgroundColor; }
            set { base.FrameBackgroundColor = value; }
        }

        Color IThemeManager.FrameTextColor
        {
            get { return base.FrameTextColor; }
            set { base.FrameTextColor = value; }
        }

        Color IThemeManager.RendererBorderColor
        {
            get { return base.RendererBorderColor; }
            set { base.RendererBorderColor = value; }
        }

        /// <summary>
        /// Returns the colour parsed from the hex string in the constructor.
        /// </summary>
        Color IThemeManager.BenefitCellColor
        {
            get { return base.BenefitCellColor; }
            set { base.BenefitCellColor = value; }
        }

        /// <summary>
        /// A float kept apart from BenefitCellColor; the constructor leaves it untouched, so any
        /// alpha comes from the base.
        /// </summary>
        float IThemeManager.BenefitCellAlpha
        {
            get { return base.BenefitCellAlpha; }
            set { base.BenefitCellAlpha = value; }
        }

        Color IThemeManager.DisclaimerColor
        {
            get { return base.DisclaimerColor; }
            set { base.DisclaimerColor = value; }
        }

        Color IThemeManager.UIColors_Link_Label_Text
        {
            get { return base.UIColors_Link_Label_Text; }
            set { base.UIColors_Link_Label_Text = value; }
        }

        /// <summary>
        /// LessonCellColor is White from the constructor, while BenefitQtyUOMColor, also set there,
        /// has no member in this region.
        /// </summary>
        Color IThemeManager.LessonCellColor
        {
            get { return base.LessonCellColor; }
            set { base.LessonCellColor = value; }
        }
        /// <summary>
        /// The Roboto size strings, like the other sizes, are left at base values; the lowercase
        /// spellings must match the interface names exactly.
        /// </summary>
        string IThemeManager.FontSizeRobotolargest
        {
            get { return base.FontSizeRobotolargest; }
            set { base.FontSizeRobotolargest = value; }
        }

        string IThemeManager.FontSizeRobotoMedium
        {
            get { return base.FontSizeRobotoMedium; }
            set { base.FontSizeRobotoMedium = value; }
        }

        string IThemeManager.FontSizeRobotoSmall
        {
            get { return base.FontSizeRobotoSmall; }
            set { base.FontSizeRobotoSmall = value; }
        }

        string IThemeManager.FontSizeRobotocaptions
        {
            get { return base.FontSizeRobotocaptions; }
            set { base.FontSizeRobotocaptions = value; }
        }

        #endregion



    }
}
