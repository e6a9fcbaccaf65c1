/*
 * Supplies the app's look: instance properties carry colours, font family names and text-form font
 * sizes with built-in defaults, while static fields hold base font sizes and the scaled dimensions
 * derived from them. The platform routines SFSAndroid and SFSiOS fill those statics by running
 * SFSSize first, then SFSCommon, then their own font, text and height values, each computed
 * through CalcSFSSize or CalcSFSSizeNew. Later steps read values set by earlier ones, so the order
 * inside each routine matters, and the scaled statics read 0 until one routine has run.
 * ScaleFontSize chooses the routine from the runtime platform.
 */
using System;
using Xamarin.Forms;
using Enums;

namespace Config
{
    /// <summary>
    /// Instance members are per-object settings changed by plain assignment; static members are
    /// shared by every instance and reachable without creating one.
    /// </summary>
    public class BaseThemeManager
    {
        public BaseThemeManager()
        {

        }

        /// <summary>
        /// Default colours are fixed at construction; no method in this type recomputes an instance
        /// colour, so each keeps its value until a caller assigns a new one.
        /// </summary>
        Xamarin.Forms.Color _navigationBarBackgroundColor = Xamarin.Forms.Color.Purple;
        public Xamarin.Forms.Color NavigationBarBackgroundColor {
            get {
                return _navigationBarBackgroundColor;
            }
            set {
                _navigationBarBackgroundColor = value;
            }
        }

        Xamarin.Forms.Color _navigationBarTextColor = Xamarin.Forms.Color.White;
        public Xamarin.Forms.Color NavigationBarTextColor
        {
            get
            {
                return _navigationBarTextColor;
            }
            set
            {
                _navigationBarTextColor = value;
            }
        }

        Xamarin.Forms.Color _greetingTextColor = Xamarin.Forms.Color.White;
        public Xamarin.Forms.Color GreetingTextColor
        {
            get
            {
                return _greetingTextColor;
            }
            set
            {
                _greetingTextColor = value;
            }
        }

        /// <summary>
        /// Both gradient pairs and the menu button background start from the same RGB triple, so
        /// each top and bottom pair is equal by default and shows no change across the gradient
        /// until one end is reassigned.
        /// </summary>
        Xamarin.Forms.Color _gradientTopColor = Xamarin.Forms.Color.FromRgb(225, 240, 220);
        public Xamarin.Forms.Color GradientTopColor
        {
            get
            {
                return _gradientTopColor;
            }
            set
            {
                _gradientTopColor = value;
            }
        }

        Xamarin.Forms.Color _gradientBottomColor = Xamarin.Forms.Color.FromRgb(225, 240, 220);
        public Xamarin.Forms.Color GradientBottomColor
        {
            get
            {
                return _gradientBottomColor;
            }
            set
            {
                _gradientBottomColor = value;
            }
        }

        Xamarin.Forms.Color _gradientMenuTopColor = Xamarin.Forms.Color.FromRgb(225, 240, 220);
        public Xamarin.Forms.Color GradientMenuTopColor
        {
            get
            {
                return _gradientMenuTopColor;
            }
            set
            {
                _gradientMenuTopColor = value;
            }
        }

        Xamarin.Forms.Color _gradientMenuBottomColor = Xamarin.Forms.Color.FromRgb(225, 240, 220);
        public Xamarin.Forms.Color GradientMenuBottomColor
        {
            get
            {
                return _gradientMenuBottomColor;
            }
            set
            {
                _gradientMenuBottomColor = value;
            }
        }

        Xamarin.Forms.Color _menuButtonBackgroundColor = Xamarin.Forms.Color.FromRgb(225, 240, 220);
        public Xamarin.Forms.Color MenuButtonBackgroundColor
        {
            get
            {
                return _menuButtonBackgroundColor;
            }
            set
            {
                _menuButtonBackgroundColor = value;
            }
        }

        Xamarin.Forms.Color _menuButtonBorderColor = Xamarin.Forms.Color.Green;
        public Xamarin.Forms.Color MenuButtonBorderColor
        {
            get
            {
                return _menuButtonBorderColor;
            }
            set
            {
                _menuButtonBorderColor = value;
            }
        }

        Xamarin.Forms.Color _menuButtonTextColor = Xamarin.Forms.Color.White;
        public Xamarin.Forms.Color MenuButtonTextColor
        {
            get
            {
                return _menuButtonTextColor;
            }
            set
            {
                _menuButtonTextColor = value;
            }
        }

