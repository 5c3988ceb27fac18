/*
 * Request naming an element group for a skating element type lookup.
 */
namespace ServiceContracts.Settings
{
  public class GetSkatingElementTypesRequest
  {
    public ElementGroupDto ElementGroupDto { get; set; }
  }
}
