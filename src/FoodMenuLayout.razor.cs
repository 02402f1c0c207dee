using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;

namespace GardeTro.UI.Client.Shared
{
    public partial class FoodMenuLayout
    {
        /// <summary>
        /// Passed to FoodMenu as Start; nothing here sets it.
        /// </summary>
        public String branchguidstr { get; set; }
        protected override void OnInitialized()
        {
        }
    }
}