        Color _textFieldEntryBackgroundColor = Xamarin.Forms.Color.White;
        public Xamarin.Forms.Color TextFieldEntryBackgroundColor
        {
            get
            {
                return _textFieldEntryBackgroundColor;
            }
            set
            {
                _textFieldEntryBackgroundColor = value;
            }
        }

        Color _textFieldEntryTextColor = Xamarin.Forms.Color.Black;
        public Xamarin.Forms.Color TextFieldEntryTextColor
        {
            get
            {
                return _textFieldEntryTextColor;
            }
            set
            {
                _textFieldEntryTextColor = value;
            }
        }

        Xamarin.Forms.Color _FrameBorderColor = Xamarin.Forms.Color.Purple;
        public Xamarin.Forms.Color FrameBorderColor
        {
            get
            {
                return _FrameBorderColor;
            }
            set
            {
                _FrameBorderColor = value;
            }
        }

        Xamarin.Forms.Color _FrameBackgroundColor = Xamarin.Forms.Color.Transparent;
        public Xamarin.Forms.Color FrameBackgroundColor
        {
            get
            {
                return _FrameBackgroundColor;
            }
            set
            {
                _FrameBackgroundColor = value;
            }
        }

        Xamarin.Forms.Color _FrameTextColor = Xamarin.Forms.Color.White;
        public Xamarin.Forms.Color FrameTextColor
        {
            get
            {
                return _FrameTextColor;
            }
            set
            {
                _FrameTextColor = value;
            }
        }

        Xamarin.Forms.Color _RendererBorderColor = Xamarin.Forms.Color.FromHex("#c5c5c5");
        public Xamarin.Forms.Color RendererBorderColor
        {
            get
            {
                return _RendererBorderColor;
            }
            set
            {
                _RendererBorderColor = value;
            }
        }

        /// <summary>
        /// Unlike most colours here this one is static, so one assignment changes the value seen by
        /// every caller at once.
        /// </summary>
        static Xamarin.Forms.Color _benefitQtyUOMColor = Xamarin.Forms.Color.Purple;
        public static Xamarin.Forms.Color BenefitQtyUOMColor
        {
            get
            {
                return _benefitQtyUOMColor;
            }
            set
            {
                _benefitQtyUOMColor = value;
            }
        }

        /// <summary>
        /// Base sizes before scaling: the names ending in 1 feed SFSiOS, those ending in 2 feed
        /// SFSAndroid, FontXSmall12 is read by both, and the names ending in 3 feed SFSCommon on
        /// both platforms.
        /// </summary>
        public static int FontXSmall1 = 10;
        public static int FontSmall1 = 13;
        public static int FontNormal1 = 14;
        public static int FontMedium1 = 14;
        public static int FontLarge1 = 15;
        public static int FontXLarge1 = 16;
        public static int FontXXLarge1 = 18;
        /// <summary>
        /// Copies FontXLarge1 during static initialisation, which runs in textual order, so it
        /// starts at 16; a later assignment to FontXLarge1 does not change it.
        /// </summary>
        public static int FontCard1 = FontXLarge1;
        public static int FontTitle1 = 22;

        public static int FontXSmall2 = 10;
        public static int FontXSmall12 = 12;
        public static int FontSmall2 = 13;
        public static int FontNormal2 = 14;
        public static int FontMedium2 = 14;
        public static int FontLarge2 = 15;
        public static int FontXLarge2 = 16;
        public static int FontXXLarge2 = 18;
        public static int FontCard2 = 21;
        public static int FontTitle2 = 22;

        /// <summary>
        /// Written only by SFSCommon from the set-3 bases, using the truncating CalcSFSSizeNew.
        /// </summary>
        public static int FontRSmallD, FontRMediumD, FontRCaptionD, FontRLargeD, FontRLargexD;
        public static int FontLargex3 = 22;
        public static int FontLarge3 = 20;
        public static int FontCaption3 = 18;
        public static int FontMedium3 = 14;
        public static int FontSmall3 = 12;

        /// <summary>
        /// Scaled outputs written only by SFSAndroid or SFSiOS; as static numbers they read 0 until
        /// one of them runs.
        /// </summary>
        public static int TextSize, TextSize2, TextSize3, TextSize4, TextSize30, TextSize26;
        public static int FontSmall1D, FontXSmallD, FontSmallD, FontNormalD, FontMediumD, FontLargeD, FontXLargeD, FontXXLargeD, FontTitleD, FontCardD, FontButtonD;
        public static int ButtonHeightD, ButtonCornerRadiusD;
        public static double DeviceNavHeightD;
        public static double DeviceNavHeight1D, DeviceNavHeight2D, DeviceStatusNavHeightD, ButtonRowHeightD, ImageHeightD;
        public static int TextFieldHeightD, EntryFieldHeightD, EntryFieldCornerRadiusD, BenefitCornerRadiusD;

