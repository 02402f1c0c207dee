/*
 * Receives an item's image path and description from its parent component.
 */
using Microsoft.AspNetCore.Components;

namespace GardeTro.UI.Client.Shared
{
    public partial class ItemCard
    {
        [Parameter] public string ImgNameWithPath { get; set; }
        [Parameter] public string ItemDesc { get; set; }
    }
}
