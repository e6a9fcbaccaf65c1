/*
 * The explicit values 0, 1 and 2 keep each style stable when it is stored or compared as an
 * integer.
 */
using Extensions;
using Xamarin.Forms;

namespace ExtendedViews
{
    public enum AppleSignInButtonStyle
    {
        Black = 0,
        White = 1,
        WhiteOutline = 2
    }
}