        public static double DeviceEntryBoxHeight;
        /// <summary>
        /// Border widths are set per platform as fixed values rather than scaled: Android uses 2, 3
        /// and 2, iOS uses 1, 1 and 0.5.
        /// </summary>
        public static double BorderWidthOfEntry;
        public static double BorderWidthOfBox;
        public static double BorderWidthOfEntry1;

        
        /// <summary>
        /// Fixed row height per platform, 60 on Android and 55 on iOS, also used as a base for
        /// other heights in those routines.
        /// </summary>
        public static int GridHeight;
        public static int LoginLogoImage;

        /// <summary>
        /// Scaled copies of nominal sizes written by SFSSize; the number in each name is the input,
        /// so Size30D holds CalcSFSSize(scale, 30).
        /// </summary>
        public static double Size2D, Size4D, Size5D, Size6D, Size8D, Size10D, Size13D, Size15D, Size17D, Size20D, Size25D, Size26D, Size30D, Size40D, Size45D, Size48D, Size50D,Size60D,Size70D,Size80D,Size90D,Size100D,Size110D,Size120D,Size130D,Size150D,Size200D,Size250D;
        public double BorderWidthApp
        {
            get { return _BorderWidthApp; }
            set { _BorderWidthApp = value; }
        }

        /// <summary>
        /// Starts at 0; no method in this type changes it.
        /// </summary>
        double _BorderWidthApp = 0;

        /// <summary>
        /// Font families are plain name strings; the bold style is a separate family name rather
        /// than a weight setting.
        /// </summary>
        string _fontFamily = "Verdana";
        public string FontFamily
        {
            get
            {
                return _fontFamily;
            }
            set
            {
                _fontFamily = value;
            }
        }

        string _fontFamilyMedium = "Verdana";
        public string FontFamilyMedium
        {
            get
            {
                return _fontFamilyMedium;
            }
            set
            {
                _fontFamilyMedium = value;
            }
        }

        string _fontFamilyBold = "Verdana-Bold";
        public string FontFamilyBold
        {
            get
            {
                return _fontFamilyBold;
            }
            set
            {
                _fontFamilyBold = value;
            }
        }

        /// <summary>
        /// These sizes are strings, kept apart from the int statics: no scaling routine writes
        /// them, so they stay at their nominal values whatever scale is in effect.
        /// </summary>
        string _fontSizeRobotolargestx = "22";
        public string FontSizeRobotolargestx
        {
            get
            {
                return _fontSizeRobotolargestx;
            }
            set
            {
                _fontSizeRobotolargestx = value;
            }
        }


        string _fontSizeRobotolargest = "20";
        public string FontSizeRobotolargest
        {
            get
            {
                return _fontSizeRobotolargest;
            }
            set
            {
                _fontSizeRobotolargest = value;
            }
        }


        string _fontSizeRobotoMedium = "14";
        public string FontSizeRobotoMedium
        {
            get
            {
                return _fontSizeRobotoMedium;
            }
            set
            {
                _fontSizeRobotoMedium = value;
            }
        }


        string _fontSizeRobotoSmall = "12";
        public string FontSizeRobotoSmall
        {
            get
            {
                return _fontSizeRobotoSmall;
            }
            set
            {
                _fontSizeRobotoSmall = value;
            }
        }


        string _fontSizeRobotocaptions = "18";
        public string FontSizeRobotocaptions
        {
            get
            {
                return _fontSizeRobotocaptions;
            }
            set
            {
                _fontSizeRobotocaptions = value;
            }
        }


        string _fontNormalSize = "13";
        public string FontNormalSize
        {
            get
            {
                return _fontNormalSize;
            }
            set
            {
                _fontNormalSize = value;
            }
        }

        string _fontSmallSize = "12";
        public string FontSmallSize
        {
            get
            {
                return _fontSmallSize;
            }
            set
            {
                _fontSmallSize = value;
            }
        }

        string _fontMediumSize = "14";
        public string FontMediumSize
        {
            get
            {
                return _fontMediumSize;
            }
            set
            {
                _fontMediumSize = value;
            }
        }

        string _fontLargeSize = "15";
        public string FontLargeSize
        {
            get
            {
                return _fontLargeSize;
            }
            set
            {
                _fontLargeSize = value;
            }
        }


        string _fontNormalSize2 = "14";
        public string FontNormalSize2
        {
            get
            {
                return _fontNormalSize2;
            }
            set
            {
                _fontNormalSize2 = value;
            }
        }

