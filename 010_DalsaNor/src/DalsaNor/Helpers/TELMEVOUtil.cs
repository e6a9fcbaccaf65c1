using System;
using Xamarin.Forms.Maps;

namespace DalsaNor.Helpers
{
    /// <summary>
    /// Small checks shared by the map pages.
    /// </summary>
    public static class TELMEVOUtil
    {
        /// <summary>
        /// A position is usable when it lies on the globe and is not the unset default (0, 0),
        /// which is what a location holds before the first fix arrives.
        /// </summary>
        public static bool IsValid(Position position)
        {
            if (position.Latitude == 0 && position.Longitude == 0)
                return false;
            if (double.IsNaN(position.Latitude) || double.IsNaN(position.Longitude))
                return false;
            return Math.Abs(position.Latitude) <= 90 && Math.Abs(position.Longitude) <= 180;
        }
    }
}
