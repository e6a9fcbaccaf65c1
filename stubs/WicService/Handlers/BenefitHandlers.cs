// Stand-in for the WIC web service (not available here): benefits of the session's active EBT card
// per month (months counted from the load day), and the UPC catalogue with its submissions.
using System.Globalization;

namespace WicService;

public static class BenefitHandlers
{
    public static void Register(Dictionary<string, Func<Req, Reply>> map)
    {
        map["GetCurrentBenefits"] = GetCurrentBenefits;
        map["GetFutureBenefitList"] = GetFutureBenefitList;
        map["GetFutureBenefits"] = GetFutureBenefits;
        map["UPCLookup"] = UPCLookup;
        map["UPCLookupStatus"] = UPCLookupStatus;
        map["GetUPCCategories"] = GetUPCCategories;
        map["UPCSubmit"] = UPCSubmit;
    }

    /// <summary>The card a request looks at: its EBTCard when that is a verified card of the user, else the session's active card.</summary>
    static Card? ActiveCard(Req r)
    {
        var asked = Store.Digits(r["EBTCard"]);
        var number = r.User!.Cards.Any(c => c.EBTCard == asked && c.Verify == "1") ? asked : r.Session!.ActiveCard;
        return number == null ? null : r.Store.FindCard(number)?.Card;
    }

    static List<BenefitItem> ItemsFor(Card? card, int offset) =>
        card?.Benefits.Where(b => b.MonthOffset == offset).SelectMany(b => b.Items).ToList() ?? new();

    static string Num(decimal d) => d.ToString("0.##", CultureInfo.InvariantCulture);

    /// <summary>Two decimals on the wire, as text ("0.00", "2.50"), the form the app's zero-balance test looks for
    /// (a JSON number would lose its trailing zeros when the app re-serializes the reply).</summary>
    static string TwoPlaces(decimal d) => d.ToString("0.00", CultureInfo.InvariantCulture);

    static object BenefitReply(Store store, int offset, BenefitItem b)
    {
        var start = store.MonthStart(offset);
        return new
        {
            IssueYear = start.Year.ToString(CultureInfo.InvariantCulture),
            IssueMonth = start.Month.ToString(CultureInfo.InvariantCulture),
            b.CategoryCode,
            b.SubCategoryCode,
            b.FoodPackageSize,
            b.FoodDescription,
            b.FoodShoppingListDescription,
            BenefitStartDate = Store.Date(start),
            BenefitEndDate = Store.Date(start.AddMonths(1).AddDays(-1)),
            IssuedQuantity = Num(b.Issued),
            RemainingQuantity = TwoPlaces(offset > 0 ? b.Issued : b.Remaining ?? b.Issued),
            IconImage = $"benefit_{b.CategoryCode}.png",
            b.CapCheckFlag,
            OnStoreAPL = "1",
            OnAPL = "1",
            Source = "0",
        };
    }

    static Reply Month(Req r, int offset)
    {
        if (r.User == null) return Reply.Expired();
        return Reply.Ok(ItemsFor(ActiveCard(r), offset).Select(b => BenefitReply(r.Store, offset, b)));
    }

    static Reply GetCurrentBenefits(Req r) => Month(r, 0);

    /// <summary>The months after this one that hold benefits for the card.</summary>
    static Reply GetFutureBenefitList(Req r)
    {
        if (r.User == null) return Reply.Expired();
        var card = ActiveCard(r);
        var offsets = card?.Benefits.Where(b => b.MonthOffset > 0 && b.Items.Count > 0).Select(b => b.MonthOffset).Distinct().Order() ?? Enumerable.Empty<int>();
        return Reply.Ok(offsets.Select(o =>
        {
            var start = r.Store.MonthStart(o);
            return (object)new
            {
                IssueYear = start.Year.ToString(CultureInfo.InvariantCulture),
                IssueMonth = start.Month.ToString(CultureInfo.InvariantCulture),
                BenefitStartDate = Store.Date(start),
                BenefitEndDate = Store.Date(start.AddMonths(1).AddDays(-1)),
            };
        }));
    }