        string _fontSmallSize2 = "13";
        public string FontSmallSize2
        {
            get
            {
                return _fontSmallSize2;
            }
            set
            {
                _fontSmallSize2 = value;
            }
        }

        string _fontMediumSize2 = "14";
        public string FontMediumSize2
        {
            get
            {
                return _fontMediumSize2;
            }
            set
            {
                _fontMediumSize2 = value;
            }
        }

        string _fontLargeSize2 = "15";
        public string FontLargeSize2
        {
            get
            {
                return _fontLargeSize2;
            }
            set
            {
                _fontLargeSize2 = value;
            }
        }

        /// <summary>
        /// The property is spelled FontlargeSize3 with a lowercase l, so callers must use that
        /// exact name.
        /// </summary>
        string _fontLargeSize3 = "20";
        public string FontlargeSize3
        {
            get
            {
                return _fontLargeSize3;
            }
            set
            {
                _fontLargeSize3 = value;
            }
        }

        string _fontTitleSize = "22";
        public string FontTitleSize
        {
            get
            {
                return _fontTitleSize;
            }
            set
            {
                _fontTitleSize = value;
            }
        }

        /// <summary>
        /// Compares Device.RuntimePlatform with the exact string "Android"; every other platform
        /// value takes the iOS path.
        /// </summary>
        static void ScaleFontSize()
        {
            if (Device.RuntimePlatform == "Android")
            {
                SFSAndroid();
            }
            else
            {
                SFSiOS();
            }
        }

        /// <summary>
        /// Fixes scale at 1.0, so every Size*D and most fonts equal their nominal values; FontCardD
        /// instead scales by BaseConfiguration.ScaleWidth, and the height fields also apply the
        /// density ratio.
        /// </summary>
        public static void SFSAndroid()
        {
            float x = BaseConfiguration.ScaleHeight;
            float y = BaseConfiguration.ScaleWidth;

            float scale = 1.0f;
            // SFSSize must run before SFSCommon, which reads Size10D, Size8D and Size5D for corner
            // radii, and both must run before the TextSize and height lines below that reuse their
            // results.
            SFSSize(scale);
            SFSCommon(scale);

            // FontXSmallD truncates through CalcSFSSizeNew while the other fonts round; at scale 1
            // both give the base value, so the difference only appears if scale is changed.
            FontXSmallD = CalcSFSSizeNew(scale, FontXSmall2);
            FontSmall1D = CalcSFSSize(scale, FontXSmall12);
            FontSmallD = CalcSFSSize(scale, FontSmall2);
            FontNormalD = CalcSFSSize(scale, FontNormal2);
            FontMediumD = CalcSFSSize(scale, FontMedium2);
            FontLargeD = CalcSFSSize(scale, FontLarge2);
            FontXLargeD = CalcSFSSize(scale, FontXLarge2);
            FontXXLargeD = CalcSFSSize(scale, FontXXLarge2);
            FontTitleD = CalcSFSSize(scale, FontTitle2);

            // The only font here scaled by screen width: with ScaleWidth 1.2 and FontCard2 at 21,
            // 25.2 + 0.5 = 25.7 truncates to 25.
            FontCardD = CalcSFSSize(y, FontCard2);
            FontButtonD = CalcSFSSize(scale, FontLarge2);

            TextSize = CalcSFSSize(scale, FontXXLarge2);
            // Reuses SFSCommon and SFSSize results, which is why those calls come first; on
            // Android TextSize2 takes the set-3 largest size and TextSize4 the next one down.
            TextSize2 = FontRLargexD;
            TextSize4 = FontRLargeD;
            TextSize3 = FontRCaptionD;
            TextSize30 = (int)Size30D;
            TextSize26 = (int)Size26D;

            // GridHeight is assigned before LoginLogoImage reads it: 60 * 3 - 30 = 150, which
            // stays 150 at scale 1.
            GridHeight = 60;
            DeviceNavHeightD = CalcSFSSize(scale, 54);
            DeviceNavHeight1D = Size20D;
            DeviceNavHeight2D = CalcSFSSize(scale, 34);
            DeviceEntryBoxHeight = Size50D;
            BorderWidthOfEntry = 2;
            BorderWidthOfBox = 3;
            BorderWidthOfEntry1 = 2;
            // Android gets 0 here, where iOS sets Size20D.
            DeviceStatusNavHeightD = 0;

            LoginLogoImage = CalcSFSSize(scale, GridHeight * 3 - 30);
            // The height factor multiplies scale by BaseConfiguration.DMScaledDensity / DMDensity;
            // with a ratio of 1.3, 45 * 1.3 = 58.5 + 0.5 = 59. When the two values are equal the
            // factor is just scale.
            ButtonHeightD = CalcSFSSize((scale * BaseConfiguration.DMScaledDensity / BaseConfiguration.DMDensity), 45);
            ButtonRowHeightD = CalcSFSSize((scale * BaseConfiguration.DMScaledDensity / BaseConfiguration.DMDensity), 45);
            ImageHeightD = CalcSFSSize((scale * BaseConfiguration.DMScaledDensity / BaseConfiguration.DMDensity), 80);

            TextFieldHeightD = CalcSFSSize((scale * BaseConfiguration.DMScaledDensity / BaseConfiguration.DMDensity), 40);
            EntryFieldHeightD = CalcSFSSize((scale * BaseConfiguration.DMScaledDensity / BaseConfiguration.DMDensity), 34);
            
        }

