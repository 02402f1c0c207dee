/*
 * Holds one editable role that RoleEditList creates, fetches and saves as a child. Fetch copies a
 * RoleDto into the registered properties, and Insert, Update and DeleteSelf write them back
 * through RoleDal. Which of the three runs on save is chosen by the child data portal from the
 * object's new, dirty and deleted state.
 */
using System;
using Csla;
using Csla.Server;
using GardeTro.Dal;

namespace GardeTro.Library.Admin
{
    /// <summary>
    /// One role of a user, edited as a child of RoleEditList.
    /// </summary>
    public class RoleEdit : BusinessBase<RoleEdit>
    {
        /// <summary>
        /// Plain field outside the registered properties: only Create sets it, so a fetched role
        /// holds null here, and Insert is the only operation that reads it.
        /// </summary>
        private string _userName;

        public static readonly PropertyInfo<int> RoleIdProperty = RegisterProperty<int>(nameof(RoleId));
        public int RoleId => GetProperty(RoleIdProperty);

        public static readonly PropertyInfo<string> RoleNameProperty = RegisterProperty<string>(nameof(RoleName));
        public string RoleName
        {
            get => GetProperty(RoleNameProperty);
            set => SetProperty(RoleNameProperty, value);
        }

        public static readonly PropertyInfo<int> RoleTypeProperty = RegisterProperty<int>(nameof(RoleType));
        public int RoleType
        {
            get => GetProperty(RoleTypeProperty);
            set => SetProperty(RoleTypeProperty, value);
        }

        public static readonly PropertyInfo<int> RoleRankProperty = RegisterProperty<int>(nameof(RoleRank));
        /// <summary>
        /// No setter, so the rank changes only through Create or Fetch, by LoadProperty.
        /// </summary>
        public int RoleRank => GetProperty(RoleRankProperty);

        [CreateChild]
        private void Create(int rank, string userName)
        {
            LoadProperty(RoleRankProperty, rank);
            _userName = userName;
        }

        [FetchChild]
        private void Fetch(RoleDto data)
        {
            LoadProperty(RoleIdProperty, data.RoleId);
            LoadProperty(RoleNameProperty, data.RoleName);
            LoadProperty(RoleTypeProperty, data.RoleType);
            LoadProperty(RoleRankProperty, data.RoleRank);
        }

        /// <summary>
        /// Keeps the new row's id so that a later Update or DeleteSelf on this object addresses
        /// that row.
        /// </summary>
        [InsertChild]
        private void Insert([Inject] RoleDal dal) =>
            LoadProperty(RoleIdProperty, dal.Insert(_userName, RoleName, RoleType, RoleRank));

        [UpdateChild]
        private void Update([Inject] RoleDal dal) => dal.Update(RoleId, RoleName, RoleType, RoleRank);

        [DeleteSelfChild]
        private void DeleteSelf([Inject] RoleDal dal) => dal.Delete(RoleId);
    }
}
