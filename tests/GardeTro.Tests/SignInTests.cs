using System.Net;
using System.Security.Claims;
using Bunit;

namespace GardeTro.Tests;

public class SignInTests : IClassFixture<GardeTroApp>
{
    private readonly GardeTroApp _app;

    public SignInTests(GardeTroApp app) => _app = app;

    [Fact]
    public async Task SignInGivesTheClaimsAndTheGreenTopRow()
    {
        var (response, user) = await _app.SignInAsync("admin", "admin-pass");
        Assert.Equal("/", response.Headers.Location!.OriginalString);
        Assert.Equal("admin", user.Identity!.Name);
        Assert.True(user.IsInRole("Administrator"));
        Assert.Equal("60", user.FindFirst(ClaimTypes.Expiration)!.Value);

        var (context, page) = _app.Open("/", user);
        using var _ = context;
        var row = page.Find(".top-row div");
        Assert.Equal("background-color:green; color:white", row.GetAttribute("style"));
        Assert.Contains("Hello, admin -Expiry:60 days", row.TextContent);
        Assert.NotNull(page.Find(".sidebar a[href='roles/']"));
        Assert.Equal("/Account/Logout", page.Find(".top-row form").GetAttribute("action"));
    }

    [Fact]
    public async Task WrongPasswordShowsTheFormAgainWithoutCookie()
    {
        var (response, user) = await _app.SignInAsync("admin", "wrong");
        Assert.Null(user);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Contains("Unknown user name or wrong password.", await response.Content.ReadAsStringAsync());
    }

    [Theory]
    [InlineData("11", "background-color:orange; color:black", "days")]
    [InlineData("7", "background-color:red; color:white", "day(s)")]
    public void TopRowColourFollowsTheDaysLeft(string days, string style, string unit)
    {
        var user = new ClaimsPrincipal(new ClaimsIdentity(
            [new Claim(ClaimTypes.Name, "waiter"), new Claim(ClaimTypes.Expiration, days)], "Cookies"));
        var (context, page) = _app.Open("/", user);
        using var _ = context;
        Assert.Equal(style, page.Find(".top-row div").GetAttribute("style"));
        Assert.Contains($"-Expiry:{days} {unit}", page.Find(".top-row div").TextContent);
    }

    [Fact]
    public async Task LogoutSignsOutAndGoesHome()
    {
        var response = await _app.CreateClient(new() { AllowAutoRedirect = false }).PostAsync("/Account/Logout", null);
        Assert.Equal("/", response.Headers.Location!.OriginalString);
        Assert.Contains(response.Headers.GetValues("Set-Cookie"), c => c.StartsWith(".AspNetCore.Cookies=;"));
    }
}
