/*
 * Builds the Blazor server app: cookie sign-in whose login and access-denied pages are both
 * /account/login, CSLA, session storage, a per-scope HttpClient aimed at the app's base URI, and
 * the SQLite DAL classes as singletons. Authentication comes before authorization, and both come
 * before the endpoints.
 */
using Blazored.SessionStorage;
using Csla.Configuration;
using GardeTro;
using GardeTro.Dal;
using GardeTro.UI.Client.Shared;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Components;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme)
    .AddCookie(options => options.LoginPath = options.AccessDeniedPath = "/account/login");
builder.Services.AddAuthorization();
builder.Services.AddCascadingAuthenticationState();
builder.Services.AddCsla();
builder.Services.AddBlazoredSessionStorage();
// Scoped because NavigationManager is scoped; its BaseUri supplies the client's base address.
builder.Services.AddScoped(services => new HttpClient { BaseAddress = new Uri(services.GetRequiredService<NavigationManager>().BaseUri) });
builder.Services.AddSingleton<SqliteDb>();
builder.Services.AddSingleton<BranchDal>();
builder.Services.AddSingleton<RoleDal>();
builder.Services.AddSingleton<UserDal>();

var app = builder.Build();

// Makes the database file from the seed script when it is missing.
app.Services.GetRequiredService<SqliteDb>();
app.UseAuthentication();
app.UseAuthorization();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapAccountEndpoints();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();

app.Run();

public partial class Program;
