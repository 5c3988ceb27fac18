/*
 * Skating element type data: one Type string and a string-to-string Types map.
 */
using System.Collections.Generic;

namespace ServiceContracts.Settings
{
  public class SkatingElementTypeDto
  {
    #region Properties

    public string Type { get; set; }
    public IDictionary<string, string> Types { get; set; }
    #endregion // Properties
  }
}
