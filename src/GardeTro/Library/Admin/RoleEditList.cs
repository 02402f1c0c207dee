/*
 * Loads one user's roles as RoleEdit children and saves them in one Update, which deletes removed
 * stored roles first, then inserts or updates the rest. Editing and creating need the
 * Administrator role claim.
 */
using System;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using Csla.Server;
using GardeTro.Dal;

namespace GardeTro.Library.Admin
{
    /// <summary>
    /// The roles of one user, fetched by user name; only an administrator may edit or add them.
    /// </summary>
    public class RoleEditList : BusinessListBase<RoleEditList, RoleEdit>
    {
        public const string AdministratorRole = "Administrator";

        [ObjectAuthorizationRules]
        public static void AddObjectAuthorizationRules()
        {
            BusinessRules.AddRule(typeof(RoleEditList), new IsInRole(AuthorizationActions.EditObject, AdministratorRole));
            BusinessRules.AddRule(typeof(RoleEditList), new IsInRole(AuthorizationActions.CreateObject, AdministratorRole));
        }

        [Fetch]
        private void Fetch(string userName, [Inject] RoleDal dal, [Inject] IChildDataPortal<RoleEdit> portal)
        {
            // Children keep the DAL's rank-then-id order.
            foreach (var item in dal.FetchRoles(userName))
                Add(portal.FetchChild(item));
        }

        [Update]
        private void Update() => Child_Update();
    }
}
