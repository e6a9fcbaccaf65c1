/*
 * Delegate that passes a map Position when the current location changes.
 */
using Xamarin.Forms.Maps;

namespace DalsaNor.Interfaces
{
    public delegate void CurrentLocationEventHandler(Position currentLocation);
}
