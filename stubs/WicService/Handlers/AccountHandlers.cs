// Stand-in for the WIC web service (not available here): sign-in, registration and e-mail
// confirmation (OTP), forgotten password / user ID, password change, and the user's EBT cards.
using System.Text.RegularExpressions;

namespace WicService;

public static class AccountHandlers
{
    // Registration errors: the app matches the English text or the code (004 Configuration).
    const string EmailInvalid = "Entered Invalid Email information.";                                   // 1000
    const string EmailExists = "Email account already exists.";                                         // 1001
    const string EbtMismatch = "The EBT Card Number entered does not match the data system.  Please contact your RALRIVEL clinic to resolve.";          // 1002
    const string ZipMismatch = "The Zip Code entered does not match the data system. Please contact your RALRIVEL clinic to resolve.";                   // 1003
    const string DobMismatch = "The Cardholder Date of Birth entered does not match the data system.  Please contact your RALRIVEL clinic to resolve."; // 1004
    const string FamilyHasCard = "This family has an EBT card. Please register with the EBT card number.";                                            // 1015
    /// <summary>Login's answer for a right password and an unconfirmed e-mail; the login page compares it with Configuration.EmailNotVerified[0].</summary>
    public const string EmailNotVerified = "Email address is not verified.";                            // 1005

    public static void Register(Dictionary<string, Func<Req, Reply>> map)
    {
        map["Login"] = Login;
        map["Signup"] = Signup;
        map["ValidateOTP"] = ValidateOTP;
        map["ResendOTP"] = ResendOTP;
        map["ValidateUser"] = ValidateUser;
        map["ChangePassword"] = ChangePassword;
        map["GetUserID"] = GetUserID;
        map["AllAccounts"] = AllAccounts;
        map["SelectAccount"] = SelectAccount;
        map["ManageAccount"] = ManageAccount;
        map["VerifyAccount"] = VerifyAccount;
        map["AddAccount"] = AddAccount;
        map["UpdateNickName"] = UpdateNickName;
    }

    static string T(Req r, string en, string es) => r.Lang == "es" ? es : en;

    static string Email(Req r) => (r["LoginEmail"] != "" ? r["LoginEmail"] : r["LoginID"]).Trim().ToLowerInvariant();

    /// <summary>The MobileUser the app reads from Login, Signup, ValidateOTP, ChangePassword and VerifyAccount.</summary>
    static object UserReply(Store store, User user, Session? session) => new
    {
        UserID = user.Email,
        UserName = user.Email,
        user.FirstName,
        user.LastName,
        user.Email,
        Token = session?.Token ?? "",
        RALRIVELAccountType = user.AccountType,
        user.ClientID,
        EBTCardNumber = CardNumberFor(store, user, session),
        RALRIVELFamilyID = user.HouseholdId ?? "",
        CardholderDate = user.BirthDate,
        AnalyticsFlag = "0",
        ActiveFlag = true,
    };

    /// <summary>
    /// A participant's active card. An enrollee has none (the app fills in a placeholder ending in
    /// 0000) until the family gets a card, which the app reads as "family information changed".
    /// </summary>
    static string CardNumberFor(Store store, User user, Session? session)
    {
        if (user.AccountType != 0)
            return session?.ActiveCard ?? user.Cards.FirstOrDefault(c => c.Verify == "1")?.EBTCard ?? "";
        return store.HouseholdById(user.HouseholdId)?.Cards.FirstOrDefault()?.EBTCard ?? "";
    }

    static object CardReply(UserCard c) => new { c.EBTCard, c.NickName, c.Verify, Defaultcard = c.Default };

    static Reply Login(Req r)
    {
        var user = r.Store.UserByEmail(Email(r));
        var loginType = r["LoginType"] == "" ? "1" : r["LoginType"];
        if (loginType is "2" or "3" or "4" or "5")
        {
            // Social sign-in: only an account registered with that sign-in service.
            if (user == null || user.LoginType.ToString() != loginType)
                return Reply.Fail(T(r, "This account is not registered. Please sign up.", "Esta cuenta no está registrada. Regístrese."));
        }
        else
        {
            if (user == null || user.PasswordHash != r["LoginPassword"])
                return Reply.Fail(T(r, "The email address or password you entered is not correct.", "El correo electrónico o la contraseña no son correctos."));
            if (!user.EmailVerified)
                return Reply.Fail(EmailNotVerified, "1005");
        }
        return Reply.One(UserReply(r.Store, user, r.Store.StartSession(user)));
    }

