/*
 * Renders one slider entry: an item div holding an anchor to HashRouteTag that wraps an ItemCard,
 * with the image path and short description forwarded under ItemCard's own parameter names.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace GardeTro.UI.Client.Shared;

public class SliderItem : ComponentBase
{
    [Parameter] public string itemImgFullname { get; set; }
    [Parameter] public string itemShortDesc { get; set; }

    /// <summary>
    /// Left unset by the parent, as on the single product page, it is null and the anchor gets a
    /// null href.
    /// </summary>
    [Parameter] public string HashRouteTag { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "item");
        __builder.OpenElement(2, "a");
        __builder.AddAttribute(3, "href", HashRouteTag);
        __builder.OpenComponent<ItemCard>(4);
        __builder.AddAttribute(5, "ImgNameWithPath", itemImgFullname);
        __builder.AddAttribute(6, "ItemDesc", itemShortDesc);
        __builder.CloseComponent();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
