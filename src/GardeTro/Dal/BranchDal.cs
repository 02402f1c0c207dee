/*
 * Reads a branch's settings, its display data and its menu from SQLite, each query binding the
 * branch GUID's text form as @p0 and mapping columns by position into a record. FetchDbConnStr and
 * FetchBranch expect exactly one row and throw ArgumentException when there is none, while
 * FetchMenu returns an empty list for an unknown branch and orders entries by SortOrder, then
 * MenuCardId.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GardeTro.Dal
{
    /// <summary>
    /// Field order follows the SELECT column order in FetchDbConnStr, whose mapper reads by index,
    /// so the two must change together.
    /// </summary>
    public record DbConnStrDto(Guid BranchIdGuid, string VarBase, string VarCat, string VarPrivate, string VarToken,
        string CompanyFilePath, string MenuFileName);

    public record BranchDto(string BranchName, string DisplayBranchImage, string BranchImagePath, string BranchImageName);

    /// <summary>
    /// FoodImg is the only column checked for NULL, and it then stays null.
    /// </summary>
    public record FoodMenuDto(int MenuCardId, int ParentMenuCardId, int LevelNo, bool IsSubmenu, string MenuCardDescriptShort,
        string MenuCardDescript, string CurrencySymbol, decimal Price, bool IsSoldOut, byte[] FoodImg);

    /// <summary>
    /// A branch's settings, its display data and its menu, by branch GUID.
    /// </summary>
    public class BranchDal(SqliteDb db)
    {
        /// <summary>
        /// SingleOrDefault also throws InvalidOperationException when two rows share the GUID.
        /// </summary>
        public DbConnStrDto FetchDbConnStr(Guid branchGuid) =>
            db.Query("SELECT BranchIdGuid, VarBase, VarCat, VarPrivate, VarToken, CompanyFilePath, MenuFileName FROM Branch WHERE BranchIdGuid = @p0",
                    r => new DbConnStrDto(r.GetGuid(0), r.GetString(1), r.GetString(2), r.GetString(3), r.GetString(4), r.GetString(5), r.GetString(6)),
                    branchGuid.ToString())
                .SingleOrDefault() ?? throw new ArgumentException($"Branch {branchGuid} not found.");

        /// <summary>
        /// Same Branch row as FetchDbConnStr, but only its display columns.
        /// </summary>
        public BranchDto FetchBranch(Guid branchGuid) =>
            db.Query("SELECT BranchName, DisplayBranchImage, BranchImagePath, BranchImageName FROM Branch WHERE BranchIdGuid = @p0",
                    r => new BranchDto(r.GetString(0), r.GetString(1), r.GetString(2), r.GetString(3)),
                    branchGuid.ToString())
                .SingleOrDefault() ?? throw new ArgumentException($"Branch {branchGuid} not found.");

        /// <summary>The branch's menu entries in their set order.</summary>
        public List<FoodMenuDto> FetchMenu(Guid branchGuid) =>
            db.Query("SELECT MenuCardId, ParentMenuCardId, LevelNo, IsSubmenu, MenuCardDescriptShort, MenuCardDescript, CurrencySymbol, Price, IsSoldOut, FoodImg " +
                     "FROM MenuCard WHERE BranchIdGuid = @p0 ORDER BY SortOrder, MenuCardId",
                r => new FoodMenuDto(r.GetInt32(0), r.GetInt32(1), r.GetInt32(2), r.GetBoolean(3), r.GetString(4), r.GetString(5),
                    r.GetString(6), r.GetDecimal(7), r.GetBoolean(8), r.IsDBNull(9) ? null : (byte[])r[9]),
                branchGuid.ToString());
    }
}
