/*
 * Response listing the custom setups.
 */
using System.Collections.Generic;

namespace ServiceContracts.Setup
{
  public class GetSetupsResponse : Response
  {
    public IList<SetupDto> CustomSetups { get; set; }
  }
}
