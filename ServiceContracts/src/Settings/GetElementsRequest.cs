/*
 * Element query that adds an element identifier and a group to the paging fields of
 * ListFilterRequest.
 */
namespace ServiceContracts.Settings
{
  public class GetElementsRequest : ListFilterRequest
  {
    public Identifier ElementIdentifier { get; set; }
    public ElementGroupDto Group { get; set; }
  }
}
