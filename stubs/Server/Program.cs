// Stand-in for the sign-in service (POST /us/login, /ca/login) and the Brightcove video service
// (GET /services/library, reached through http_proxy) used by the Edibles app. Test stub only.
using System.Text.Json.Nodes;
using System.Xml.Linq;
using Microsoft.AspNetCore.WebUtilities;

var app = WebApplication.Create(args);
string DataFile(string name) => Path.Combine(AppContext.BaseDirectory, name);

foreach (var cc in new[] { "us", "ca" })
    app.MapPost($"/{cc}/login", async (HttpRequest req) =>
    {
        var body = await new StreamReader(req.Body).ReadToEndAsync();
        var form = QueryHelpers.ParseQuery(body.TrimStart('?'));
        string user = form.TryGetValue("Username", out var u) ? u.ToString() : "";
        string pass = form.TryGetValue("Password", out var p) ? p.ToString() : "";
        var rec = File.ReadLines(DataFile("users.txt"))
            .Where(l => l.Trim().Length > 0 && !l.TrimStart().StartsWith('#'))
            .Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
            .FirstOrDefault(f => f.Length >= 3 && f[0] == user);
        var resp = new XElement("LoginResponse");
        if (rec != null && rec[1] == pass)
            resp.Add(new XElement("Result", "true"), new XElement("BusinessNatureType", rec[2]),
                     new XElement("CountryCode", cc.ToUpperInvariant()));
        else
            resp.Add(new XElement("Result", "false"), new XElement("MessageInformation", new XElement("Message",
                new XElement("Category", "Login"),
                new XElement("Code", rec == null ? "UserNotFound" : "InvalidPassword"),
                new XElement("FriendlyMessage", rec == null
                    ? $"No account was found for user id {user}."
                    : "The password you entered is not correct."))));
        return Results.Content(resp.ToString(), "text/xml");
    });

// Absolute-form requests (GET http://api.brightcove.com/services/library?...) arrive here with Path /services/library.
app.MapGet("/services/library", (string command, string playlist_id) =>
{
    // Brightcove's Media API needs a token on every read call; this stub reads no token and
    // answers any request.
    var lists = JsonNode.Parse(File.ReadAllText(DataFile("playlists.json"))).AsObject();
    var pl = command == "find_playlist_by_id" && playlist_id != null && lists[playlist_id] is JsonObject o ? o : null;
    var result = new JsonObject
    {
        ["Id"] = playlist_id,
        ["Name"] = pl?["Name"]?.DeepClone(),
        ["Videos"] = pl?["Videos"]?.DeepClone(),
    };
    return Results.Content(result.ToJsonString(), "application/json");
});

app.Run();
