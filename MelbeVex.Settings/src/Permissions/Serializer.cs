/*
 * Converts a permission file to and from a list of text lines, where the first line is the user
 * name and each later line holds one permission.
 */
using System.Collections.Generic;

namespace MelbeVex.Settings.Permissions
{
    public class Serializer : ISerializer
    {
        #region ISerializer Members

        public PermissionFile Deserialize(List<string> fileContent)
        {
            var permissionFile = new PermissionFile();
            // An empty list gives a file with a null user name and no permissions.
            for (int i = 0; i < fileContent.Count; i++)
            {
                string content = fileContent[i];
                if (i == 0)
                {
                    permissionFile.UserName = content;
                }
                else
                {
                    var permission = new Permission();
                    // Lines that ToPermission rejects are dropped, so serializing a loaded file
                    // can yield fewer lines than were read.
                    if (permission.ToPermission(content))
                        permissionFile.Permissions.Add(permission);
                }
            }
            return permissionFile;
        }

        public List<string> Serialize(PermissionFile permissionFile)
        {
            // The user name always goes first, matching the line Deserialize reads it from.
            var contents = new List<string>() {permissionFile.UserName};
            foreach (Permission permission in permissionFile.Permissions)
            {
                contents.Add(permission.ToString());
            }
            return contents;
        }

        #endregion
    }
}
