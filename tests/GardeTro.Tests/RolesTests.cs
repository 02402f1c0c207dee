using Bunit;
using Csla;
using GardeTro.Library.Admin;
using GardeTro.UI.Client.Shared;
using Microsoft.Extensions.DependencyInjection;

namespace GardeTro.Tests;

public class RolesTests : IClassFixture<GardeTroApp>
{
    private readonly GardeTroApp _app;

    public RolesTests(GardeTroApp app) => _app = app;

    [Fact]
    public async Task AdministratorAddsEditsAndRemovesRoles()
    {
        var (context, page) = _app.Open("/roles/", (await _app.SignInAsync("admin", "admin-pass")).User);
        using var _ = context;
        page.WaitForAssertion(() => Assert.Equal(3, page.FindAll("tbody tr").Count));

        Link(page, "Add role").Click();
        page.Find("tbody tr input").Change("Sous chef");
        page.Find("tbody tr select").Change("2");
        Link(page, "Confirm").Click();
        page.WaitForAssertion(() => Assert.Equal(4, page.FindAll("tbody tr").Count));
        var added = page.FindAll("tbody tr").Single(r => r.TextContent.Contains("Sous chef"));
        Assert.True(int.Parse(added.QuerySelector("td")!.TextContent) > 0);

        Link(Row(page, "Host"), "Edit").Click();
        page.Find("tbody tr input").Change("Greeter");
        Link(page, "Confirm").Click();
        page.WaitForAssertion(() => Assert.NotNull(Row(page, "Greeter")));

        Link(Row(page, "Greeter"), "Edit").Click();
        page.Find("tbody tr input").Change("Doorman");
        Link(page, "Cancel").Click();
        Assert.Empty(page.FindAll("tbody tr input"));
        Assert.NotNull(Row(page, "Greeter"));

        Link(Row(page, "Floor manager"), "Remove").Click();
        Link(page, "Confirm").Click();
        page.WaitForAssertion(() => Assert.Equal(3, page.FindAll("tbody tr").Count));

        var stored = await _app.Services.CreateScope().ServiceProvider.GetRequiredService<IDataPortal<RoleEditList>>().FetchAsync("admin");
        Assert.Equal(new[] { "Head chef", "Greeter", "Sous chef" }, stored.Select(r => r.RoleName));
        Assert.Equal((2, 200), (stored[2].RoleType, stored[2].RoleRank));
    }

    [Fact]
    public async Task RoleWithoutTypeIsNotSavedAndTheErrorShows()
    {
        var (context, page) = _app.Open("/roles/", (await _app.SignInAsync("admin", "admin-pass")).User);
        using var _ = context;
        page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll("tbody tr")));
        var rows = page.FindAll("tbody tr").Count;

        Link(page, "Add role").Click();
        page.Find("tbody tr input").Change("Runner");
        Link(page, "Confirm").Click();
        page.WaitForAssertion(() => Assert.Contains("FOREIGN KEY", page.Find("p.text-danger").TextContent));
        Assert.Equal(rows, page.FindAll("tbody tr").Count);
    }

    [Fact]
    public async Task PageIsRefusedWithoutTheAdministratorRole()
    {
        var (context, page) = _app.Open("/roles/", (await _app.SignInAsync("waiter", "waiter-pass")).User);
        using var _ = context;
        page.WaitForAssertion(() => Assert.Contains("You are not allowed to see this page.", page.Markup));
        Assert.Empty(page.FindAll("table"));

        var response = await _app.CreateClient(new() { AllowAutoRedirect = false }).GetAsync("/roles/");
        Assert.StartsWith("/account/login", response.Headers.Location!.AbsolutePath);
    }

    private static AngleSharp.Dom.IElement Row(IRenderedComponent<Routes> page, string name) =>
        page.FindAll("tbody tr").SingleOrDefault(r => r.Children[1].TextContent == name);

    private static AngleSharp.Dom.IElement Link(IRenderedComponent<Routes> page, string text) => Link(page.Find("table").ParentElement!, text);

    private static AngleSharp.Dom.IElement Link(AngleSharp.Dom.IElement scope, string text) =>
        scope.QuerySelectorAll("a").First(a => a.TextContent == text);
}
