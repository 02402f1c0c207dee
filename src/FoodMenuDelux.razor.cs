/*
 * Shows a branch's food menu as a routed page, with the layout's top menu hidden. On
 * initialization it builds route arguments from the optional start segment, hides the layout
 * header, subscribes to navigation changes and asks JavaScript to include the branch's CSS. Each
 * parameter set reloads the branch settings, caching them in the CSLA context and session storage
 * the first time. It then downloads two JSON menu arrays named by the comma-separated menu
 * setting. After a render where both arrays exist, a JavaScript init runs once, and again after
 * each location change.
 */
using Csla;
using Microsoft.AspNetCore.Components;
using Blazored.SessionStorage;
using GardeTro.Library;
using Microsoft.JSInterop;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace GardeTro.UI.Client.Shared
{
    [Route("/foodmenudelux/")]
    [Route("/foodmenudelux/{start}")]
    public partial class FoodMenuDelux : IDisposable
    {
        [Parameter] public string? Start { get; set; }
        FoodMenuArgs _foodMenuArgs = null!;
        /// <summary>
        /// Set back to true by OnLocationChanged so the init script reruns after navigation, and
        /// cleared once the script has run.
        /// </summary>
        bool _firstRender = true;
        [Inject] IJSRuntime JSRuntime { get; set; } = null!;
        [Inject] ISessionStorageService sessionStorage { get; set; } = null!;
        [Inject] HttpClient Http { get; set; } = null!;
        [Inject] IDataPortal<DbConnStrByBranchGuid> dbconnPortal { get; set; } = null!;
        [Inject] IDataPortal<BranchInfo> biPortal { get; set; } = null!;
        [CascadingParameter] public MainLayout mainLayout { get; set; } = null!;
        BranchInfo branchInfo = null!;
        [Inject] ApplicationContext applicationContext { get; set; } = null!;
        FoodMenuItem[]? foodMenus;
        FoodMenuItem[]? ourspecialfoodmenus;
        string companyPath = null!;
        string menuName = null!;
        [Inject] private NavigationManager NavigationManager { get; set; } = null!;

        protected override async Task OnInitializedAsync()
        {
            _foodMenuArgs = new(Start);
            mainLayout.IsTopMenuOn = false;// will hide webpage top heading body
            // Besides setting the flag, this calls StateHasChanged on the layout so the header is
            // removed from the screen.
            mainLayout.HeaderMenuBarOnOff(false);
            NavigationManager.LocationChanged += OnLocationChanged;
            await JSRuntime.InvokeAsync<object>("includeCss", _foodMenuArgs.BranchGuid);
        }

        public void Dispose()
        {
            // Removes the handler added in OnInitializedAsync so the NavigationManager no longer
            // holds this component.
            NavigationManager.LocationChanged -= OnLocationChanged;
        }

        private void OnLocationChanged(object sender, Microsoft.AspNetCore.Components.Routing.LocationChangedEventArgs e)
        {
            _firstRender = true;
        }

        protected override async Task OnParametersSetAsync()
        {
            // Must run first because it sets companyPath and menuName, which the fetches below
            // use.
            await LoadSiteData();

            // Clearing both arrays keeps OnAfterRenderAsync from running the init against the
            // previous menus while the new ones load.
            foodMenus = null;
            ourspecialfoodmenus = null;
            try
            {
                // For example, "a.json,b.json" loads a.json as the main menu and b.json as the
                // specials.
                string[] menuFiles = menuName.Split(',');

                foodMenus = await Http.GetFromJsonAsync<FoodMenuItem[]>(companyPath + "json/" + menuFiles[0]);
                ourspecialfoodmenus = await Http.GetFromJsonAsync<FoodMenuItem[]>(companyPath + "json/" + menuFiles[1]);
            }
            catch
            {
                // After any failure at least one array is still null, so the init script stays
                // skipped.
                StateHasChanged();
            }
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Requires both menus, so the script runs only after both downloads succeeded.
            if (_firstRender && foodMenus is not null && ourspecialfoodmenus is not null)
            {
                await JSRuntime.InvokeVoidAsync("myFunctionInit");
                _firstRender = false;
            }
        }


        async Task LoadSiteData()
        {
            // Rebuilt on each parameter set because Start can change between navigations.
            _foodMenuArgs = new(Start);
            var dbConnStr = await dbconnPortal.FetchAsync(_foodMenuArgs.BranchGuid);
            // The BranchGuid key gates every Add below, so values from the first branch loaded
            // into this context are kept for later calls.
            if (!applicationContext.ClientContext.Contains("BranchGuid"))
            {
                applicationContext.ClientContext.Add("BranchGuid", dbConnStr.BranchIdGuid);
                applicationContext.ClientContext.Add("VarBase", dbConnStr.VarBase);
                applicationContext.ClientContext.Add("VarCat", dbConnStr.VarCat);
                applicationContext.ClientContext.Add("VarPrivate", dbConnStr.VarPrivate);
                applicationContext.ClientContext.Add("VarToken", dbConnStr.VarToken);
                applicationContext.ClientContext.Add("CompanyFilePath", dbConnStr.CompanyFilePath);
                applicationContext.ClientContext.Add("MenuFileName", dbConnStr.MenuFileName);
                applicationContext.LocalContext.Add("CompanyFilePath", dbConnStr.CompanyFilePath);
                await sessionStorage.SetItemAsync("MenuFileName", dbConnStr.MenuFileName);
                await sessionStorage.SetItemAsync("CompanyFilePath", dbConnStr.CompanyFilePath);
                await sessionStorage.SetItemAsync("BranchGuid", dbConnStr.BranchIdGuid);
            }

            companyPath = applicationContext.ClientContext.GetValueOrNull("CompanyFilePath")!.ToString()!;
            menuName = applicationContext.ClientContext.GetValueOrNull("MenuFileName")!.ToString()!;

            branchInfo = await biPortal.FetchAsync();
        }
    }
}
