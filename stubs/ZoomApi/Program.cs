// Stand-in for Zoom's REST API v2 and OAuth token server, which can't be reached from here. It
// serves the calls that ZoomApiClient and ZoomOAuthClient make, on 127.0.0.1, from a JSON data file
// read anew on each request: the app's client id and secret, a refresh token and the user it
// belongs to, users with their settings, recordings and participants keyed by meeting id.
// Usage: ZoomApi <port> <data file>
using System.Text;
using System.Text.Json.Nodes;

var dataFile = args[1];
JsonNode Data() => JsonNode.Parse(File.ReadAllText(dataFile));
var refreshToken = (string)Data()["refresh_token"];
string accessToken = null;

var app = WebApplication.Create();

app.MapPost("/oauth/token", async (HttpRequest request) =>
{
    var data = Data();
    var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{data["client_id"]}:{data["client_secret"]}"));
    var form = await request.ReadFormAsync();
    if (request.Headers.Authorization != $"Basic {credentials}" || form["grant_type"] != "refresh_token" || form["refresh_token"] != refreshToken)
    {
        return Results.Json(new { error = "invalid_grant" }, statusCode: 401);
    }

    accessToken = Guid.NewGuid().ToString("N");
    refreshToken = Guid.NewGuid().ToString("N");
    return Results.Json(new { access_token = accessToken, token_type = "bearer", refresh_token = refreshToken, expires_in = 3600 });
});

var api = app.MapGroup("/v2").AddEndpointFilter(async (context, next) =>
    accessToken != null && context.HttpContext.Request.Headers.Authorization == $"Bearer {accessToken}"
        ? await next(context)
        : Results.Json(new { code = 124, message = "Invalid access token." }, statusCode: 401));

IResult Found(JsonNode node) => node != null ? Results.Json(node) : Results.Json(new { code = 404, message = "Not found." }, statusCode: 404);
JsonNode User(string id) => Data()["users"]?[id == "me" ? (string)Data()["user_id"] : id];

api.MapGet("/users/{id}", (string id) => Found(User(id)));
api.MapGet("/users/{id}/settings", (string id) => Found(User(id)?["settings"]));
api.MapGet("/meetings/{id}/recordings", (string id) => Found(Data()["recordings"]?[id]));
api.MapGet("/past_meetings/{id}/participants", (string id) => Found(Data()["participants"]?[id]));

app.Run($"http://127.0.0.1:{args[0]}");
