using Xamarin.Forms;

namespace Interfaces
{
    public interface IThemeManager
    {
        /// <summary>
        /// Every member is read-only, so a theme is fixed by the implementation and cannot be
        /// changed by its consumers.
        /// </summary>
        Color NavigationBarBackgroundColor { get; }
        Color NavigationBarTextColor { get; }
        Color HeaderOffsetBackground { get; }
        Color FooterOffsetBackground { get; }
        Color GreetingTextColor { get; }
        Color GradientTopColor { get; }
        Color GradientBottomColor { get; }
        Color GradientMenuTopColor { get; }
        Color GradientMenuBottomColor { get; }
        Color MenuButtonBackgroundColor { get; }
        Color MenuButtonBorderColor { get; }
        Color MenuButtonTextColor { get; }
        Color TextFieldEntryBackgroundColor { get; }
        Color TextFieldEntryTextColor { get; }
        string FontFamily { get; }
        string FontFamilyMedium { get; }
        string FontFamilyBold { get; }
        /// <summary>
        /// The font sizes ending in D are strings rather than numbers, so consumers must parse them
        /// before using them as sizes.
        /// </summary>
        string FontXSmallSizeD { get; }
        string FontSmallSizeD { get; }
        string FontNormalSizeD { get; }
        string FontMediumSizeD { get; }
        string FontLargeSizeD { get; }
        string FontXXLargeSizeD { get; }
        string FontTitleSizeD { get; }
        string FontlargeSize3D { get; }
        Color ButtonDisabledBackgroundColor { get; }
        Color DarkButtonEnabledBackgroundColor { get; }
        Color LightButtonEnabledBackgroundColor { get; }
        Color DarkButtonTextColor { get; }
        Color LightButtonTextColor { get; }
        Color BodyMenuItemsBackgroundColor { get; }
        Color HyperLinkColor { get; }
        Color NonHyperLinkColor { get; }
        Color SocialNetworkAuthenticateColor { get; }
        Color PlaceholderTextColor { get; }
        Color BorderColor { get; }
        Color LightBorderColor { get; }
        Color FrameBorderColor { get; }
        Color FrameBackgroundColor { get; }
        Color FrameTextColor { get; }
        Color RendererBorderColor { get; }
        Color FallbackColor { get; }
        Color BenefitCellColor { get; }
        /// <summary>
        /// Opacity applied to BenefitCellColor; as a colour alpha it is expected to be between 0
        /// and 1.
        /// </summary>
        float BenefitCellAlpha { get; }
        Color DisclaimerColor { get; }
        Color UIColors_Link_Label_Text { get; }
    }
}
