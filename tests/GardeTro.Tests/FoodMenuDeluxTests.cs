using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace GardeTro.Tests;

public class FoodMenuDeluxTests : IClassFixture<GardeTroApp>
{
    private readonly GardeTroApp _app;

    public FoodMenuDeluxTests(GardeTroApp app) => _app = app;

    [Fact]
    public void ShowsSpecialsAndMenuFromTheBranchFiles()
    {
        var (context, page) = _app.Open("/foodmenudelux/3f2a9c1e-5b7d-4e8a-9c1f-2d6b8e4a7c01");
        using var _ = context;
        page.WaitForAssertion(() => Assert.Contains("Today's Specials", page.Markup));
        var slides = page.FindAll(".MS-content .item");
        Assert.Equal(4, slides.Count);
        Assert.Contains("Milkshake", slides[1].TextContent);
        Assert.Equal("companies/brimetra/images/menu/8.jpg", slides[1].QuerySelector("img")!.GetAttribute("src"));
        var menu = page.FindAll(".menudelux_list a.menu_box");
        Assert.Equal(4, menu.Count);
        Assert.Equal("images/no-image-available.jpg", menu[2].QuerySelector("img")!.GetAttribute("src"));
        Assert.Equal("\"menu.json,specials.json\"",
            context.JSInterop.Invocations["sessionStorage.setItem"].Single(i => (string)i.Arguments[0]! == "MenuFileName").Arguments[1]);
        page.WaitForAssertion(() => context.JSInterop.VerifyInvoke("myFunctionInit"));
    }

    [Fact]
    public async Task BranchWithOneMenuFileKeepsTheLoadingView()
    {
        var (context, page) = _app.Open("/foodmenudelux/8c4e2b7a-1d3f-4a6e-b5c9-7e2f1a8d3b02");
        using var _ = context;
        page.WaitForAssertion(() => Assert.Equal(3, context.JSInterop.Invocations["sessionStorage.setItem"].Count));
        await Task.Delay(500);
        Assert.Equal("images/loading.gif", page.Find(".loading_body img").GetAttribute("src"));
        context.JSInterop.VerifyNotInvoke("myFunctionInit");
    }

    [Fact]
    public void SingleProductStartsTheSliderAndStopsItOnLeaving()
    {
        var (context, page) = _app.Open("/single_product");
        using var _ = context;
        Assert.Equal(5, page.FindAll(".MS-content .item").Count);
        page.WaitForAssertion(() => context.JSInterop.VerifyInvoke("myFunctionInit"));
        context.Services.GetRequiredService<NavigationManager>().NavigateTo("/");
        page.WaitForAssertion(() => context.JSInterop.VerifyInvoke("myFunctionClean"));
    }
}
