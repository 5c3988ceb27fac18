/*
 * Contract holding feature permission flags, a user mode and an optional expiration date, together
 * with a LoadPermissions call and a PermissionsLoaded event.
 */
using System;
using System.Collections.Generic;
using ServiceContracts.Permissions;
using ServiceContracts.Settings;

namespace MelbeVex.Ui.Infrastructure.Permissions
{
    public interface IPermissionProvider
    {
        IDictionary<PermissionForFeatureDto, bool> Permissions { get; set; }

        UserModeDto UserMode { get; set; }

        DateTime? ExpirationDate { get; set; }

        void LoadPermissions();

        event EventHandler PermissionsLoaded;
    }
}
