/*
 * Contract that converts a PermissionFile to and from a list of strings.
 */
using System.Collections.Generic;

namespace MelbeVex.Settings.Permissions
{
    public interface ISerializer
    {
        PermissionFile Deserialize(List<string> fileContent);
        List<string> Serialize(PermissionFile permissionFile);
    }
}
