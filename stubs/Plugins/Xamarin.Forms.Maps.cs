// Stand-in for the Xamarin.Forms.Maps package (not served here): only the members the app calls.
// The map draws nothing: it keeps its pins and the region it was moved to.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Xamarin
{
    public static class FormsMaps
    {
        // Android's MainActivity calls FormsMaps.Init(this, bundle): nothing to set up here.
        public static void Init(object activity, object bundle) { }
    }
}

namespace Xamarin.Forms.Maps
{
    public struct Position : IEquatable<Position>
    {
        public Position(double latitude, double longitude)
        {
            Latitude = Math.Min(Math.Max(latitude, -90.0), 90.0);
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }

        public bool Equals(Position other) => Latitude == other.Latitude && Longitude == other.Longitude;
        public override bool Equals(object obj) => obj is Position other && Equals(other);
        public override int GetHashCode() => (Latitude, Longitude).GetHashCode();
        public static bool operator ==(Position a, Position b) => a.Equals(b);
        public static bool operator !=(Position a, Position b) => !a.Equals(b);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0},{1}", Latitude, Longitude);
    }

    public struct Distance
    {
        const double MetersPerMile = 1609.344;

        public Distance(double meters) { Meters = meters; }

        public double Meters { get; }
        public double Miles => Meters / MetersPerMile;

        public static Distance FromMiles(double miles) => new Distance(miles * MetersPerMile);
        public static Distance FromMeters(double meters) => new Distance(meters);
    }

    public class MapSpan
    {
        // Length of one degree of latitude (and of longitude at the equator), in meters.
        const double MetersPerDegree = 40075016.686 / 360.0;

        public MapSpan(Position center, double latitudeDegrees, double longitudeDegrees)
        {
            Center = center;
            LatitudeDegrees = latitudeDegrees;
            LongitudeDegrees = longitudeDegrees;
        }

        public Position Center { get; }
        public double LatitudeDegrees { get; }
        public double LongitudeDegrees { get; }

        // Half the smaller side of the span.
        public Distance Radius
        {
            get
            {
                double latMeters = LatitudeDegrees * MetersPerDegree;
                double lonMeters = LongitudeDegrees * MetersPerDegree * Math.Cos(Center.Latitude * Math.PI / 180.0);
                return Distance.FromMeters(Math.Min(latMeters, lonMeters) / 2);
            }
        }

        public static MapSpan FromCenterAndRadius(Position center, Distance radius)
        {
            double latDegrees = 2 * radius.Meters / MetersPerDegree;
            double lonDegrees = latDegrees / Math.Max(Math.Cos(center.Latitude * Math.PI / 180.0), 1e-6);
            return new MapSpan(center, latDegrees, Math.Min(lonDegrees, 360.0));
        }
    }

    public enum PinType { Generic, Place, SavedPin, SearchResult }

    public class Pin : Element
    {
        public string Label { get; set; }
        public string Address { get; set; }
        public Position Position { get; set; }
        public PinType Type { get; set; }
    }

    public class Map : View
    {
        public Map() { }
        public Map(MapSpan region) { MoveToRegion(region); }

        public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();
        public bool IsShowingUser { get; set; }
        public MapSpan VisibleRegion { get; private set; }

        public void MoveToRegion(MapSpan mapSpan)
        {
            VisibleRegion = mapSpan ?? throw new ArgumentNullException(nameof(mapSpan));
        }
    }

    // Geocoding is a service this device does not have: only "latitude,longitude" text is
    // understood; any other address finds no position.
    public class Geocoder
    {
        public Task<IEnumerable<Position>> GetPositionsForAddressAsync(string address)
        {
            var found = new List<Position>();
            var parts = (address ?? "").Split(',');
            if (parts.Length == 2
                && double.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double lat)
                && double.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double lng)
                && lat >= -90 && lat <= 90 && lng >= -180 && lng <= 180)
                found.Add(new Position(lat, lng));
            return Task.FromResult<IEnumerable<Position>>(found);
        }
    }
}
