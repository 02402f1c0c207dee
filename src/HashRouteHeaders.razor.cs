/*
 * Receives the hash-route header items to render from the parent component.
 */
using Microsoft.AspNetCore.Components;
using GardeTro.Library;

namespace GardeTro.UI.Client.Shared
{
    public partial class HashRouteHeaders
    {
        [Parameter] public HashRouteHeaderItem[] HashItemCollection { get; set; }
    }
}
