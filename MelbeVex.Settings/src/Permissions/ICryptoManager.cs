/*
 * Contract that decrypts a permission file from a source and encrypts one to a destination,
 * returning a list of strings.
 */
using System.Collections.Generic;

namespace MelbeVex.Settings.Permissions
{
    public interface ICryptoManager
    {
        PermissionFile Decrypt(string fileSource);
        List<string> Encrypt(PermissionFile permissionFile, string fileDestination);
    }
}
