/*
 * Renders a nav-link anchor holding an optional inline PNG image and a bold short description, and
 * isExpand decides whether the wrapper div also carries the active_box class. The two branches
 * build the same content but use separate sequence numbers, so Blazor's diff treats a change of
 * isExpand as replacing the div rather than patching its class.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using GardeTro.Dal;

namespace GardeTro.UI.Client.Shared;

public class MenuBoxWithImgAndDesc : ComponentBase
{
    [Parameter] public byte[] ItemImgBytes { get; set; }
    [Parameter] public ImageFormatTypes imgFormat { get; set; }
    [Parameter] public string itemShortDesc { get; set; }

    /// <summary>
    /// True marks this box as the expanded one; the default false renders the plain wrapper.
    /// </summary>
    [Parameter] public bool isExpand { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "a");
        __builder.AddAttribute(1, "class", "nav-link");
        if(isExpand == true)
        {
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "menu_wrapper active_box");
            // Same image rule as in the collapsed branch: bytes must be non-null and non-empty and
            // the format must be LocalPngSingleWebFile.
            if(ItemImgBytes != null && ItemImgBytes.Length > 0 && imgFormat == ImageFormatTypes.LocalPngSingleWebFile)
            {
                __builder.OpenElement(4, "img");
                __builder.AddAttribute(5, "alt", "image");
                // Each render encodes the whole byte array again (4 characters per 3 bytes), so a
                // large image costs string work on every re-render.
                __builder.AddAttribute(6, "src", "data:image/png;base64, " + Convert.ToBase64String(ItemImgBytes));
                __builder.AddAttribute(7, "class", "img-fluid");
                __builder.CloseElement();
            }
            __builder.OpenElement(8, "b");
            __builder.AddContent(9, itemShortDesc);
            __builder.CloseElement();
            __builder.CloseElement();
        }
        else
        {
            // Sequence numbers 10 to 17 differ from 2 to 9 above, which lets the diff tell the two
            // branches apart.
            __builder.OpenElement(10, "div");
            __builder.AddAttribute(11, "class", "menu_wrapper");
            if(ItemImgBytes != null && ItemImgBytes.Length > 0 && imgFormat == ImageFormatTypes.LocalPngSingleWebFile)
            {
                __builder.OpenElement(12, "img");
                __builder.AddAttribute(13, "alt", "image");
                __builder.AddAttribute(14, "src", "data:image/png;base64, " + Convert.ToBase64String(ItemImgBytes));
                __builder.AddAttribute(15, "class", "img-fluid");
                __builder.CloseElement();
            }
            __builder.OpenElement(16, "b");
            __builder.AddContent(17, itemShortDesc);
            __builder.CloseElement();
            __builder.CloseElement();
        }
        // Closes the anchor opened at the top, shared by both branches.
        __builder.CloseElement();
    }
}
