// Stand-in for the WIC web service (not available here): clinics and authorized stores near the
// request's Lat/Lng (distance in miles, within the request's Distance), and the map filter labels.
using System.Globalization;

namespace WicService;

public static class PlaceHandlers
{
    const double DefaultRadiusMiles = 25;

    public static void Register(Dictionary<string, Func<Req, Reply>> map)
    {
        map["GetFilterParams"] = GetFilterParams;
        map["GetNearbyClinics"] = GetNearbyClinics;
        map["GetNearbyAuthorizedStores"] = GetNearbyAuthorizedStores;
    }

    static Reply GetFilterParams(Req r) =>
        Reply.Ok(Store.InLanguage(r.Store.Data.FilterParams, f => f.Language, r.Lang)
            .OrderBy(f => f.FilterIndex)
            .Select(f => (object)new { f.FilterIndex, f.FilterLabel, f.FilterPinColor }));

    public static object ClinicReply(Clinic c, double? miles) => new
    {
        c.ClinicName,
        c.Address1,
        c.Address2,
        c.PhoneNumber,
        Distance = miles is double d ? d.ToString("0.00", CultureInfo.InvariantCulture) : "",
        Latitude = c.Latitude.ToString(CultureInfo.InvariantCulture),
        Longitude = c.Longitude.ToString(CultureInfo.InvariantCulture),
        c.OperationHours1,
        c.OperationHours2,
        c.OperationHours3,
        c.Email,
    };

    static object StoreReply(Shop s, double miles) => new
    {
        s.StoreName,
        s.StoreType,
        s.Address1,
        s.Address2,
        s.PhoneNumber,
        Distance = miles.ToString("0.00", CultureInfo.InvariantCulture),
        Latitude = s.Latitude.ToString(CultureInfo.InvariantCulture),
        Longitude = s.Longitude.ToString(CultureInfo.InvariantCulture),
        s.OperationHours1,
        s.OperationHours2,
        s.OperationHours3,
    };

    static Reply GetNearbyClinics(Req r) =>
        Nearby(r, r.Store.Data.Clinics, c => (c.Latitude, c.Longitude), (c, d) => ClinicReply(c, d));

    static Reply GetNearbyAuthorizedStores(Req r) =>
        Nearby(r, r.Store.Data.Stores, s => (s.Latitude, s.Longitude), (s, d) => StoreReply(s, d));

    /// <summary>The places within Distance miles of Lat/Lng, nearest first. No usable location: Status "0".</summary>
    static Reply Nearby<T>(Req r, IEnumerable<T> places, Func<T, (double Lat, double Lng)> where, Func<T, double, object> reply)
    {
        if (!TryNumber(r["Lat"], out var lat) || !TryNumber(r["Lng"], out var lng)) return Reply.Fail("A location (Lat, Lng) is required.");
        var radius = TryNumber(r["Distance"], out var d) && d > 0 ? d : DefaultRadiusMiles;
        return Reply.Ok(places
            .Select(p => (Place: p, Miles: Miles(lat, lng, where(p).Lat, where(p).Lng)))
            .Where(x => x.Miles <= radius)
            .OrderBy(x => x.Miles)
            .Select(x => reply(x.Place, x.Miles)));
    }

    /// <summary>Invariant number; a decimal comma (a device culture's ToString) is read too.</summary>
    static bool TryNumber(string s, out double value) =>
        double.TryParse(s.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    /// <summary>Great-circle distance in miles.</summary>
    static double Miles(double lat1, double lng1, double lat2, double lng2)
    {
        static double Rad(double deg) => deg * Math.PI / 180;
        var dLat = Rad(lat2 - lat1);
        var dLng = Rad(lng2 - lng1);
        var a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(Rad(lat1)) * Math.Cos(Rad(lat2)) * Math.Pow(Math.Sin(dLng / 2), 2);
        return 3958.8 * 2 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
    }
}
