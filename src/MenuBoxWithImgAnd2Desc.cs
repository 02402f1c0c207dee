/*
 * Renders a submenu entry: a card link with an optional inline PNG image, a bold short
 * description, a currency-and-price line and a longer description paragraph. The image is embedded
 * from raw bytes as a base64 data URI instead of being fetched by path, so the picture travels
 * inside the markup. The price arrives as ready-made text, so no number formatting happens here.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using GardeTro.Dal;

namespace GardeTro.UI.Client.Shared;

public class MenuBoxWithImgAnd2Desc : ComponentBase
{
    /// <summary>
    /// Null or empty skips the image entirely.
    /// </summary>
    [Parameter] public byte[] ItemImgBytes { get; set; }
    /// <summary>
    /// Only LocalPngSingleWebFile produces an image; any other value renders no img element even
    /// when bytes are present.
    /// </summary>
    [Parameter] public ImageFormatTypes imgFormat { get; set; }
    [Parameter] public string itemShortDesc { get; set; }
    [Parameter] public string itemCurrencySymbol { get; set; }
    [Parameter] public string itemPrice { get; set; }
    [Parameter] public string itemLongDesc { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "submenu_list");
        __builder.OpenElement(2, "div");
        __builder.AddAttribute(3, "class", "row");
        __builder.OpenElement(4, "a");
        __builder.AddAttribute(5, "href", "#");
        __builder.AddAttribute(6, "class", "menu_box");
        __builder.OpenElement(7, "div");
        __builder.AddAttribute(8, "class", "menu_wrapper");
        // All three conditions must hold, and the null check comes first so Length is never read
        // on null; for example 2,000 bytes with a different format still render no image.
        if(ItemImgBytes != null && ItemImgBytes.Length > 0 && imgFormat == ImageFormatTypes.LocalPngSingleWebFile)
        {
            __builder.OpenElement(9, "img");
            __builder.AddAttribute(10, "alt", "image");
            // Base64 turns every 3 bytes into 4 characters, so 3,000 bytes become a
            // 4,000-character src value that is rebuilt on each render; the MIME type is fixed to
            // PNG to match the format check.
            __builder.AddAttribute(11, "src", "data:image/png;base64, " + Convert.ToBase64String(ItemImgBytes));
            __builder.AddAttribute(12, "class", "img-fluid");
            __builder.CloseElement();
        }
        __builder.OpenElement(13, "b");
        __builder.AddContent(14, itemShortDesc);
        __builder.CloseElement();
        __builder.AddMarkupContent(15, "\r\n                ");
        __builder.OpenElement(16, "strong");
        __builder.AddContent(17, itemCurrencySymbol);
        __builder.AddContent(18, " ");
        // The price string is shown as given after the symbol and a space, so "$" and "4.50"
        // display as "$ 4.50".
        __builder.AddContent(19, itemPrice);
        __builder.CloseElement();
        __builder.AddMarkupContent(20, "\r\n                ");
        __builder.OpenElement(21, "p");
        __builder.AddContent(22, itemLongDesc);
        __builder.CloseElement();
        // Closes menu_wrapper, the anchor, the row and submenu_list, in reverse order of opening.
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
