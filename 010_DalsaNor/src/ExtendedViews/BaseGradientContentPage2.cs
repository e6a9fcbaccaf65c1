using Interfaces;
using Xamarin.Forms;

namespace ExtendedViews
{
    /// <summary>
    /// Gradient page whose colours the page chooses itself (the camera pages use black); they
    /// start as the theme's gradient colours.
    /// </summary>
    public class BaseGradientContentPage2 : BaseGradientContentPage
    {
        public static readonly BindableProperty StartColorProperty =
            BindableProperty.Create(nameof(StartColor), typeof(Color), typeof(BaseGradientContentPage2), Color.Default,
                propertyChanged: (bindable, oldValue, newValue) => ((BaseGradientContentPage2)bindable).BackgroundColor = (Color)newValue);

        public static readonly BindableProperty EndColorProperty =
            BindableProperty.Create(nameof(EndColor), typeof(Color), typeof(BaseGradientContentPage2), Color.Default);

        /// <summary>
        /// Top colour of the gradient; the page background follows it.
        /// </summary>
        public Color StartColor
        {
            get { return (Color)GetValue(StartColorProperty); }
            set { SetValue(StartColorProperty, value); }
        }

        /// <summary>
        /// Bottom colour of the gradient.
        /// </summary>
        public Color EndColor
        {
            get { return (Color)GetValue(EndColorProperty); }
            set { SetValue(EndColorProperty, value); }
        }

        public BaseGradientContentPage2() : base()
        {
            SetThemeColors();
        }

        public BaseGradientContentPage2(IAppContext iAppContext) : base(iAppContext)
        {
            SetThemeColors();
        }

        private void SetThemeColors()
        {
            if (_themeManager != null)
            {
                StartColor = _themeManager.GradientTopColor;
                EndColor = _themeManager.GradientBottomColor;
            }
        }
    }
}