        /// <summary>
        /// Uses BaseConfiguration.ScaleWidth as the scale for everything, so every Size*D and font
        /// grows or shrinks with it.
        /// </summary>
        public static void SFSiOS()
        {
            float x = BaseConfiguration.ScaleHeight;
            float y = BaseConfiguration.ScaleWidth;
            float scale = BaseConfiguration.ScaleWidth;
            SFSSize(scale);
            SFSCommon(scale);

            // Rounding is the reverse of Android: FontXSmallD rounds and FontSmall1D truncates.
            // With scale 1.2, FontSmall1 at 13 gives 15.6 + 0.5 = 16.1 → 16, while truncation
            // would give 15.
            FontXSmallD = CalcSFSSize(scale, FontXSmall1);
            FontSmall1D = CalcSFSSizeNew(scale, FontXSmall12);
            FontSmallD = CalcSFSSize(scale, FontSmall1);
            FontNormalD = CalcSFSSize(scale, FontNormal1);
            FontMediumD = CalcSFSSize(scale, FontMedium1);
            FontLargeD = CalcSFSSize(scale, FontLarge1);
            FontXLargeD = CalcSFSSize(scale, FontXLarge1);
            FontXXLargeD = CalcSFSSize(scale, FontXXLarge1);
            FontTitleD = CalcSFSSize(scale, FontTitle1);

            // y holds the same ScaleWidth as scale on this path, so FontCardD and FontButtonD
            // scale like the other fonts.
            FontCardD = CalcSFSSize(y, FontCard1);
            FontButtonD = CalcSFSSize(y, FontLarge1);

            // TextSize and TextSize3 copy FontLargeD, so they must follow its assignment;
            // TextSize2 and TextSize4 read SFSCommon results, mapped differently from Android.
            TextSize = FontLargeD;
            TextSize2 = FontRLargeD;
            TextSize4 = FontRCaptionD;
            TextSize3 = FontLargeD;
            TextSize30 = (int)Size30D;
            TextSize26 = (int)Size26D;

            // GridHeight must be set before the two lines derived from it: DeviceNavHeight2D
            // scales 55 - 31 = 24 and DeviceEntryBoxHeight scales 55 - 13 = 42, so at scale 1.2
            // the first is 28.8 + 0.5 → 29.
            GridHeight = 55;
            BorderWidthOfEntry = 1;
            BorderWidthOfBox = 1;
            BorderWidthOfEntry1 = 0.5;
            DeviceNavHeightD = CalcSFSSize(scale, 44);
            DeviceNavHeight1D = Size20D;
            DeviceNavHeight2D = CalcSFSSize(scale, GridHeight - 31);
            // Set to the scaled 20-unit size, where Android uses 0.
            DeviceStatusNavHeightD = Size20D;
            DeviceEntryBoxHeight = CalcSFSSize(scale, GridHeight - 13);

            // Unlike Android, the logo size is 150 scaled by the density factor rather than
            // derived from GridHeight.
            LoginLogoImage = CalcSFSSize((scale * BaseConfiguration.DMScaledDensity / BaseConfiguration.DMDensity), 150);
            ButtonHeightD = CalcSFSSize((scale * BaseConfiguration.DMScaledDensity / BaseConfiguration.DMDensity), 45);
            ButtonRowHeightD = CalcSFSSize((scale * BaseConfiguration.DMScaledDensity / BaseConfiguration.DMDensity), 45);
            ImageHeightD = CalcSFSSize((scale * BaseConfiguration.DMScaledDensity / BaseConfiguration.DMDensity), 80);

            TextFieldHeightD = CalcSFSSize((scale * BaseConfiguration.DMScaledDensity / BaseConfiguration.DMDensity), 40);
            EntryFieldHeightD = CalcSFSSize((scale * BaseConfiguration.DMScaledDensity / BaseConfiguration.DMDensity), 34);
        }

