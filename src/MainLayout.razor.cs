/*
 * Layout that holds the header flag, which pages can switch off; it is turned on at
 * initialization.
 */
using Csla;
using Microsoft.AspNetCore.Components;

namespace GardeTro.UI.Client.Shared
{
    public partial class MainLayout : LayoutComponentBase
    {
        public bool IsTopMenuOn { get; set; }

        public string CompanyFilePath { get; set; } = null!;
        public string MenuFileName { get; set; } = null!;

        [Inject] ApplicationContext applicationContext { get; set; } = null!;

        protected override void OnInitialized()
        {
            IsTopMenuOn = true;
        }

        public void HeaderMenuBarOnOff(bool stateValue)
        {
            IsTopMenuOn = stateValue;
            // Rerenders the layout itself, which setting IsTopMenuOn directly would not trigger.
            StateHasChanged();
        }
    }
}
