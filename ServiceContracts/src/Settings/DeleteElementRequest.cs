/*
 * Request naming the element to delete by its Identifier, which compares by Id.
 */
namespace ServiceContracts.Settings
{
  public class DeleteElementRequest
  {
    public Identifier Identifier { get; set; }
  }
}
