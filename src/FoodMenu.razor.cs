/*
 * Blazor page that shows a branch's food menu, chosen by the optional start route segment. On
 * initialization it hides the layout's top menu and calls the includeCss JavaScript function with
 * the branch GUID. Each time parameters are set, it stores the branch's connection variables in
 * the CSLA client context, then fetches branch info and loads the menu list into the view model.
 * Header clicks collapse the other submenus and toggle the clicked one.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Csla;
using GardeTro.Library;
using Csla.Blazor;

namespace GardeTro.UI.Client.Shared
{
    [Route("/foodmenu/")]
    [Route("/foodmenu/{start}")]
    public partial class FoodMenu : ComponentBase
    {
        [Inject] private IJSRuntime JSRuntime { get; set; }
        [CascadingParameter] public MainLayout mainLayout { get; set; }
        [Inject] ApplicationContext applicationContext { get; set; }
        [Inject] private ViewModel<FoodMenuList> vm { get; set; }
        [Inject] private IDataPortal<FoodMenuList> fmlPortal { get; set; }
        [Inject] private IDataPortal<BranchInfo> biPortal { get; set; }
        [Inject] private IDataPortal<DbConnStrByBranchGuid> dbconnPortal { get; set; }

        [Parameter] public String Start { get; set; }

        private FoodMenuArgs _foodMenuArgs;

        private BranchInfo branchInfo;

        private bool collapseNavMenu = true;
        /// <summary>
        /// Null means no class, so the menu shows; toggling back restores "collapse".
        /// </summary>
        private String NavMenuCssClass
        {
            get
            {
                if (collapseNavMenu == false)
                {
                    return null;
                }
                return "collapse";
            }
        }

        private void ToggleNavMenu()
        {
            collapseNavMenu = !collapseNavMenu;
        }

        private void FoodMenu_MenuHeaderClick(FoodMenuInfo fmInfo)
        {
            bool status = fmInfo.HasExpand;

            // All is used only to visit every item: the predicate always returns true, so the scan
            // never stops early.
            vm.Model.All(c =>
            {
                // Items that are the clicked card or its parent are skipped, so the open path
                // stays expanded.
                if (c.IsSubmenu && (c.MenuCardId != fmInfo.MenuCardId && c.MenuCardId != fmInfo.ParentMenuCardId))
                {
                    c.HasExpand = false;
                }
                return true;
            });
            fmInfo.HasExpand = status;
            // Submenus flip their state, for example false becomes true; any other header always
            // ends collapsed.
            fmInfo.HasExpand = fmInfo.IsSubmenu
               ? (fmInfo.HasExpand == false)
               : false;

            StateHasChanged();
        }



        protected override async void OnInitialized()
        {

            this._foodMenuArgs = new FoodMenuArgs(Start);
            mainLayout.IsTopMenuOn = false;
            mainLayout.HeaderMenuBarOnOff(false);

            await JSRuntime.InvokeAsync<object>("includeCss", this._foodMenuArgs.BranchGuid);
        }

        protected override async void OnAfterRender(bool firstRender)
        {

        }



        protected override async Task OnParametersSetAsync()
        {
            await LoadSiteData();
            branchInfo = await biPortal.FetchAsync();
            await vm.RefreshAsync(() => this.fmlPortal.FetchAsync());
            StateHasChanged();
        }

        private async Task LoadSiteData()
        {
            // Rebuilt from Start on every parameter change, so a new route segment selects a new
            // branch.
            _foodMenuArgs = new FoodMenuArgs(Start);
            // DBConnStrByBranch Variables
            var data = await dbconnPortal.FetchAsync(this._foodMenuArgs.BranchGuid);
            // Only the first fetch writes these keys, and the guard keeps Add from running again
            // for keys already present.
            if (applicationContext.ClientContext.Contains("BranchGuid") == false)
            {
                applicationContext.ClientContext.Add("BranchGuid", data.BranchIdGuid);
                applicationContext.ClientContext.Add("VarBase", data.VarBase);
                applicationContext.ClientContext.Add("VarCat", data.VarCat);
                applicationContext.ClientContext.Add("VarPrivate", data.VarPrivate);
                applicationContext.ClientContext.Add("VarToken", data.VarToken);
            }          
        }
    }
}