        /// <summary>
        /// Each field receives its number times scale, rounded by CalcSFSSize, so every result is
        /// at least 1.
        /// </summary>
        static void SFSSize(float scale)
        { 
            Size2D = CalcSFSSize(scale, 2);
            Size4D = CalcSFSSize(scale, 4);
            Size5D = CalcSFSSize(scale, 5);
            Size6D = CalcSFSSize(scale, 6);
            Size8D = CalcSFSSize(scale, 8);
            Size10D = CalcSFSSize(scale, 10);
            Size13D = CalcSFSSize(scale, 13);
            Size15D = CalcSFSSize(scale, 15);
            Size17D = CalcSFSSize(scale, 17);
            Size20D = CalcSFSSize(scale, 20);
            Size25D = CalcSFSSize(scale, 25);
            Size26D = CalcSFSSize(scale, 26);
            Size30D = CalcSFSSize(scale, 30);
            Size40D = CalcSFSSize(scale, 40);
            Size45D = CalcSFSSize(scale, 45);
            Size48D = CalcSFSSize(scale, 48);
            Size50D = CalcSFSSize(scale, 50);
            Size60D = CalcSFSSize(scale, 60);
            Size70D = CalcSFSSize(scale, 70);
            Size80D = CalcSFSSize(scale, 80);
            Size90D = CalcSFSSize(scale, 90);
            Size100D = CalcSFSSize(scale, 100);
            Size110D = CalcSFSSize(scale, 110);
            Size120D = CalcSFSSize(scale, 120);
            Size130D = CalcSFSSize(scale, 130);
            Size150D = CalcSFSSize(scale, 150);
            Size200D = CalcSFSSize(scale, 200);
            Size250D = CalcSFSSize(scale, 250);
        }

        /// <summary>
        /// The FontR*D values truncate: with scale 1.2, FontMedium3 at 14 gives 16.8 → 16. Corner
        /// radii reuse Size*D values, so this must follow SFSSize.
        /// </summary>
        static void SFSCommon(float scale)
        {
            FontRLargexD = CalcSFSSizeNew(scale, FontLargex3);
            FontRLargeD = CalcSFSSizeNew(scale, FontLarge3);
            FontRCaptionD = CalcSFSSizeNew(scale, FontCaption3);
            FontRMediumD = CalcSFSSizeNew(scale, FontMedium3);
            FontRSmallD = CalcSFSSizeNew(scale, FontSmall3);

            // The Size*D values come from the int result of CalcSFSSize, so the cast back to int
            // loses nothing.
            ButtonCornerRadiusD = (int)Size10D;
            EntryFieldCornerRadiusD = (int)Size8D;
            BenefitCornerRadiusD = (int)Size5D;
        }

        /// <summary>
        /// Rounds half up for positive products by adding 0.5 before the cast truncates: scale 1.2
        /// and size 14 give 16.8 + 0.5 = 17.3 → 17. A result of 0, such as scale 0.04 on size 10
        /// (0.4 + 0.5 = 0.9 → 0), is raised to 1 so no scaled size collapses to zero.
        /// </summary>
        public static int CalcSFSSize(float scale, int size)
        {
            int ret = (int)((scale * size) + 0.5);
            if (ret.Equals(0))
                ret = 1;
            return ret;
        }

        /// <summary>
        /// Same as CalcSFSSize but truncates without adding 0.5: scale 1.2 and size 14 give 16.8 →
        /// 16. The zero-to-one clamp still applies, so scale 0.05 on size 12 gives 0.6 → 0 → 1.
        /// </summary>
        public static int CalcSFSSizeNew(float scale, int size)
        {
            int ret = (int)(scale * size);
            if (ret.Equals(0))
                ret = 1;
            return ret;
        }
        #region Upc Labels Color
        /// <summary>
        /// The label colours in this region are static like BenefitQtyUOMColor, so one assignment
        /// applies to every caller.
        /// </summary>
        static Xamarin.Forms.Color _upcApprovedColor = Xamarin.Forms.Color.FromHex("#45a035");
        public static Xamarin.Forms.Color UPCApprovedColor
        {
            get
            {
                return _upcApprovedColor;
            }
            set
            {
                _upcApprovedColor = value;
            }
        }

        static Xamarin.Forms.Color _upcApprovedNoBenefitsColor = Xamarin.Forms.Color.FromHex("#F38910");
        public static Xamarin.Forms.Color UPCApprovedNoBenefitsColor
        {
            get
            {
                return _upcApprovedNoBenefitsColor;
            }
            set
            {
                _upcApprovedNoBenefitsColor = value;
            }
        }

