/*
 * Renders a nav-link anchor holding only the bold short description inside a menu_wrapper div,
 * with no image, price or link target.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;



namespace GardeTro.UI.Client.Shared;

public class MenuBoxHeaderOnly : ComponentBase
{
    [Parameter] public string itemShortDesc { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "a");
        __builder.AddAttribute(1, "class", "nav-link");
        __builder.OpenElement(2, "div");
        __builder.AddAttribute(3, "class", "menu_wrapper");
        __builder.OpenElement(4, "b");
        // Unlike the image box variants, which use a plain b element, the bold text here carries
        // the headerText_only class.
        __builder.AddAttribute(5, "class", "headerText_only");
        __builder.AddContent(6, itemShortDesc);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
