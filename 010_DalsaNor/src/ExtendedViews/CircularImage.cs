/*
 * Declares an Image subclass that adds no members or behavior of its own.
 */
using Xamarin.Forms;

namespace ExtendedViews
{
    public class CircularImage : Image
    {
        /// <summary>
        /// Does nothing beyond the base Image constructor.
        /// </summary>
        public CircularImage()
        {
        }
    }
}