        static Xamarin.Forms.Color _upcNotApprovedColor = Xamarin.Forms.Color.FromHex("#E23125");
        public static Xamarin.Forms.Color UPCNotApprovedColor
        {
            get
            {
                return _upcNotApprovedColor;
            }
            set
            {
                _upcNotApprovedColor = value;
            }
        }

        static Xamarin.Forms.Color _upcDisclaimerColor = Xamarin.Forms.Color.FromHex("#E35A4E");
        /// <summary>
        /// The property name UPCNotDisclaimerColor reads and writes the _upcDisclaimerColor field.
        /// </summary>
        public static Xamarin.Forms.Color UPCNotDisclaimerColor
        {
            get
            {
                return _upcDisclaimerColor;
            }
            set
            {
                _upcDisclaimerColor = value;
            }
        }

        static Xamarin.Forms.Color _upcNotApprovedSubmitInfoColor = Xamarin.Forms.Color.FromHex("#C26059");
        public static Xamarin.Forms.Color UPCNotApprovedSubmitInfoColor
        {
            get
            {
                return _upcNotApprovedSubmitInfoColor;
            }
            set
            {
                _upcNotApprovedSubmitInfoColor = value;
            }
        }
        #endregion

        /// <summary>
        /// The button colours from here on are instance members again, so each BaseThemeManager
        /// keeps its own copy.
        /// </summary>
        Xamarin.Forms.Color _buttonDisabledBackgroundColor = Xamarin.Forms.Color.Gray;
        public Xamarin.Forms.Color ButtonDisabledBackgroundColor
        {
            get
            {
                return _buttonDisabledBackgroundColor;
            }

            set
            {
                _buttonDisabledBackgroundColor = value;
            }
        }

        /// <summary>
        /// Shares its default RGB triple with the body menu background but is a separate field, so
        /// changing one leaves the other unchanged.
        /// </summary>
        Xamarin.Forms.Color _darkButtonEnabledBackgroundColor = Xamarin.Forms.Color.FromRgb(247, 143, 30);
        public Xamarin.Forms.Color DarkButtonEnabledBackgroundColor
        {
            get
            {
                return _darkButtonEnabledBackgroundColor;
            }

            set
            {
                _darkButtonEnabledBackgroundColor = value;
            }
        }

        /// <summary>
        /// Uses the three-digit hex shorthand, which Color.FromHex accepts.
        /// </summary>
        Xamarin.Forms.Color _lightButtonEnabledBackgroundColor = Xamarin.Forms.Color.FromHex("#ddd");
        public Xamarin.Forms.Color LightButtonEnabledBackgroundColor
        {
            get
            {
                return _lightButtonEnabledBackgroundColor;
            }

            set
            {
                _lightButtonEnabledBackgroundColor = value;
            }
        }

        Xamarin.Forms.Color _darkButtonTextColor = Xamarin.Forms.Color.Black;
        public Xamarin.Forms.Color DarkButtonTextColor
        {
            get
            {
                return _darkButtonTextColor;
            }

            set
            {
                _darkButtonTextColor = value;
            }
        }

        Xamarin.Forms.Color _lightButtonTextColor = Xamarin.Forms.Color.Black;
        public Xamarin.Forms.Color LightButtonTextColor
        {
            get
            {
                return _lightButtonTextColor;
            }

            set
            {
                _lightButtonTextColor = value;
            }
        }

        Xamarin.Forms.Color _bodyMenuItemsBackgroundColor = Xamarin.Forms.Color.FromRgb(247, 143, 30);
        public Xamarin.Forms.Color BodyMenuItemsBackgroundColor
        {
            get
            {
                return _bodyMenuItemsBackgroundColor;
            }

            set
            {
                _bodyMenuItemsBackgroundColor = value;
            }
        }

        Xamarin.Forms.Color _disclaimerColor = Color.FromRgb(255, 0, 0);
        public Xamarin.Forms.Color DisclaimerColor
        {
            get
            {
                return _disclaimerColor;
            }

            set
            {
                _disclaimerColor = value;
            }
        }


        Xamarin.Forms.Color _hyperLinkColor = Color.FromRgb(0, 115, 255);
        public Xamarin.Forms.Color HyperLinkColor
        {
            get
            {
                return _hyperLinkColor;
            }

            set
            {
                _hyperLinkColor = value;
            }
        }

        Xamarin.Forms.Color _nonHyperLinkColor = Color.FromRgb(0, 0, 0);
        public Xamarin.Forms.Color NonHyperLinkColor
        {
            get
            {
                return _nonHyperLinkColor;
            }

            set
            {
                _nonHyperLinkColor = value;
            }
        }

