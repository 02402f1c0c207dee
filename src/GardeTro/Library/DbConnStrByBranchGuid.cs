/*
 * Loads a branch's settings row by the GUID passed to the fetch and copies each DbConnStrDto field
 * into a read-only property of the same name. Unlike BranchInfo and FoodMenuList, it takes the
 * GUID as an argument instead of reading ClientContext, so it does not depend on "BranchGuid"
 * being set there.
 */
using System;
using Csla;
using Csla.Server;
using GardeTro.Dal;

namespace GardeTro.Library
{
    /// <summary>
    /// A branch's settings, fetched by its GUID: the keys the pages keep in ClientContext, and the
    /// company folder and menu file names of the deluxe menu.
    /// </summary>
    public class DbConnStrByBranchGuid : ReadOnlyBase<DbConnStrByBranchGuid>
    {
        public static readonly PropertyInfo<Guid> BranchIdGuidProperty = RegisterProperty<Guid>(nameof(BranchIdGuid));
        public Guid BranchIdGuid => GetProperty(BranchIdGuidProperty);

        public static readonly PropertyInfo<string> VarBaseProperty = RegisterProperty<string>(nameof(VarBase));
        public string VarBase => GetProperty(VarBaseProperty);

        public static readonly PropertyInfo<string> VarCatProperty = RegisterProperty<string>(nameof(VarCat));
        public string VarCat => GetProperty(VarCatProperty);

        public static readonly PropertyInfo<string> VarPrivateProperty = RegisterProperty<string>(nameof(VarPrivate));
        public string VarPrivate => GetProperty(VarPrivateProperty);

        public static readonly PropertyInfo<string> VarTokenProperty = RegisterProperty<string>(nameof(VarToken));
        public string VarToken => GetProperty(VarTokenProperty);

        public static readonly PropertyInfo<string> CompanyFilePathProperty = RegisterProperty<string>(nameof(CompanyFilePath));
        public string CompanyFilePath => GetProperty(CompanyFilePathProperty);

        public static readonly PropertyInfo<string> MenuFileNameProperty = RegisterProperty<string>(nameof(MenuFileName));
        public string MenuFileName => GetProperty(MenuFileNameProperty);

        [Fetch]
        private void Fetch(Guid branchGuid, [Inject] BranchDal dal)
        {
            // An unknown GUID throws ArgumentException from BranchDal, and more than one matching
            // row throws from SingleOrDefault, so no half-filled object is returned.
            var data = dal.FetchDbConnStr(branchGuid);
            // Taken from the row as GetGuid reads it back, not from the argument.
            LoadProperty(BranchIdGuidProperty, data.BranchIdGuid);
            LoadProperty(VarBaseProperty, data.VarBase);
            LoadProperty(VarCatProperty, data.VarCat);
            LoadProperty(VarPrivateProperty, data.VarPrivate);
            LoadProperty(VarTokenProperty, data.VarToken);
            LoadProperty(CompanyFilePathProperty, data.CompanyFilePath);
            LoadProperty(MenuFileNameProperty, data.MenuFileName);
        }
    }
}
