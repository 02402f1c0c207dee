/*
 * Shows the current user's roles in a table built by hand on a CSLA view model, and lets the user
 * add, edit or remove one role inline. OnInitializedAsync fills the role-type cache that each type
 * dropdown reads, and OnParametersSetAsync fetches the list for the signed-in user's name. The
 * addingRole, itemSelectedForDeletion and itemSelectedForEdit fields decide which row shows inputs
 * and Confirm/Cancel links; each selection method clears the other modes first. Every confirm
 * handler changes the model and then calls SaveAndRefresh, which saves, fetches again and
 * re-renders.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GardeTro.Library;
using GardeTro.Library.Admin;
using Csla;
using Csla.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using GardeTro.UI.Client.Shared;

namespace GardeTro.UI.Client.Pages
{
  /// <summary>
  /// Served at /roles/ and limited by CSLA to users allowed to edit a RoleEditList.
  /// </summary>
  [Route("/roles/")]
  [Csla.Blazor.HasPermission(Csla.Rules.AuthorizationActions.EditObject, typeof(RoleEditList))]
  public class Roles : ComponentBase
  {
    [Inject]
    private ViewModel<RoleEditList> vm { get; set; }

    [Inject]
    private IChildDataPortal<RoleEdit> rePortal { get; set; }

    [Inject]
    private IDataPortal<RoleTypeList> rtlPortal { get; set; }

    [Inject]
    private IDataPortal<RoleEditList> relPortal { get; set; }

    [Inject]
    private ApplicationContext applicationContext { get; set; }

    private bool addingRole = false;
    /// <summary>
    /// Both selection fields hold a RoleId, and -1 means no row is selected; EditCancelled treats
    /// any value above -1 as an active edit.
    /// </summary>
    private int itemSelectedForDeletion = -1;
    private int itemSelectedForEdit = -1;
    /// <summary>
    /// The unsaved child made by AddRole; it is only rendered while addingRole is true, and
    /// accepting adds it to vm.Model.
    /// </summary>
    private RoleEdit newRole;

    /// <summary>
    /// Sequence numbers are fixed per call site, and each helper call is wrapped in a region so the
    /// helper can number its own frames from 0.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      builder.AddMarkupContent(0, "<h1>Roles</h1>\r\n\r\n");
      builder.OpenElement(1, "p");
      builder.AddAttribute(2, "class", "text-danger");
      builder.AddContent(3, vm.ViewModelErrorText);
      builder.CloseElement();
      // Model stays null until the fetch in OnParametersSetAsync finishes, so only the heading,
      // any error text and a loading line render until then.
      if (vm.Model == null)
      {
        builder.AddMarkupContent(4, "<p>Loading...</p>");
        return;
      }

      // The Add role link appears only for users who pass the CSLA CreateObject policy for
      // RoleEditList.
      builder.OpenComponent<AuthorizeView>(5);
      builder.AddAttribute(6, "Policy",
        CslaPolicy.GetPolicy(Csla.Rules.AuthorizationActions.CreateObject, typeof(RoleEditList)));
      builder.AddAttribute(7, "ChildContent", (RenderFragment<AuthenticationState>)(context => content =>
      {
        content.OpenElement(0, "p");
        content.OpenRegion(1);
        RenderLink(content, null, AddRole, "Add role");
        content.CloseRegion();
        content.CloseElement();
      }));
      builder.CloseComponent();

      builder.OpenElement(8, "table");
      builder.AddAttribute(9, "class", "table");
      builder.AddMarkupContent(10,
        "<thead><tr><th>Id</th>\r\n        <th>Name</th>\r\n        <th>Type</th>\r\n        <th>Rank</th>\r\n        <th></th></tr></thead>\r\n    ");
      builder.OpenElement(11, "tbody");
      // The new-role row is drawn above the existing rows.
      if (addingRole)
      {
        builder.OpenRegion(12);
        RenderNewRoleRow(builder);
        builder.CloseRegion();
      }
      foreach (var item in vm.Model)
      {
        builder.OpenRegion(13);
        RenderRoleRow(builder, item);
        builder.CloseRegion();
      }
      builder.CloseElement();
      builder.CloseElement();
    }

    /// <summary>
    /// The Id cell reads "new" and the rank is shown as plain text; only the name and the type can
    /// be entered.
    /// </summary>
    private void RenderNewRoleRow(RenderTreeBuilder builder)
    {
      builder.OpenElement(0, "tr");
      builder.AddMarkupContent(1, "<td>new</td>");
      builder.OpenElement(2, "td");
      builder.OpenComponent<TextInput>(3);
      builder.AddAttribute(4, "Property", vm.GetPropertyInfo(() => newRole.RoleName));
      builder.CloseComponent();
      builder.CloseElement();
      builder.OpenElement(5, "td");
      builder.OpenRegion(6);
      RenderRoleTypeSelect(builder, newRole, null, null);
      builder.CloseRegion();
      builder.CloseElement();
      builder.OpenElement(7, "td");
      builder.AddContent(8, newRole.RoleRank);
      builder.CloseElement();
      builder.OpenRegion(9);
      RenderConfirmCancel(builder, "alert-warning", AddAccepted, AddCancelled);
      builder.CloseRegion();
      builder.CloseElement();
    }

    private void RenderRoleRow(RenderTreeBuilder builder, RoleEdit item)
    {
      // If one id is selected for both deleting and editing, deleting wins, because editing
      // requires not deleting.
      var deleting = item.RoleId == itemSelectedForDeletion;
      var editing = !deleting && item.RoleId == itemSelectedForEdit;

      builder.OpenElement(0, "tr");
      builder.OpenElement(1, "td");
      builder.AddContent(2, item.RoleId);
      builder.CloseElement();

      builder.OpenElement(3, "td");
      if (editing)
      {
        builder.OpenComponent<TextInput>(4);
        builder.AddAttribute(5, "Property", vm.GetPropertyInfo(() => item.RoleName));
        builder.CloseComponent();
      }
      else
      {
        builder.AddContent(6, item.RoleName);
      }
      builder.CloseElement();

      builder.OpenElement(7, "td");
      builder.OpenRegion(8);
      // Rows being edited or deleted get contenteditable=false on the select, and all other rows
      // get disabled, so only those rows can change the type.
      if (deleting || editing)
        RenderRoleTypeSelect(builder, item, "contenteditable", "false");
      else
        RenderRoleTypeSelect(builder, item, "disabled", "disabled");
      builder.CloseRegion();
      builder.CloseElement();

      builder.OpenElement(9, "td");
      builder.AddContent(10, item.RoleRank);
      builder.CloseElement();

      if (deleting)
      {
        builder.OpenRegion(11);
        RenderConfirmCancel(builder, "alert-danger",
          () => Delete(item.RoleId),
          () => { itemSelectedForDeletion = -1; });
        builder.CloseRegion();
      }
      else if (editing)
      {
        builder.OpenRegion(12);
        RenderConfirmCancel(builder, "alert-warning", EditAccepted, EditCancelled);
        builder.CloseRegion();
      }
      else
      {
        builder.OpenElement(13, "td");
        builder.OpenRegion(14);
        RenderLink(builder, null, () => SelectForEdit(item.RoleId), "Edit");
        builder.CloseRegion();
        builder.AddMarkupContent(15, "<span> | </span>");
        builder.OpenRegion(16);
        RenderLink(builder, null, () => SelectForDelete(item.RoleId), "Remove");
        builder.CloseRegion();
        builder.CloseElement();
      }
      builder.CloseElement();
    }

    /// <summary>
    /// Two-way binds the select to role.RoleType with a value attribute and an onchange int binder.
    /// The options come from the cache filled in OnInitializedAsync. A null lockAttribute, as on
    /// the new row, adds no extra attribute.
    /// </summary>
    private void RenderRoleTypeSelect(RenderTreeBuilder builder, RoleEdit role, string lockAttribute, string lockValue)
    {
      builder.OpenElement(0, "select");
      if (lockAttribute != null)
        builder.AddAttribute(1, lockAttribute, lockValue);
      builder.AddAttribute(2, "value", BindConverter.FormatValue(role.RoleType));
      builder.AddAttribute(3, "onchange",
        EventCallback.Factory.CreateBinder(this, (int value) => role.RoleType = value, role.RoleType));
      // Marks "value" as the attribute the onchange binder updates, so the renderer keeps the DOM
      // value in step with role.RoleType.
      builder.SetUpdatesAttributeName("value");
      foreach (var roleType in RoleTypeList.GetCachedList())
      {
        builder.OpenElement(4, "option");
        builder.AddAttribute(5, "value", roleType.Key);
        builder.AddContent(6, roleType.Value);
        builder.CloseElement();
      }
      builder.CloseElement();
    }

    /// <summary>
    /// Emits one table cell with a Confirm link, styled with confirmClass, and an unstyled Cancel
    /// link.
    /// </summary>
    private void RenderConfirmCancel(RenderTreeBuilder builder, string confirmClass, Action onConfirm, Action onCancel)
    {
      builder.OpenElement(0, "td");
      builder.OpenRegion(1);
      RenderLink(builder, confirmClass, onConfirm, "Confirm");
      builder.CloseRegion();
      builder.AddMarkupContent(2, "<span> | </span>");
      builder.OpenRegion(3);
      RenderLink(builder, null, onCancel, "Cancel");
      builder.CloseRegion();
      builder.CloseElement();
    }

    /// <summary>
    /// The javascript void href keeps the anchor from navigating, and the EventCallback tied to
    /// this component re-renders it after onClick runs.
    /// </summary>
    private void RenderLink(RenderTreeBuilder builder, string cssClass, Action onClick, string text)
    {
      builder.OpenElement(0, "a");
      if (cssClass != null)
        builder.AddAttribute(1, "class", cssClass);
      builder.AddAttribute(2, "href", "javascript: void(0);");
      builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
      builder.AddContent(4, text);
      builder.CloseElement();
    }

    protected override async Task OnInitializedAsync()
    {
      await RoleTypeList.CacheListAsync(rtlPortal);
    }

    /// <summary>
    /// Runs each time parameters are set and fetches the list for the current user's identity name.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
      await vm.RefreshAsync(async () =>
                              await relPortal.FetchAsync(applicationContext.User.Identity.Name));
    }

    /// <summary>
    /// Clears any pending delete and undoes any open edit before making the new child, so only one
    /// row is in a mode at a time.
    /// </summary>
    private void AddRole()
    {
      itemSelectedForDeletion = -1;
      EditCancelled();
      newRole = rePortal.CreateChild(200, applicationContext.User.Identity.Name);
      addingRole = true;
    }

    /// <summary>
    /// The row is hidden first and newRole is added to the model, so the following save includes
    /// it.
    /// </summary>
    private async void AddAccepted()
    {
      addingRole = false;
      vm.Model.Add(newRole);
      await SaveAndRefresh();
    }

    private void AddCancelled()
    {
      addingRole = false;
      newRole = null;
    }

    /// <summary>
    /// Any earlier edit is undone before BeginEdit, so each BeginEdit stays paired with one
    /// ApplyEdit or CancelEdit. BeginEdit takes the snapshot that EditCancelled restores.
    /// </summary>
    private void SelectForEdit(int id)
    {
      addingRole = false;
      EditCancelled();
      itemSelectedForDeletion = -1;
      itemSelectedForEdit = id;
      var role = vm.Model.Where(r => r.RoleId == id).FirstOrDefault();
      if (role != null)
        role.BeginEdit();
    }

    /// <summary>
    /// ApplyEdit commits the open edit level before the save.
    /// </summary>
    private async void EditAccepted()
    {
      var role = vm.Model.Where(r => r.RoleId == itemSelectedForEdit).FirstOrDefault();
      if (role != null)
        role.ApplyEdit();
      itemSelectedForEdit = -1;
      await SaveAndRefresh();
    }

    /// <summary>
    /// The guard keeps CancelEdit from running when no BeginEdit was made. For example, with
    /// itemSelectedForEdit = 5, role 5 is restored and the field resets to -1.
    /// </summary>
    private void EditCancelled()
    {
      if (itemSelectedForEdit > -1)
      {
        var role = vm.Model.Where(r => r.RoleId == itemSelectedForEdit).FirstOrDefault();
        if (role != null)
          role.CancelEdit();
        itemSelectedForEdit = -1;
      }
    }

    private void SelectForDelete(int id)
    {
      addingRole = false;
      EditCancelled();
      itemSelectedForDeletion = id;
    }

    /// <summary>
    /// Removes the matching role from the list, if there is one, and saves the list; an unknown id
    /// still triggers a save and a fetch.
    /// </summary>
    private async void Delete(int id)
    {
      itemSelectedForDeletion = -1;
      var role = vm.Model.Where(r => r.RoleId == id).FirstOrDefault();
      if (role != null)
        vm.Model.Remove(role);
      await SaveAndRefresh();
    }

    /// <summary>
    /// The handlers are async void, so the automatic render after the click runs before these
    /// awaits finish; StateHasChanged shows the saved and fetched list once both are done.
    /// </summary>
    async Task SaveAndRefresh()
    {
      await vm.SaveAsync();
      await vm.RefreshAsync(async () =>
                              await relPortal.FetchAsync(applicationContext.User.Identity.Name));
      StateHasChanged();
    }
  }
}
