// Sign-in stand-in: a plain user name and password form checked against the users table, and a
// cookie sign-in; the app's real sign-in service is not part of this project.
using System.Net;
using System.Security.Claims;
using GardeTro.Dal;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Identity;

namespace GardeTro;

public static class AccountEndpoints
{
    /// <summary>
    /// Program.cs calls this after UseAuthentication and UseAuthorization, and its cookie options
    /// send both unauthenticated and forbidden requests to the GET form mapped here.
    /// </summary>
    public static void MapAccountEndpoints(this WebApplication app)
    {
        app.MapGet("/account/login", () => LoginForm(null));
        app.MapPost("/account/login", async (HttpContext http, UserDal users) =>
        {
            var form = await http.Request.ReadFormAsync();
            // A missing username field gives null, which SqliteDb binds as NULL; UserName = NULL
            // matches no row, so user is null and the error form comes back.
            var user = users.Fetch(form["username"]);
            // Unknown names and wrong passwords share one message, and any result but Failed,
            // SuccessRehashNeeded included, signs the user in.
            if (user is null || new PasswordHasher<string>().VerifyHashedPassword(user.UserName, user.PasswordHash, form["password"])
                    == PasswordVerificationResult.Failed)
                return LoginForm("Unknown user name or wrong password.");
            // The role claim is what ClaimsPrincipal.IsInRole checks, so the Administrator rule on
            // RoleEditList depends on it. Expiration holds whole days left as text: expiry on the
            // 20th and sign-in on the 15th gives "5", and a past date gives a negative count.
            var claims = new[]
            {
                new Claim(ClaimTypes.Name, user.UserName),
                new Claim(ClaimTypes.Role, user.Role),
                new Claim(ClaimTypes.Expiration, (user.ExpiryDate.Date - DateTime.Today).Days.ToString())
            };
            await http.SignInAsync(new ClaimsPrincipal(new ClaimsIdentity(claims, CookieAuthenticationDefaults.AuthenticationScheme)));
            return Results.Redirect("/");
        });
        app.MapPost("/Account/Logout", async (HttpContext http) =>
        {
            await http.SignOutAsync();
            return Results.Redirect("/");
        });
    }

    /// <summary>
    /// The message is HTML-encoded; null, as the GET route passes, leaves out the error paragraph.
    /// </summary>
    private static IResult LoginForm(string message) => Results.Content(
        "<!DOCTYPE html><html><head><title>Log in</title></head><body><h1>Log in</h1>" +
        (message is null ? "" : $"<p style=\"color:red\">{WebUtility.HtmlEncode(message)}</p>") +
        "<form method=\"post\" action=\"/account/login\">" +
        "<p><label>User name <input name=\"username\" /></label></p>" +
        "<p><label>Password <input name=\"password\" type=\"password\" /></label></p>" +
        "<p><button type=\"submit\">Log in</button></p></form></body></html>", "text/html");
}