        Xamarin.Forms.Color _uiColors_Link_Label_Text = Color.FromRgb(50, 99, 168);
        public Xamarin.Forms.Color UIColors_Link_Label_Text
        {
            get
            {
                return _uiColors_Link_Label_Text;
            }

            set
            {
                _uiColors_Link_Label_Text = value;
            }
        }

        Xamarin.Forms.Color _socialNetworkAuthenticateColor = Color.FromRgb(235, 235, 239);
        public Xamarin.Forms.Color SocialNetworkAuthenticateColor
        {
            get
            {
                return _socialNetworkAuthenticateColor;
            }

            set
            {
                _socialNetworkAuthenticateColor = value;
            }
        }


        Xamarin.Forms.Color _darkPlaceholderTextColor = Color.FromRgb(0, 0, 0);
        public Xamarin.Forms.Color DarkPlaceholderTextColor
        {
            get
            {
                return _darkPlaceholderTextColor;
            }

            set
            {
                _darkPlaceholderTextColor = value;
            }
        }

        Xamarin.Forms.Color _placeholderTextColor = Xamarin.Forms.Color.Gray;
        public Xamarin.Forms.Color PlaceholderTextColor
        {
            get
            {
                return _placeholderTextColor;
            }

            set
            {
                _placeholderTextColor = value;
            }
        }

        Xamarin.Forms.Color _LightBorderColor = Xamarin.Forms.Color.LightGray;
        public Xamarin.Forms.Color LightBorderColor
        {
            get
            {
                return _LightBorderColor;
            }

            set
            {
                _LightBorderColor = value;
            }
        }

        Xamarin.Forms.Color _borderColor = Xamarin.Forms.Color.Black;
        public Xamarin.Forms.Color BorderColor
        {
            get
            {
                return _borderColor;
            }

            set
            {
                _borderColor = value;
            }
        }


        Xamarin.Forms.Color _benefitCellColor = Color.FromRgb(200, 191, 231);

        public Xamarin.Forms.Color BenefitCellColor
        {
            get
            {
                return _benefitCellColor;
            }
            set
            {
                _benefitCellColor = value;
            }
        }


        /// <summary>
        /// This is an eight-digit hex string whose leading pair is 00, so the colour is fully
        /// transparent when parsed as ARGB.
        /// </summary>
        string _TransparentButtonColor = "#00ffffff";
        public string TransparentButtonColor
        {
            get
            {
                return _TransparentButtonColor;
            }

            set
            {
                _TransparentButtonColor = value;
            }
        }

        /// <summary>
        /// Colours in this group are hex strings rather than Color values, so a caller needing a
        /// Color has to parse them first.
        /// </summary>
        string _blackButtonTextColor = "#000000";
        public string BlackButtonTextColor
        {
            get
            {
                return _blackButtonTextColor;
            }

            set
            {
                _blackButtonTextColor = value;
            }
        }

        string _whiteButtonTextColor = "#ffffff";
        public string WhiteButtonTextColor
        {
            get
            {
                return _whiteButtonTextColor;
            }
            set
            {
                _whiteButtonTextColor = value;
            }
        }

        string _BrightButtonColor = "#fc4d00";
        public string BrightButtonColor
        {
            get
            {
                return _BrightButtonColor;
            }
            set
            {
                _BrightButtonColor = value;
            }
        }

        /// <summary>
        /// Stored separately from BenefitCellColor; this type never applies it, and the colour
        /// built by FromRgb stays fully opaque.
        /// </summary>
        float _benefitCellAlpha = 0.7f;
        public float BenefitCellAlpha
        {
            get
            {
                return _benefitCellAlpha;
            }
            set
            {
                _benefitCellAlpha = value;
            }
        }

        Xamarin.Forms.Color _lessonCellColor = Color.FromRgb(255, 255, 255);

        public Xamarin.Forms.Color LessonCellColor
        {
            get
            {
                return _lessonCellColor;
            }
            set
            {
                _lessonCellColor = value;
            }
        }

        /// <summary>
        /// Backgrounds of the strips above and below the page content (notch and home-bar areas),
        /// and the colour used when a themed colour cannot be read.
        /// </summary>
        public Xamarin.Forms.Color HeaderOffsetBackground { get; set; } = Color.Transparent;
        public Xamarin.Forms.Color FooterOffsetBackground { get; set; } = Color.Transparent;
        public Xamarin.Forms.Color FallbackColor { get; set; } = Color.Gray;

    }
}
