/*
 * Wraps an ItemCard in an anchor that links to HashRouteTag. It passes the image path and short
 * description through under ItemCard's own parameter names.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;



namespace GardeTro.UI.Client.Shared;

public class MainMenuItem : ComponentBase
{
    [Parameter] public string itemImgFullname { get; set; }
    [Parameter] public string itemShortDesc { get; set; }

    /// <summary>
    /// Passed unchanged as the anchor's href.
    /// </summary>
    [Parameter] public string HashRouteTag { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "a");
        __builder.AddAttribute(1, "href", HashRouteTag);
        __builder.AddAttribute(2, "class", "menudelux_list menu_box");
        // The attribute names given to ItemCard must match its parameter names exactly; Blazor
        // throws at render time for a name with no matching parameter.
        __builder.OpenComponent<ItemCard>(3);
        __builder.AddAttribute(4, "ImgNameWithPath", itemImgFullname);
        __builder.AddAttribute(5, "ItemDesc", itemShortDesc);
        __builder.CloseComponent();
        __builder.CloseElement();
    }
}
