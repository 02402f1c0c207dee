/*
 * Renders one borderless table cell with a marker icon: plus for a collapsed submenu, minus for an
 * expanded one, and a smaller dot for anything that is not a submenu.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace GardeTro.UI.Client.Shared;

public class MenuItemSymbol : ComponentBase
{
    [Parameter] public bool hasExpand { get; set; }
    [Parameter] public bool isSubmenu { get; set; }
    
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // hasExpand only counts when isSubmenu is true; a non-submenu shows the dot whatever
        // hasExpand holds.
        if (isSubmenu == true && hasExpand == false)
        {
            __builder.AddMarkupContent(0, "<td style=\"border:none\"><img src=\"images/plus.png\" width=\"10\"></td>");
        }
        else if (isSubmenu == true && hasExpand == true)
        {
            __builder.AddMarkupContent(1, "<td style=\"border:none\"><img src=\"images/minus.png\" width=\"10\"></td>");
        }
        else
        {
            __builder.AddMarkupContent(2, "<td style=\"border:none\"><img src=\"images/dot.png\" width=\"5\"></td>");
        }
    }
}
