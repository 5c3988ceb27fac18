using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common.Permissions;

namespace MelbeVex.Settings.Permissions
{
    /// <summary>
    /// The user's mode and purchased features. No licence ships with the program, so no mode is
    /// allowed, no feature is purchased and nothing expires.
    /// </summary>
    public class PermissionManagement : IPermissionManagement
    {
        public DateTime? GetExpirationDate()
        {
            return null;
        }

        public UserMode GetUserMode()
        {
            return UserMode.NotAllowed;
        }

        public IDictionary<PermissionForFeature, bool> GetUserPermissions()
        {
            return Enum.GetValues<PermissionForFeature>().ToDictionary(feature => feature, IsFeaturePurchased);
        }

        public bool IsFeaturePurchased(PermissionForFeature permissionForFeature)
        {
            return false;
        }
    }
}
