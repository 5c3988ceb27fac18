/*
 * Holds a user name with its permissions and finds the earliest date any of them expires.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Settings.Permissions
{
    public class PermissionFile
    {
        public PermissionFile()
        {
            Permissions = new List<Permission>();
        }

        public IList<Permission> Permissions { get; set; }
        public string UserName { get; set; }

        public DateTime? ExpirationDate()
        {
            // Expiry is StartDate plus Duration; an empty list gives default(DateTime), returned
            // as null.
            var date = Permissions?.Select(permission => permission.StartDate.Add(permission.Duration)).OrderBy(d => d).FirstOrDefault();
            return date==default(DateTime)?null:date;
        }
    }
}
