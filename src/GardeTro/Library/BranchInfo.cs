/*
 * Loads the display name and logo settings of the branch whose GUID sits in ClientContext under
 * "BranchGuid", through BranchDal.FetchBranch. The fetch takes no argument, so that key must be
 * set before the fetch runs.
 */
using System;
using Csla;
using Csla.Server;
using GardeTro.Dal;

namespace GardeTro.Library
{
    /// <summary>
    /// Name and logo of the branch that the ClientContext's "BranchGuid" names.
    /// </summary>
    public class BranchInfo : ReadOnlyBase<BranchInfo>
    {
        /// <summary>
        /// Loaded once by Fetch and read-only afterwards, like the other three properties.
        /// </summary>
        public static readonly PropertyInfo<string> BranchNameProperty = RegisterProperty<string>(nameof(BranchName));
        public string BranchName => GetProperty(BranchNameProperty);

        /// <summary>"Y" shows the logo, anything else the branch name.</summary>
        public static readonly PropertyInfo<string> DisplayBranchImageProperty = RegisterProperty<string>(nameof(DisplayBranchImage));
        public string DisplayBranchImage => GetProperty(DisplayBranchImageProperty);

        public static readonly PropertyInfo<string> BranchImagePathProperty = RegisterProperty<string>(nameof(BranchImagePath));
        public string BranchImagePath => GetProperty(BranchImagePathProperty);

        public static readonly PropertyInfo<string> BranchImageNameProperty = RegisterProperty<string>(nameof(BranchImageName));
        public string BranchImageName => GetProperty(BranchImageNameProperty);

        [Fetch]
        private void Fetch([Inject] BranchDal dal)
        {
            // A missing key gives null, and unboxing null to Guid throws NullReferenceException; a
            // GUID with no Branch row gives the ArgumentException from BranchDal.
            var data = dal.FetchBranch((Guid)ApplicationContext.ClientContext.GetValueOrNull("BranchGuid"));
            LoadProperty(BranchNameProperty, data.BranchName);
            LoadProperty(DisplayBranchImageProperty, data.DisplayBranchImage);
            LoadProperty(BranchImagePathProperty, data.BranchImagePath);
            LoadProperty(BranchImageNameProperty, data.BranchImageName);
        }
    }
}
