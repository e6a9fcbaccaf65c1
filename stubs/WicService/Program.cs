// Stand-in for the WIC web service (not available here): the app POSTs its flat JSON parameters
// to ApplicationBaseURL + methodName and reads {"Status":"1"|"0"|"401","ServiceResponse":[...]}.
// This program binds to 127.0.0.1 only, loads a data file and answers every method from it.
//   dotnet run --project stubs/WicService -- --urls http://127.0.0.1:5080 [--data path/to/data.json]
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using WicService;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning).AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);

// Only the command line decides the address and the data file (an ASPNETCORE_URLS of the machine does not).
var commandLine = new ConfigurationBuilder().AddCommandLine(args).Build();
var urls = commandLine["urls"] ?? "http://127.0.0.1:5080";
foreach (var url in urls.Split(';', StringSplitOptions.RemoveEmptyEntries))
{
    if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || uri.Host != "127.0.0.1")
    {
        Console.Error.WriteLine($"WicService binds to 127.0.0.1 only; refusing --urls {url}");
        return 2;
    }
}
builder.WebHost.UseUrls(urls);

var dataPath = commandLine["data"] ?? Path.Combine(AppContext.BaseDirectory, "data.json");
var store = Store.Load(dataPath);
Console.WriteLine($"WicService: data {Path.GetFullPath(dataPath)}, {store.Data.Users.Count} users, today {Store.Date(store.Today)}");

// Method name (exact casing, as the app sends it) -> handler.
var handlers = new Dictionary<string, Func<Req, Reply>>(StringComparer.Ordinal);
AccountHandlers.Register(handlers);
HouseholdHandlers.Register(handlers);
BenefitHandlers.Register(handlers);
PlaceHandlers.Register(handlers);
ContentHandlers.Register(handlers);
LessonHandlers.Register(handlers);

// Property names as written (no camelCase); accents and '+' left readable (the body is JSON, not HTML).
var wire = new JsonSerializerOptions { PropertyNamingPolicy = null, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
var pretty = new JsonSerializerOptions(wire) { WriteIndented = true };

var app = builder.Build();
// Every call as received (method and values, APIToken included), for testers: GET /_calls.
var calls = new List<object>();

app.MapPost("/{method}", async (string method, HttpRequest http) =>
{
    if (!handlers.TryGetValue(method, out var handler)) return Results.NotFound();

    Dictionary<string, string> values;
    try { values = await ReadValues(http); }
    catch (JsonException) { return Results.BadRequest("The body must be a JSON object of flat values."); }

    Reply reply;
    lock (store)
    {
        calls.Add(new { Method = method, Values = values });
        // A Token the server never issued (or that expired) ends the call here; an empty Token is
        // a caller that is not signed in, and each handler decides whether that is allowed.
        var token = values.GetValueOrDefault("Token", "");
        reply = token != "" && !store.IsKnownToken(token)
            ? Reply.Expired()
            : handler(new Req(store, method, values));
    }
    Console.WriteLine($"{DateTime.Now:HH:mm:ss} {method} -> {reply.Status} ({reply.Items.Count})");
    return Results.Text(JsonSerializer.Serialize(new { reply.Status, ServiceResponse = reply.Items }, wire), "application/json", Encoding.UTF8);
});

// For testers: the whole in-memory state (users with their OTP codes, submissions, uploaded files ...).
app.MapGet("/_data", () =>
{
    lock (store)
        return Results.Text(JsonSerializer.Serialize(new { Today = Store.Date(store.Today), store.Sessions, store.Data }, pretty), "application/json", Encoding.UTF8);
});

app.MapGet("/_calls", () =>
{
    lock (store)
        return Results.Text(JsonSerializer.Serialize(calls, pretty), "application/json", Encoding.UTF8);
});

// The Facebook profile address the app reads after an OAuth redirect (FacebookAccessTokenURL + token).
// It describes a profile made from the token (id: the token's hash; e-mail <id>@facebook.example) and signs nobody in.
app.MapGet("/FacebookProfile", (string? access_token) =>
{
    var id = Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(access_token ?? "")))[..16].ToLowerInvariant();
    return Results.Json(new { id, name = "Facebook user", email = id + "@facebook.example", first_name = "Facebook", last_name = "User" }, wire);
});

app.Run();
return 0;

static async Task<Dictionary<string, string>> ReadValues(HttpRequest http)
{
    var body = await new StreamReader(http.Body).ReadToEndAsync();
    var values = new Dictionary<string, string>(StringComparer.Ordinal);
    if (string.IsNullOrWhiteSpace(body)) return values;
    using var doc = JsonDocument.Parse(body);
    if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new JsonException("not an object");
    foreach (var p in doc.RootElement.EnumerateObject())
        values[p.Name] = p.Value.ValueKind switch
        {
            JsonValueKind.String => p.Value.GetString() ?? "",
            JsonValueKind.Null or JsonValueKind.Undefined => "",
            _ => p.Value.GetRawText(),
        };
    return values;
}
