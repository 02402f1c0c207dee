/*
 * Reads role types and a user's roles from SQLite and inserts, updates and deletes single roles;
 * RoleTypeList, RoleEditList and RoleEdit call these from their data portal operations. Values are
 * bound by position as @p0, @p1 and so on.
 */
using System;
using System.Collections.Generic;

namespace GardeTro.Dal
{
    public record RoleTypeDto(int RoleTypeId, string RoleTypeName);

    public record RoleDto(int RoleId, string RoleName, int RoleType, int RoleRank);

    /// <summary>
    /// Role types, and the roles kept for each user.
    /// </summary>
    public class RoleDal(SqliteDb db)
    {
        public List<RoleTypeDto> FetchRoleTypes() =>
            db.Query("SELECT RoleTypeId, RoleTypeName FROM RoleType ORDER BY RoleTypeId",
                r => new RoleTypeDto(r.GetInt32(0), r.GetString(1)));

        /// <summary>
        /// Roles of equal rank fall back to RoleId order.
        /// </summary>
        public List<RoleDto> FetchRoles(string userName) =>
            db.Query("SELECT RoleId, RoleName, RoleType, RoleRank FROM Role WHERE UserName = @p0 ORDER BY RoleRank, RoleId",
                r => new RoleDto(r.GetInt32(0), r.GetString(1), r.GetInt32(2), r.GetInt32(3)), userName);

        /// <summary>Stores a new role for the user and returns its id.</summary>
        public int Insert(string userName, string roleName, int roleType, int roleRank) =>
            Convert.ToInt32(db.Execute("INSERT INTO Role (UserName, RoleName, RoleType, RoleRank) VALUES (@p0, @p1, @p2, @p3); SELECT last_insert_rowid();",
                userName, roleName, roleType, roleRank));

        public void Update(int roleId, string roleName, int roleType, int roleRank) =>
            db.Execute("UPDATE Role SET RoleName = @p1, RoleType = @p2, RoleRank = @p3 WHERE RoleId = @p0", roleId, roleName, roleType, roleRank);

        /// <summary>
        /// An id with no row deletes nothing and raises no error.
        /// </summary>
        public void Delete(int roleId) => db.Execute("DELETE FROM Role WHERE RoleId = @p0", roleId);
    }
}
