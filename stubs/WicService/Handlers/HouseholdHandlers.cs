// Stand-in for the WIC web service (not available here): what the service knows of the signed-in
// family - basic family information, appointments, the family's clinic, and document uploads.
using System.Globalization;

namespace WicService;

public static class HouseholdHandlers
{
    static readonly string[] AllowedFileTypes = { "jpg", "jpeg", "png", "pdf", "doc", "docx" };
    const int MaxFileBytes = 5_000_000;
    const int MaxNoteLength = 100;

    public static void Register(Dictionary<string, Func<Req, Reply>> map)
    {
        map["GetBasicFamilyInfo"] = GetBasicFamilyInfo;
        map["GetNextAppointment"] = GetNextAppointment;
        map["GetClinicInfo"] = GetClinicInfo;
        map["getUPDDocTypes"] = GetUploadDocTypes;
        map["UploadClientDoc"] = UploadClientDoc;
    }

    static Reply GetBasicFamilyInfo(Req r)
    {
        if (r.User == null) return Reply.Expired();
        var hh = r.Store.HouseholdOf(r.User, r.Session);
        if (hh == null) return Reply.Empty();
        var clinic = r.Store.ClinicById(hh.ClinicId);
        return Reply.One(new
        {
            hh.HouseholdId,
            HouseholdHeadFirstName = hh.HeadFirstName,
            HouseholdHeadLastName = hh.HeadLastName,
            HouseholdHeadMi = hh.HeadMi,
            r.User.Email,
            DateofBirth = hh.HeadBirthDate,
            NutrEdCompleteBy = hh.NutrEdDueInDays is int days ? Store.Date(r.Store.Today.AddDays(days)) : "",
            Clinic = clinic?.ClinicName ?? "",
            ClinicAddress = clinic?.Address1 ?? "",
            ClinicAddress2 = clinic?.Address2 ?? "",
            ClinicPhoneNumber = clinic?.PhoneNumber ?? "",
        });
    }

    /// <summary>The family's appointments, coming ones first; StartTime is "M/d/yyyy h:mm:ss AM", P = past, F = future.</summary>
    static Reply GetNextAppointment(Req r)
    {
        if (r.User == null) return Reply.Expired();
        var hh = r.Store.HouseholdOf(r.User, r.Session);
        if (hh == null) return Reply.Empty();
        return Reply.Ok(hh.Appointments
            .Select(a => (Appt: a, Start: r.Store.Today.AddDays(a.DayOffset) + TimeOfDay(a.Time)))
            .OrderBy(x => x.Start < DateTime.Now)                       // coming ones first, soonest first;
            .ThenBy(x => x.Start < DateTime.Now ? -x.Start.Ticks : x.Start.Ticks)   // then past ones, latest first
            .Select(x =>
            {
                var clinic = r.Store.ClinicById(x.Appt.ClinicId);
                return (object)new
                {
                    x.Appt.ClientName,
                    x.Appt.AppointmentType,
                    StartTime = x.Start.ToString("M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture),
                    Clinic = clinic?.ClinicName ?? "",
                    ClinicSeq = int.TryParse(x.Appt.ClinicId, out var seq) ? seq : 0,
                    ClinicAddress = clinic?.Address1 ?? "",
                    ClinicAddress2 = clinic?.Address2 ?? "",
                    ClinicPhoneNumber = clinic?.PhoneNumber ?? "",
                    AppointmentDateType = x.Start < DateTime.Now ? "P" : "F",
                    x.Appt.ApptSeqId,
                    x.Appt.DocsToBring,
                    x.Appt.AppointmentMethod,
                };
            }));
    }

    static TimeSpan TimeOfDay(string time) =>
        DateTime.TryParseExact(time.Trim(), new[] { "h:mm tt", "hh:mm tt", "H:mm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var t)
            ? t.TimeOfDay : TimeSpan.FromHours(9);

    /// <summary>The family's own clinic (nothing before sign-in).</summary>
    static Reply GetClinicInfo(Req r)
    {
        if (r.User == null) return Reply.Empty();
        var hh = r.Store.HouseholdOf(r.User, r.Session);
        var clinic = hh == null ? null : r.Store.ClinicById(hh.ClinicId);
        return clinic == null ? Reply.Empty() : Reply.One(PlaceHandlers.ClinicReply(clinic, null));
    }

    static Reply GetUploadDocTypes(Req r) =>
        Reply.Ok(Store.InLanguage(r.Store.Data.UploadDocTypes, d => d.Language, r.Lang)
            .Select(d => (object)new { d.DocID, d.DocType, d.Description }));

    /// <summary>Stores the Base64 file for the family, after the app's own type, size and note rules.</summary>
    static Reply UploadClientDoc(Req r)
    {
        if (r.User == null) return Reply.Expired();
        var fileType = r["FileType"].Trim().TrimStart('.').ToLowerInvariant();
        if (!AllowedFileTypes.Contains(fileType)) return Reply.Fail($"Files of type '{fileType}' are not accepted.");
        if (!r.Store.Data.UploadDocTypes.Any(d => d.DocID == r["DocID"])) return Reply.Fail("Unknown document type.");
        if (r["Note"].Length > MaxNoteLength) return Reply.Fail($"The note may have at most {MaxNoteLength} characters.");
        byte[] bytes;
        try { bytes = Convert.FromBase64String(r["FileDoc"]); }
        catch (FormatException) { return Reply.Fail("The file is not valid Base64."); }
        if (bytes.Length == 0) return Reply.Fail("The file is empty.");
        if (bytes.Length > MaxFileBytes) return Reply.Fail("The file is larger than 5 MB.");

        var doc = new UploadedDoc
        {
            Id = r.Store.Data.UploadedDocs.Count + 1,
            Email = r.User.Email,
            HouseholdId = r.Store.HouseholdOf(r.User, r.Session)?.HouseholdId ?? "",
            DocID = r["DocID"],
            FileType = fileType,
            Note = r["Note"],
            Size = bytes.Length,
            FileDoc = r["FileDoc"],
            At = Store.Now(),
        };
        r.Store.Data.UploadedDocs.Add(doc);
        return Reply.Msg(r.Lang == "es" ? $"Recibimos su documento (n.º {doc.Id})." : $"Your document was received (no. {doc.Id}).");
    }
}
