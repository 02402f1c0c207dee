/*
 * Renders a single table cell with the short description, set in bold on a light green background
 * when this item's card id equals the selected card id. Only the td is emitted, so the parent has
 * to place it inside a table row.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace GardeTro.UI.Client.Shared;

public class MenuItemDisplay : ComponentBase
{
    [Parameter] public string itemShortDesc { get; set; }

    [Parameter] public int currentMenuCardId { get; set; }

    [Parameter] public int selectedMenuCardId { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Both ids default to 0, so when neither parameter is set the cell is drawn as selected.
        if (currentMenuCardId == selectedMenuCardId)
        {
            __builder.OpenElement(0, "td");
            __builder.AddAttribute(1, "width", "200");
            __builder.AddAttribute(2, "style", "border:none; background-color:lightgreen; font-weight:700");
            __builder.AddContent(3, itemShortDesc);
            __builder.CloseElement();
        }
        else
        {
            __builder.OpenElement(4, "td");
            __builder.AddAttribute(5, "width", "200");
            __builder.AddAttribute(6, "style", "border:none");
            __builder.AddContent(7, itemShortDesc);
            __builder.CloseElement();
        }
    }
}
