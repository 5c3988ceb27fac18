/*
 * Response with the user mode, a true or false permission for each feature, and an optional
 * expiration date.
 */
using System;
using System.Collections.Generic;
using ServiceContracts.Permissions;

namespace ServiceContracts.Settings
{
  public class UserModeResponse
  {
    public UserModeDto UserMode { get; set; }
    public IDictionary<PermissionForFeatureDto, bool> Permissions { get; set; }
    public DateTime? ExpirationDate { get; set; }
  }
}