    /// <summary>The chosen month (IssueYear + IssueMonth, else BenefitStartDate; next month when neither is sent).</summary>
    static Reply GetFutureBenefits(Req r)
    {
        var offset = 1;
        if (int.TryParse(r["IssueYear"], out var y) && int.TryParse(r["IssueMonth"], out var m))
            offset = r.Store.MonthOffset(y, m);
        else if (DateTime.TryParseExact(r["BenefitStartDate"].Split(' ')[0], new[] { "MM/dd/yyyy", "M/d/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d))
            offset = r.Store.MonthOffset(d.Year, d.Month);
        return Month(r, offset);
    }

    static string UpcKey(string upc) => Store.Digits(upc).TrimStart('0');

    /// <summary>
    /// Not approved: no items. Approved but the family has no such benefit: one item without a
    /// BenefitStartDate. Approved with a benefit: this month's benefit of that category.
    /// </summary>
    static Reply UPCLookup(Req r)
    {
        if (r.User == null) return Reply.Expired();
        var key = UpcKey(r["UPC"]);
        var item = r.Store.Data.UpcCatalog.FirstOrDefault(u => key != "" && UpcKey(u.UPC) == key);
        if (item == null) return Reply.Empty();
        var benefit = ItemsFor(ActiveCard(r), 0).FirstOrDefault(b => b.CategoryCode == item.CategoryCode
            && (b.SubCategoryCode == item.SubCategoryCode || b.SubCategoryCode == "000" || item.SubCategoryCode == "000"));
        if (benefit != null) return Reply.One(BenefitReply(r.Store, 0, benefit));
        return Reply.One(new
        {
            item.CategoryCode,
            item.SubCategoryCode,
            FoodDescription = item.Description,
            FoodShoppingListDescription = item.Description,
            IssuedQuantity = "0",
            RemainingQuantity = TwoPlaces(0),
            IconImage = $"benefit_{item.CategoryCode}.png",
            CapCheckFlag = "N",
            OnAPL = "1",
            Source = "0",
        });
    }

    /// <summary>0 never submitted, 1 under review, 2 approved, 3 rejected.</summary>
    static Reply UPCLookupStatus(Req r)
    {
        if (r.User == null) return Reply.Expired();
        var key = UpcKey(r["UPC"]);
        var sub = r.Store.Data.UpcSubmissions.LastOrDefault(s => UpcKey(s.UPC) == key);
        return Reply.One(new { UPCStatus = (sub?.Status ?? 0).ToString(CultureInfo.InvariantCulture) });
    }

    static Reply GetUPCCategories(Req r) =>
        Reply.Ok(Store.InLanguage(r.Store.Data.UpcCategories, c => c.Language, r.Lang)
            .Select(c => (object)new { c.CategoryID, c.Description }));

    /// <summary>Stores a not-approved UPC (with its category, description and photos) as under review.</summary>
    static Reply UPCSubmit(Req r)
    {
        if (r.User == null) return Reply.Expired();
        var key = UpcKey(r["UPC"]);
        if (key == "") return Reply.Fail("A UPC is required.");
        if (r.Store.Data.UpcCatalog.Any(u => UpcKey(u.UPC) == key)) return Reply.Fail("This UPC is already approved.");
        if (r.Store.Data.UpcSubmissions.Any(s => UpcKey(s.UPC) == key && s.Status == 1)) return Reply.Fail("This UPC is already under review.");
        r.Store.Data.UpcSubmissions.Add(new UpcSubmission
        {
            UPC = Store.Digits(r["UPC"]),
            Status = 1,
            SubmittedBy = r.User.Email,
            SubmittedAt = Store.Now(),
            Fields = r.Values.Where(kv => kv.Key is not ("Token" or "APIToken" or "UPC")).ToDictionary(kv => kv.Key, kv => kv.Value),
        });
        return Reply.Msg(r.Lang == "es" ? "Gracias. El UPC se envió para revisión." : "Thank you. The UPC was submitted for review.");
    }
}
