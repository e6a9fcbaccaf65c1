/*
 * Location request contract: ObtainMyLocation starts the lookup and locationObtained delivers the
 * result as latitude and longitude doubles.
 */
using System;
using Xamarin.Forms.Maps;


namespace DalsaNor.Interfaces
{
    public interface IMyLocation
    {
        void ObtainMyLocation();
        event EventHandler<ILocationEventArgs> locationObtained;
    }

    /// <summary>
    /// Uses raw doubles rather than a map Position, so handlers build their own Position if they
    /// need one.
    /// </summary>
    public interface ILocationEventArgs
    {
        double lat { get; set; }
        double lng { get; set; }
    }
}
