// Stand-in for the WIC web service (not available here): broadcast messages per language,
// configuration values (sparams), grouped resource links, and issue reports.
namespace WicService;

public static class ContentHandlers
{
    const int PageSize = 20;
    const int MaxIssueNote = 300;

    public static void Register(Dictionary<string, Func<Req, Reply>> map)
    {
        map["GetBroadcastMsgs"] = GetBroadcastMsgs;
        map["GetSParamValue"] = GetSParamValue;
        map["GetResourceLinks"] = GetResourceLinks;
        map["GetIssuesTypes"] = GetIssuesTypes;
        map["ReportIssueSubmit"] = ReportIssueSubmit;
    }

    /// <summary>Messages for everyone, plus the family's own once signed in; Page counts from 1.</summary>
    static Reply GetBroadcastMsgs(Req r)
    {
        var household = r.User == null ? null : r.Store.HouseholdOf(r.User, r.Session)?.HouseholdId;
        var page = int.TryParse(r["Page"], out var p) && p > 1 ? p : 1;
        return Reply.Ok(r.Store.Data.BroadcastMessages
            .Where(m => m.Language == r.Lang && (m.HouseholdId == null || m.HouseholdId == household))
            .Skip((page - 1) * PageSize).Take(PageSize)
            .Select(m => (object)new { m.MessageID, m.Message }));
    }

    /// <summary>ParamName is an exact name, or a prefix when it ends with "%" (MobileApp%, Analytics%, PublicKey%).</summary>
    static Reply GetSParamValue(Req r)
    {
        var name = r["ParamName"].Trim();
        Func<SParam, bool> match = name.EndsWith('%')
            ? s => s.SParamName.StartsWith(name.TrimEnd('%'), StringComparison.OrdinalIgnoreCase)
            : s => string.Equals(s.SParamName, name, StringComparison.OrdinalIgnoreCase);
        return Reply.Ok(r.Store.Data.SParams.Where(match).Select(s => (object)new { s.SParamName, s.SParamValue }));
    }

    /// <summary>Groups of the language by SortOrder, each with the links for the device (ResourceType 1 iOS, 2 Android; none = all).</summary>
    static Reply GetResourceLinks(Req r)
    {
        var device = r["ResourceType"];
        return Reply.Ok(Store.InLanguage(r.Store.Data.ResourceGroups, g => g.Language, r.Lang)
            .OrderBy(g => g.SortOrder)
            .Select(g => (object)new
            {
                g.Id,
                g.Description,
                g.SortOrder,
                Links = g.Links
                    .Where(l => l.ResourceType == "" || device == "" || l.ResourceType == device)
                    .OrderBy(l => l.SortOrder)
                    .Select(l => new { l.Id, l.Description, l.Link, l.SortOrder }),
            }));
    }

    /// <summary>Issue types of the language; LoginStatus "1" (signed in) or "0" picks the types meant for it.</summary>
    static Reply GetIssuesTypes(Req r) =>
        Reply.Ok(Store.InLanguage(r.Store.Data.IssueTypes, t => t.Language, r.Lang)
            .Where(t => t.LoginStatus == null || r["LoginStatus"] == "" || t.LoginStatus == r["LoginStatus"])
            .OrderBy(t => t.IssueSortOrder)
            .Select(t => (object)new { t.IssueID, t.IssueType, t.IssueDescription, t.IssueSortOrder }));

    /// <summary>Stores the report (type, login, card, device, note, screenshot) and answers with its number.</summary>
    static Reply ReportIssueSubmit(Req r)
    {
        var note = r["Note"].Trim();
        if (note == "") return Reply.Fail("Please describe the issue.");
        if (note.Length > MaxIssueNote) return Reply.Fail($"The note may have at most {MaxIssueNote} characters.");
        if (!r.Store.Data.IssueTypes.Any(t => t.IssueID.ToString() == r["IssueTypeId"])) return Reply.Fail("Unknown issue type.");
        var issue = new Issue
        {
            Id = r.Store.Data.Issues.Count + 1,
            At = Store.Now(),
            Fields = r.Values.Where(kv => kv.Key != "APIToken").ToDictionary(kv => kv.Key, kv => kv.Value),
        };
        r.Store.Data.Issues.Add(issue);
        return Reply.Msg(r.Lang == "es" ? $"Gracias. Su reporte n.º {issue.Id} fue enviado." : $"Thank you. Your report no. {issue.Id} was submitted.");
    }
}
