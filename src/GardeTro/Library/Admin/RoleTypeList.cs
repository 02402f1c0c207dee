using System;
using System.Threading.Tasks;
using Csla;
using Csla.Server;
using GardeTro.Dal;

namespace GardeTro.Library.Admin
{
    /// <summary>
    /// Role types by id, loaded once and then kept for every page.
    /// </summary>
    public class RoleTypeList : NameValueListBase<int, string>
    {
        private static RoleTypeList _cache;

        public static async Task CacheListAsync(IDataPortal<RoleTypeList> portal) => _cache ??= await portal.FetchAsync();

        public static RoleTypeList GetCachedList() => _cache;

        [Fetch]
        private void Fetch([Inject] RoleDal dal)
        {
            foreach (var item in dal.FetchRoleTypes())
                Add(new NameValuePair(item.RoleTypeId, item.RoleTypeName));
        }
    }
}
