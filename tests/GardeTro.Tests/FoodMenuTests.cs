using Bunit;
using Csla;
using GardeTro.Library;
using Microsoft.Extensions.DependencyInjection;

namespace GardeTro.Tests;

public class FoodMenuTests : IClassFixture<GardeTroApp>
{
    private const string Bistro = "3f2a9c1e-5b7d-4e8a-9c1f-2d6b8e4a7c01";
    private readonly GardeTroApp _app;

    public FoodMenuTests(GardeTroApp app) => _app = app;

    [Fact]
    public void BranchShowsLogoAndHeadersAndKeepsOneBranchOpen()
    {
        var (context, page) = _app.Open($"/foodmenu/{Bistro}");
        using var _ = context;
        page.WaitForAssertion(() => Assert.Contains("Starters", page.Markup));
        Assert.Equal("companies/brimetra/images/logo.png", page.Find("img.logo-img").GetAttribute("src"));
        Assert.Contains("Chef's special", page.Markup);
        Assert.DoesNotContain("Soups", page.Markup);
        Assert.DoesNotContain("Log in", page.Markup);
        context.JSInterop.VerifyInvoke("includeCss");

        Header(page, "Starters").Click();
        Assert.Contains("Garlic bread", page.Markup);
        Header(page, "Soups").Click();
        Assert.Contains("Tomato soup", page.Markup);
        Assert.Contains("$ 4.50", page.Markup);
        Assert.Contains("Sold Out !", page.Markup);

        Header(page, "Salads").Click();
        Assert.DoesNotContain("Tomato soup", page.Markup);
        Assert.StartsWith("data:image/png;base64, ", page.Find("img[alt=image]").GetAttribute("src"));

        Header(page, "Mains").Click();
        Assert.Contains("Grills", page.Markup);
        Assert.DoesNotContain("Salads", page.Markup);
    }

    [Fact]
    public void BranchWithoutLogoShowsItsName()
    {
        var (context, page) = _app.Open("/foodmenu/8c4e2b7a-1d3f-4a6e-b5c9-7e2f1a8d3b02");
        using var _ = context;
        page.WaitForAssertion(() => Assert.Equal("Harbour Cafe", page.Find("h1").TextContent));
        Assert.Empty(page.FindAll("img.logo-img"));
    }

    [Fact]
    public async Task UnknownBranchFailsItsFetch()
    {
        var portal = _app.Services.CreateScope().ServiceProvider.GetRequiredService<IDataPortal<DbConnStrByBranchGuid>>();
        var error = await Assert.ThrowsAsync<ArgumentException>(() => portal.FetchAsync(new FoodMenuArgs("no-such-branch").BranchGuid));
        Assert.Contains("not found", error.Message);
    }

    /// <summary>
    /// The header's NavLink, which holds the click handler. Its anchor nests the header's own anchor,
    /// which the HTML parser moves out to follow it.
    /// </summary>
    private static AngleSharp.Dom.IElement Header(IRenderedComponent<GardeTro.UI.Client.Shared.Routes> page, string text) =>
        page.FindAll("a.nav-link").First(a => a.TextContent.Trim() == text).PreviousElementSibling;
}
