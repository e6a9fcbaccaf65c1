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
            // The constructor keeps the longitude exactly as given, so a value beyond ±180 stays
            // as it is, unlike Xamarin.Forms.Maps, whose Position clamps longitude to -180..180
            // just as it clamps latitude to -90..90.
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

    // Geocoding stand-in: "latitude,longitude" text, or a ZIP code or town from the small table
    // below (the area of the stand-in server's clinics and stores); any other address finds no
    // position.
    public class Geocoder
    {
        static readonly Dictionary<string, Position> Places = new Dictionary<string, Position>(StringComparer.OrdinalIgnoreCase)
        {
            ["60601"] = new Position(41.8858, -87.6181),
            ["60605"] = new Position(41.8675, -87.6172),
            ["60610"] = new Position(41.9034, -87.6325),
            ["60612"] = new Position(41.8804, -87.6872),
            ["60614"] = new Position(41.9227, -87.6533),
            ["60647"] = new Position(41.9206, -87.7017),
            ["60657"] = new Position(41.9399, -87.6528),
            ["60201"] = new Position(42.0546, -87.6942),
            ["60432"] = new Position(41.5370, -88.0590),
            ["60540"] = new Position(41.7662, -88.1410),
            ["Chicago"] = new Position(41.8781, -87.6298),
            ["Evanston"] = new Position(42.0451, -87.6877),
            ["Joliet"] = new Position(41.5250, -88.0817),
            ["Naperville"] = new Position(41.7508, -88.1535),
        };

        public Task<IEnumerable<Position>> GetPositionsForAddressAsync(string address)
        {
            var found = new List<Position>();
            var parts = (address ?? "").Split(',');
            if (parts.Length == 2
                && double.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double lat)
                && double.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double lng)
                && lat >= -90 && lat <= 90 && lng >= -180 && lng <= 180)
                found.Add(new Position(lat, lng));
            else
            {
                // "Joliet", "Joliet, IL" and "Joliet IL" are one town.
                var name = (address ?? "").Trim().TrimEnd('.');
                if (name.EndsWith(" IL", StringComparison.OrdinalIgnoreCase)) name = name.Substring(0, name.Length - 3).Trim().TrimEnd(',').Trim();
                if (Places.TryGetValue(name, out var place)) found.Add(place);
            }
            return Task.FromResult<IEnumerable<Position>>(found);
        }
    }
}
