using System.Security.Claims;
using Blazored.SessionStorage;
using Bunit;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using GardeTro.UI.Client.Shared;

namespace GardeTro.Tests;

/// <summary>
/// The app as Program starts it, on a fresh database file; its pages render through the app's
/// router with bUnit over a scope of the app's services, as in a circuit.
/// </summary>
public sealed class GardeTroApp : WebApplicationFactory<Program>
{
    static GardeTroApp() => BunitContext.DefaultWaitTimeout = TimeSpan.FromSeconds(15);

    private readonly string _database = Path.Combine(Path.GetTempPath(), $"gardetro-{Guid.NewGuid()}.db");

    protected override void ConfigureWebHost(IWebHostBuilder builder) =>
        builder.UseSetting("ConnectionStrings:GardeTro", $"Data Source={_database}");

    /// <summary>Renders the app's Routes at the url for the user (anonymous when null).</summary>
    public (BunitContext Context, IRenderedComponent<Routes> Page) Open(string url, ClaimsPrincipal user = null)
    {
        var scope = Services.CreateScope().ServiceProvider;
        ((IHostEnvironmentAuthenticationStateProvider)scope.GetRequiredService<AuthenticationStateProvider>())
            .SetAuthenticationState(Task.FromResult(new AuthenticationState(user ?? new ClaimsPrincipal(new ClaimsIdentity()))));
        var context = new BunitContext();
        context.JSInterop.Mode = JSRuntimeMode.Loose;
        context.Services.AddBlazoredSessionStorage();
        context.Services.AddSingleton(CreateClient());
        context.Services.AddSingleton(scope.GetRequiredService<AuthenticationStateProvider>());
        context.Services.AddSingleton(scope.GetRequiredService<IAuthorizationService>());
        context.Services.AddSingleton(scope.GetRequiredService<IAuthorizationPolicyProvider>());
        context.Services.AddFallbackServiceProvider(scope);
        context.Services.GetRequiredService<NavigationManager>().NavigateTo(url);
        return (context, context.Render<Routes>());
    }

    /// <summary>Posts the sign-in form; returns the response and the user in its cookie, if any.</summary>
    public async Task<(HttpResponseMessage Response, ClaimsPrincipal User)> SignInAsync(string userName, string password)
    {
        var client = CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        var response = await client.PostAsync("/account/login",
            new FormUrlEncodedContent(new Dictionary<string, string> { ["username"] = userName, ["password"] = password }));
        if (!response.Headers.TryGetValues("Set-Cookie", out var cookies))
            return (response, null);
        var ticket = Services.GetRequiredService<IOptionsMonitor<CookieAuthenticationOptions>>()
            .Get(CookieAuthenticationDefaults.AuthenticationScheme).TicketDataFormat
            .Unprotect(Uri.UnescapeDataString(cookies.First().Split(';')[0].Split('=', 2)[1]));
        return (response, ticket!.Principal);
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        SqliteConnection.ClearAllPools();
        File.Delete(_database);
    }
}
