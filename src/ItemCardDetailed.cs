/*
 * Renders one menu item as a card link: an image, a bold short description, a paragraph with the
 * long description, up to two price lines and an optional sold-out label. Every value is read from
 * the single foodMenuItem parameter on each render, so the card keeps no state of its own and
 * redraws whatever the parent passes in.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;



namespace GardeTro.UI.Client.Shared;

public class ItemCardDetailed : ComponentBase
{
    /// <summary>
    /// Must be set by the parent before the first render, because every branch below reads it
    /// without a null check; a null item throws a NullReferenceException at the image condition.
    /// </summary>
    [Parameter] public Library.FoodMenuItem foodMenuItem { get; set; }

    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "a");
        __builder.AddAttribute(1, "class", "menu_box");
        // The path is used only when it is non-blank and contains a dot; for example
        // "images/a.jpg" passes, while "", "   " or "images/a" all fall through to the placeholder
        // image.
        if (!string.IsNullOrWhiteSpace(foodMenuItem.ImagePathAndFile) && foodMenuItem.ImagePathAndFile.Contains('.'))
        {
            __builder.OpenElement(2, "img");
            __builder.AddAttribute(3, "src", foodMenuItem.ImagePathAndFile);
            __builder.AddAttribute(4, "class", "img-fluid");
            __builder.CloseElement();
        }
        else
        {
            // The fallback is fixed markup, so the card keeps the same image slot and layout when
            // no usable path is given.
            __builder.AddMarkupContent(5, "<img src=\"images/no-image-available.jpg\" class=\"img-fluid\">");
        }
        __builder.OpenElement(6, "div");
        __builder.AddAttribute(7, "class", "menu_wrapper");
        __builder.OpenElement(8, "b");
        __builder.AddContent(9, foodMenuItem.MenuCardDescriptShort);
        __builder.CloseElement();
        __builder.AddMarkupContent(10, "\r\n        ");
        __builder.OpenElement(11, "p");
        __builder.AddContent(12, foodMenuItem.MenuCardDescript);
        __builder.CloseElement();
        __builder.AddMarkupContent(13, "\r\n        ");
        __builder.OpenElement(14, "div");
        __builder.AddAttribute(15, "class", "row");
        __builder.OpenElement(16, "div");
        __builder.AddAttribute(17, "class", "col-md-12 col-12");
        // Each price line appears only for an amount above zero, so zero or a negative value hides
        // it; with Price 4.50 and Price2 0 only the regular-price line shows, as label, currency
        // symbol, a space and the amount.
        if (foodMenuItem.Price > decimal.Zero)
        {
            __builder.OpenElement(18, "strong");
            __builder.AddAttribute(19, "class", "regular-price");
            __builder.OpenElement(20, "small");
            __builder.AddAttribute(21, "style", "font-weight:700");
            __builder.AddContent(22, foodMenuItem.PriceLabel);
            __builder.CloseElement();
            __builder.AddContent(23, foodMenuItem.CurrencySymbol);
            __builder.AddContent(24, " ");
            __builder.AddContent(25, foodMenuItem.Price);
            __builder.CloseElement();
        }
        if (foodMenuItem.Price2 > decimal.Zero)
        {
            __builder.OpenElement(26, "strong");
            __builder.AddAttribute(27, "class", "large-price");
            __builder.OpenElement(28, "small");
            __builder.AddAttribute(29, "style", "font-weight:700");
            __builder.AddContent(30, foodMenuItem.Price2Label);
            __builder.CloseElement();
            __builder.AddContent(31, foodMenuItem.CurrencySymbol);
            __builder.AddContent(32, " ");
            __builder.AddContent(33, foodMenuItem.Price2);
            __builder.CloseElement();
        }
        // Closes the column div first and then the row div.
        __builder.CloseElement();
        __builder.CloseElement();
        // The sold-out label is added after the price row inside menu_wrapper, so a sold-out item
        // that has prices shows both.
        if (foodMenuItem.IsSoldOut)
        {
            __builder.AddMarkupContent(34, "<label>Sold out</label>");
        }
        // Closes menu_wrapper and then the outer anchor.
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
