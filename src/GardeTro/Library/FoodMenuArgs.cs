using System;

namespace GardeTro.Library
{
    /// <summary>
    /// The food menu pages' route argument: the branch GUID in the start segment, or an empty GUID
    /// when the segment is missing or not a GUID.
    /// </summary>
    public class FoodMenuArgs
    {
        public FoodMenuArgs(string start)
        {
            BranchGuid = Guid.TryParse(start, out var branchGuid) ? branchGuid : Guid.Empty;
        }

        public Guid BranchGuid { get; }
    }
}
