using Bunit;
using GardeTro.Dal;
using GardeTro.Library;
using GardeTro.UI.Client.Shared;

namespace GardeTro.Tests;

public class ComponentTests : BunitContext
{
    private static readonly byte[] Png = [0x89, 0x50, 0x4E, 0x47];

    [Fact]
    public void ItemCardDetailedShowsImageOrPlaceholderPricesAboveZeroAndSoldOut()
    {
        var item = new FoodMenuItem { ImagePathAndFile = "images/soup.jpg", MenuCardDescriptShort = "Soup", Price = 0, Price2 = 5, Price2Label = "Bowl", CurrencySymbol = "$" };
        var card = Render<ItemCardDetailed>(p => p.Add(c => c.foodMenuItem, item));
        Assert.Equal("images/soup.jpg", card.Find("img").GetAttribute("src"));
        Assert.Empty(card.FindAll(".regular-price"));
        Assert.Equal("Bowl$ 5", card.Find(".large-price").TextContent);
        Assert.Empty(card.FindAll("label"));

        item.ImagePathAndFile = "soup";
        item.IsSoldOut = true;
        card = Render<ItemCardDetailed>(p => p.Add(c => c.foodMenuItem, item));
        Assert.Equal("images/no-image-available.jpg", card.Find("img").GetAttribute("src"));
        Assert.Equal("Sold out", card.Find("label").TextContent);
    }

    [Fact]
    public void MenuBoxesShowTheImageOnlyForLocalPngBytes()
    {
        var open = Render<MenuBoxWithImgAndDesc>(p => p.Add(c => c.ItemImgBytes, Png)
            .Add(c => c.imgFormat, ImageFormatTypes.LocalPngSingleWebFile).Add(c => c.itemShortDesc, "Soups").Add(c => c.isExpand, true));
        Assert.Equal("menu_wrapper active_box", open.Find("div").ClassName);
        Assert.Equal("data:image/png;base64, iVBORw==", open.Find("img").GetAttribute("src"));

        var other = Render<MenuBoxWithImgAnd2Desc>(p => p.Add(c => c.ItemImgBytes, Png)
            .Add(c => c.imgFormat, ImageFormatTypes.None).Add(c => c.itemShortDesc, "Soup").Add(c => c.itemCurrencySymbol, "$").Add(c => c.itemPrice, "4.50"));
        Assert.Empty(other.FindAll("img"));
        Assert.Equal("$ 4.50", other.Find("strong").TextContent);

        var empty = Render<MenuBoxWithImgAnd2Desc>(p => p.Add(c => c.ItemImgBytes, []).Add(c => c.imgFormat, ImageFormatTypes.LocalPngSingleWebFile));
        Assert.Empty(empty.FindAll("img"));
    }

    [Fact]
    public void MenuBoxHeaderOnlyShowsTheHeaderText()
    {
        var box = Render<MenuBoxHeaderOnly>(p => p.Add(c => c.itemShortDesc, "Drinks"));
        Assert.Equal("Drinks", box.Find("b.headerText_only").TextContent);
    }

    [Fact]
    public void MenuItemDisplayHighlightsTheSelectedEntry()
    {
        var selected = Render<MenuItemDisplay>(p => p.Add(c => c.currentMenuCardId, 4).Add(c => c.selectedMenuCardId, 4));
        Assert.Contains("lightgreen", selected.Find("td").GetAttribute("style"));
        var other = Render<MenuItemDisplay>(p => p.Add(c => c.currentMenuCardId, 4).Add(c => c.selectedMenuCardId, 5));
        Assert.Equal("border:none", other.Find("td").GetAttribute("style"));
    }

    [Theory]
    [InlineData(true, false, "images/plus.png")]
    [InlineData(true, true, "images/minus.png")]
    [InlineData(false, true, "images/dot.png")]
    public void MenuItemSymbolShowsPlusMinusOrDot(bool isSubmenu, bool hasExpand, string image)
    {
        var symbol = Render<MenuItemSymbol>(p => p.Add(c => c.isSubmenu, isSubmenu).Add(c => c.hasExpand, hasExpand));
        Assert.Equal(image, symbol.Find("img").GetAttribute("src"));
    }

    [Fact]
    public void HashRouteHeadersCutTitlesAndMarkTheActiveOne()
    {
        var headers = Render<HashRouteHeaders>(p => p.Add(c => c.HashItemCollection,
        [
            new HashRouteHeaderItem { SectionHashTag = "#starters", SectionTitle = "Starters and small plates", IsActive = true },
            new HashRouteHeaderItem { SectionHashTag = "#mains", SectionTitle = "Mains" }
        ]));
        var links = headers.FindAll("a");
        Assert.Equal(("Starters a", "active"), (links[0].TextContent, links[0].ClassName));
        Assert.Equal(("Mains", ""), (links[1].TextContent, links[1].ClassName));
    }
}
