/*
 * Request naming the setup to delete.
 */
namespace ServiceContracts.Setup
{
  public class DeleteSetupRequest : Request
  {
    public string Name { get; set; }
  }
}
