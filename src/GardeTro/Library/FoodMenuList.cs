using System;
using Csla;
using Csla.Server;
using GardeTro.Dal;

namespace GardeTro.Library
{
    /// <summary>
    /// The menu of the branch that the ClientContext's "BranchGuid" names, in its set order.
    /// </summary>
    public class FoodMenuList : ReadOnlyListBase<FoodMenuList, FoodMenuInfo>
    {
        [Fetch]
        private void Fetch([Inject] BranchDal dal, [Inject] IChildDataPortal<FoodMenuInfo> portal)
        {
            foreach (var item in dal.FetchMenu((Guid)ApplicationContext.ClientContext.GetValueOrNull("BranchGuid")))
                Add(portal.FetchChild(item));
        }
    }
}