    static Reply Signup(Req r)
    {
        var email = Email(r);
        if (!Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")) return Reply.Fail(EmailInvalid, "1000");
        if (r.Store.UserByEmail(email) != null) return Reply.Fail(EmailExists, "1001");

        var user = new User
        {
            Email = email,
            PasswordHash = r["LoginPassword"],
            LoginType = int.TryParse(r["LoginType"], out var lt) && lt is >= 1 and <= 5 ? lt : 1,
            ZipCode = r["ZipCode"],
            BirthDate = r["BirthDate"],
            ClientID = (900000000 + r.Store.Data.Users.Count + 1).ToString(),
        };

        if (Store.Digits(r["EBTCard"]) is { Length: > 0 } cardNumber)
        {
            var found = r.Store.FindCard(cardNumber);
            if (found == null) return Reply.Fail(EbtMismatch, "1002");
            if (!Store.SameZip(found.Household.ZipCode, r["ZipCode"])) return Reply.Fail(ZipMismatch, "1003");
            if (!Store.SameDate(found.Card.HolderBirthDate, r["BirthDate"])) return Reply.Fail(DobMismatch, "1004");
            user.AccountType = 1;
            user.HouseholdId = found.Household.HouseholdId;
            user.Cards.Add(new UserCard { EBTCard = cardNumber, NickName = r["NickName"], Verify = "1", Default = "1" });
            SetNames(user, found.Household);
        }
        else if (r["FamilyID"].Trim() is { Length: > 0 } familyId)
        {
            var hh = r.Store.HouseholdById(familyId);
            if (hh == null) return Reply.Fail(EbtMismatch, "1002");
            if (hh.Cards.Count > 0) return Reply.Fail(FamilyHasCard, "1015");
            if (!Store.SameZip(hh.ZipCode, r["ZipCode"])) return Reply.Fail(ZipMismatch, "1003");
            if (!Store.SameDate(hh.HeadBirthDate, r["BirthDate"])) return Reply.Fail(DobMismatch, "1004");
            user.AccountType = 0;
            user.HouseholdId = hh.HouseholdId;
            SetNames(user, hh);
        }
        else return Reply.Fail(EbtMismatch, "1002");

        // An app account confirms its e-mail with a code; a social sign-in account is confirmed already.
        user.EmailVerified = user.LoginType != 1;
        if (!user.EmailVerified) r.Store.NewOtp(user);
        r.Store.Data.Users.Add(user);
        return Reply.One(UserReply(r.Store, user, r.Store.StartSession(user)));
    }

    static void SetNames(User user, Household hh)
    {
        user.FirstName = hh.HeadFirstName;
        user.LastName = hh.HeadLastName;
    }

    static Reply ValidateOTP(Req r)
    {
        var user = r.Store.UserByEmail(Email(r));
        if (user == null || user.Otp == "" || user.Otp != r["OtpCode"].Trim())
            return Reply.Fail("Please enter valid Confirmation Code details");
        user.EmailVerified = true;
        user.Otp = "";
        return Reply.One(UserReply(r.Store, user, r.Store.StartSession(user)));
    }

    static Reply ResendOTP(Req r)
    {
        var user = r.Store.UserByEmail(Email(r));
        if (user == null) return Reply.Fail("Unknown email address.");
        r.Store.NewOtp(user);
        return Reply.Msg(T(r, $"A new confirmation code was sent to {user.Email}.", $"Se envió un nuevo código de confirmación a {user.Email}."));
    }

    /// <summary>A user owning the card (an enrollee: the Family ID), with the ZIP code and birth date they registered.</summary>
    static bool Owns(User u, Req r) =>
        (u.Cards.Any(c => c.EBTCard == Store.Digits(r["EBTCard"])) || (u.AccountType == 0 && u.HouseholdId == Store.Digits(r["EBTCard"])))
        && Store.SameZip(u.ZipCode, r["ZipCode"])
        && Store.SameDate(u.BirthDate, r["BirthDate"]);

    /// <summary>
    /// Forgot password, step 1: the app sends the e-mail and one detail it asked for (card, ZIP
    /// code or birth date; the others empty). Every detail sent must match, one at least: a
    /// one-time reset token; else "0".
    /// </summary>
    static Reply ValidateUser(Req r)
    {
        var user = r.Store.UserByEmail(Email(r));
        string card = Store.Digits(r["EBTCard"]), zip = r["ZipCode"].Trim(), birth = r["BirthDate"].Trim();
        var matches = user != null && (card != "" || zip != "" || birth != "")
            && (card == "" || user.Cards.Any(c => c.EBTCard == card) || (user.AccountType == 0 && user.HouseholdId == card))
            && (zip == "" || Store.SameZip(user.ZipCode, zip))
            && (birth == "" || Store.SameDate(user.BirthDate, birth));
        return Reply.Msg(matches ? r.Store.IssueResetToken(user!) : "0");
    }

    /// <summary>Forgot user ID: card + ZIP + birth date give the e-mail; no match gives "0".</summary>
    static Reply GetUserID(Req r)
    {
        var user = r.Store.Data.Users.FirstOrDefault(u => Owns(u, r));
        return Reply.Msg(user?.Email ?? "0");
    }

    /// <summary>With a reset token (forgot password) or a session token (signed in; OldPassword checked when sent).</summary>
    static Reply ChangePassword(Req r)
    {
        if (r["NewPassword"] == "") return Reply.Fail("A new password is required.");
        var user = r.User;
        var viaReset = false;
        if (user == null && r["Token"] != "")
        {
            user = r.Store.TakeResetToken(r["Token"]);
            viaReset = true;
        }
        if (user == null) return Reply.Expired();
        if (!viaReset && r["OldPassword"] != "" && r["OldPassword"] != user.PasswordHash)
            return Reply.Fail(T(r, "The current password is not correct.", "La contraseña actual no es correcta."));
        user.PasswordHash = r["NewPassword"];
        return Reply.One(UserReply(r.Store, user, r.Session));
    }

    static Reply AllAccounts(Req r) =>
        r.User == null ? Reply.Expired() : Reply.Ok(r.User.Cards.Select(CardReply));

    static UserCard? UsersCard(Req r) => r.User?.Cards.FirstOrDefault(c => c.EBTCard == Store.Digits(r["EBTCard"]));

    /// <summary>Makes a verified card of the user the session's active card.</summary>
    static Reply SelectAccount(Req r)
    {
        if (r.User == null) return Reply.Expired();
        var card = UsersCard(r);
        if (card == null || card.Verify != "1") return Reply.Empty();
        r.Session!.ActiveCard = card.EBTCard;
        return Reply.One(CardReply(card));
    }

    /// <summary>Remove = "1" drops the card; AddDefault = "1" makes a verified card the default.</summary>
    static Reply ManageAccount(Req r)
    {
        var user = r.User;
        if (user == null) return Reply.Expired();
        var card = UsersCard(r);
        if (card == null) return Reply.Empty();
        if (r["Remove"] == "1")
        {
            user.Cards.Remove(card);
            if (r.Session!.ActiveCard == card.EBTCard) r.Session.ActiveCard = Store.DefaultCard(user)?.EBTCard;
        }
        else if (r["AddDefault"] == "1")
        {
            if (card.Verify != "1") return Reply.Empty();
            foreach (var c in user.Cards) c.Default = c == card ? "1" : "0";
            r.Session!.ActiveCard = card.EBTCard;
        }
        return Reply.One(new { card.EBTCard, Remove = r["Remove"], AddDefault = r["AddDefault"] });
    }

    /// <summary>Checks a card against the family records: null when it matches, else the error reply.</summary>
    static Reply? CheckCard(Req r, out CardRef? found)
    {
        found = r.Store.FindCard(r["EBTCard"]);
        if (found == null) return Reply.Fail(EbtMismatch, "1002");
        if (!Store.SameZip(found.Household.ZipCode, r["ZipCode"])) return Reply.Fail(ZipMismatch, "1003");
        if (!Store.SameDate(found.Card.HolderBirthDate, r["BirthDate"])) return Reply.Fail(DobMismatch, "1004");
        return null;
    }

    /// <summary>Adds a checked card to the user (default when the user has none); an enrollee of that family becomes a participant.</summary>
    static UserCard Attach(User user, CardRef found, string nickName)
    {
        var card = user.Cards.FirstOrDefault(c => c.EBTCard == found.Card.EBTCard);
        if (card == null)
        {
            card = new UserCard { EBTCard = found.Card.EBTCard, NickName = nickName };
            user.Cards.Add(card);
        }
        card.Verify = "1";
        if (Store.DefaultCard(user) == null) card.Default = "1";
        if (user.AccountType == 0 && (user.HouseholdId == null || user.HouseholdId == found.Household.HouseholdId))
            user.AccountType = 1;
        user.HouseholdId ??= found.Household.HouseholdId;
        return card;
    }

    /// <summary>Verifies a card of the user (or adds it, replacing OldEBTCard) when ZIP and birth date match.</summary>
    static Reply VerifyAccount(Req r)
    {
        var user = r.User;
        if (user == null) return Reply.Expired();
        if (CheckCard(r, out var found) is { } error) return error;
        var old = Store.Digits(r["OldEBTCard"]);
        var replaced = user.Cards.FirstOrDefault(c => c.EBTCard == old && old != found!.Card.EBTCard);
        var card = Attach(user, found!, replaced?.NickName ?? "");
        if (replaced != null)
        {
            card.Default = replaced.Default == "1" ? "1" : card.Default;
            user.Cards.Remove(replaced);
        }
        if (r.Session!.ActiveCard == null || r.Session.ActiveCard == old) r.Session.ActiveCard = card.EBTCard;
        return Reply.One(UserReply(r.Store, user, r.Session));
    }

    static Reply AddAccount(Req r)
    {
        var user = r.User;
        if (user == null) return Reply.Expired();
        if (CheckCard(r, out var found) is { } error) return error;
        if (user.Cards.Any(c => c.EBTCard == found!.Card.EBTCard))
            return Reply.Fail(T(r, "This EBT card is already on your account.", "Esta tarjeta EBT ya está en su cuenta."));
        var card = Attach(user, found!, r["NickName"]);
        r.Session!.ActiveCard ??= card.EBTCard;
        return Reply.One(new { card.EBTCard, ZipCode = r["ZipCode"], BirthDate = r["BirthDate"], card.NickName });
    }

    static Reply UpdateNickName(Req r)
    {
        if (r.User == null) return Reply.Expired();
        var card = UsersCard(r);
        if (card == null) return Reply.Fail("This EBT card is not on your account.");
        card.NickName = r["NickName"].Trim();
        return Reply.Msg(T(r, "The nickname was saved.", "Se guardó el apodo."));
    }
}
