/*
 * Holds one read-only menu entry that FoodMenuList fetches as a child, copying each field of a
 * FoodMenuDto into a registered property. HasExpand is a plain property outside that field store,
 * so it starts false on every fetch and only the page changes it.
 */
using System;
using Csla;
using GardeTro.Dal;

namespace GardeTro.Library
{
    /// <summary>
    /// One menu entry: a header (IsSubmenu) or a dish, at level 0, 1 or 2 under its parent.
    /// </summary>
    public class FoodMenuInfo : ReadOnlyBase<FoodMenuInfo>
    {
        public static readonly PropertyInfo<int> MenuCardIdProperty = RegisterProperty<int>(nameof(MenuCardId));
        public int MenuCardId => GetProperty(MenuCardIdProperty);

        public static readonly PropertyInfo<int> ParentMenuCardIdProperty = RegisterProperty<int>(nameof(ParentMenuCardId));
        public int ParentMenuCardId => GetProperty(ParentMenuCardIdProperty);

        public static readonly PropertyInfo<int> LevelNoProperty = RegisterProperty<int>(nameof(LevelNo));
        public int LevelNo => GetProperty(LevelNoProperty);

        public static readonly PropertyInfo<bool> IsSubmenuProperty = RegisterProperty<bool>(nameof(IsSubmenu));
        public bool IsSubmenu => GetProperty(IsSubmenuProperty);

        public static readonly PropertyInfo<string> MenuCardDescriptShortProperty = RegisterProperty<string>(nameof(MenuCardDescriptShort));
        public string MenuCardDescriptShort => GetProperty(MenuCardDescriptShortProperty);

        public static readonly PropertyInfo<string> MenuCardDescriptProperty = RegisterProperty<string>(nameof(MenuCardDescript));
        public string MenuCardDescript => GetProperty(MenuCardDescriptProperty);

        public static readonly PropertyInfo<string> CurrencySymbolProperty = RegisterProperty<string>(nameof(CurrencySymbol));
        public string CurrencySymbol => GetProperty(CurrencySymbolProperty);

        public static readonly PropertyInfo<decimal> PriceProperty = RegisterProperty<decimal>(nameof(Price));
        public decimal Price => GetProperty(PriceProperty);

        public static readonly PropertyInfo<bool> IsSoldOutProperty = RegisterProperty<bool>(nameof(IsSoldOut));
        public bool IsSoldOut => GetProperty(IsSoldOutProperty);

        /// <summary>PNG bytes shown inline, or null.</summary>
        public static readonly PropertyInfo<byte[]> FoodImgProperty = RegisterProperty<byte[]>(nameof(FoodImg));
        public byte[] FoodImg => GetProperty(FoodImgProperty);

        /// <summary>Whether the page shows this header open; set by the page, not stored.</summary>
        public bool HasExpand { get; set; }

        /// <summary>
        /// Called through IChildDataPortal.FetchChild from FoodMenuList, once per row in the DAL's
        /// SortOrder, MenuCardId order; LoadProperty lets it fill properties that have no setter.
        /// </summary>
        [FetchChild]
        private void Fetch(FoodMenuDto data)
        {
            LoadProperty(MenuCardIdProperty, data.MenuCardId);
            LoadProperty(ParentMenuCardIdProperty, data.ParentMenuCardId);
            LoadProperty(LevelNoProperty, data.LevelNo);
            LoadProperty(IsSubmenuProperty, data.IsSubmenu);
            LoadProperty(MenuCardDescriptShortProperty, data.MenuCardDescriptShort);
            LoadProperty(MenuCardDescriptProperty, data.MenuCardDescript);
            LoadProperty(CurrencySymbolProperty, data.CurrencySymbol);
            LoadProperty(PriceProperty, data.Price);
            LoadProperty(IsSoldOutProperty, data.IsSoldOut);
            // Stays null when the row's image column is NULL, as BranchDal maps it.
            LoadProperty(FoodImgProperty, data.FoodImg);
        }
    }
}
