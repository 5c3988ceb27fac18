/*
 * Request carrying setup XML to save.
 */
namespace ServiceContracts.Setup
{
  public class SaveSetupRequest : Request
  {
    public string Xml { get; set; }
  }
}
