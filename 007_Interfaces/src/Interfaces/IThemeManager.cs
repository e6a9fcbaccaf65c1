/*
 * Declares the app's visual theme as properties: Xamarin.Forms colors for the navigation bar,
 * gradients, menu and other buttons, text fields, links, borders, frames and cells, plus font
 * family names and font sizes. Every member has both a getter and a setter, so any holder of the
 * interface can read or replace a theme value while the app runs.
 */
using Xamarin.Forms;

namespace Interfaces
{
    public interface IThemeManager
    {
        Color NavigationBarBackgroundColor { get; set; }
        Color NavigationBarTextColor { get; set; }
        Color HeaderOffsetBackground { get; set; }
        Color FooterOffsetBackground { get; set; }
        Color GreetingTextColor { get; set; }
        Color GradientTopColor { get; set; }
        Color GradientBottomColor { get; set; }
        Color GradientMenuTopColor { get; set; }
        Color GradientMenuBottomColor { get; set; }
        Color MenuButtonBackgroundColor { get; set; }
        Color MenuButtonBorderColor { get; set; }
        Color MenuButtonTextColor { get; set; }
        Color TextFieldEntryBackgroundColor { get; set; }
        Color TextFieldEntryTextColor { get; set; }
        /// <summary>
        /// Font families are given as name strings for regular, medium and bold text.
        /// </summary>
        string FontFamily { get; set; }
        string FontFamilyMedium { get; set; }
        string FontFamilyBold { get; set; }
        /// <summary>
        /// Sizes are typed as strings, not numbers, so a consumer that needs a numeric font size
        /// has to convert the value itself.
        /// </summary>
        string FontNormalSize { get; set; }
        string FontSmallSize { get; set; }
        string FontMediumSize { get; set; }
        string FontLargeSize { get; set; }
        string FontNormalSize2 { get; set; }
        string FontSmallSize2 { get; set; }
        string FontMediumSize2 { get; set; }
        string FontLargeSize2 { get; set; }
        string FontTitleSize { get; set; }
        string FontlargeSize3 { get; set; }
        Color ButtonDisabledBackgroundColor { get; set; }
        Color DarkButtonEnabledBackgroundColor { get; set; }
        Color LightButtonEnabledBackgroundColor { get; set; }
        Color DarkButtonTextColor { get; set; }
        Color LightButtonTextColor { get; set; }
        Color BodyMenuItemsBackgroundColor { get; set; }
        Color HyperLinkColor { get; set; }
        Color NonHyperLinkColor { get; set; }
        Color SocialNetworkAuthenticateColor { get; set; }
        Color PlaceholderTextColor { get; set; }
        Color BorderColor { get; set; }
        Color LightBorderColor { get; set; }
        Color FrameBorderColor { get; set; }
        Color FrameBackgroundColor { get; set; }
        Color FrameTextColor { get; set; }
        Color RendererBorderColor { get; set; }
        Color FallbackColor { get; set; }
        Color BenefitCellColor { get; set; }
        /// <summary>
        /// The alpha is held as a float apart from BenefitCellColor, so the color's own alpha and
        /// this value can differ, and how they combine is left to the consumer.
        /// </summary>
        float BenefitCellAlpha { get; set; }
        Color DisclaimerColor { get; set; }
        Color UIColors_Link_Label_Text { get; set; }
        Color LessonCellColor { get; set; }
        /// <summary>
        /// This is a further set of string font sizes, kept apart from the FontXxxSize groups
        /// above.
        /// </summary>
        string FontSizeRobotolargest { get; set; }
        string FontSizeRobotoMedium { get; set; }
        string FontSizeRobotoSmall { get; set; }
        string FontSizeRobotocaptions { get; set; }
    }
}
