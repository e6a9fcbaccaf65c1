/*
 * Delegate that passes the map pin list, a position, a distance range string, and whether that
 * position is the user's location.
 */
using System.Collections.ObjectModel;
using Xamarin.Forms.Maps;
using Interfaces;

namespace DalsaNor.Interfaces
{
    public delegate void PinsListChangeEventHandler(ObservableCollection<IMapModel> pinsList, Position location, string distanceRange, bool isUserLocation);
}
