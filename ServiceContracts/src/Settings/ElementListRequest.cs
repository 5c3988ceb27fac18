/*
 * Request listing element names to look up, on top of the base Request fields.
 */
using System.Collections.Generic;

namespace ServiceContracts.Settings
{
  public class ElementListRequest : Request
  {
    #region Properties

    public List<string> ElementNames { get; set; }
    
    #endregion // Properties
  }
}
