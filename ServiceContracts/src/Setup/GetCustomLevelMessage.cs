/*
 * Custom level messages: the request names a category id, and the response carries its
 * CustomLevelDto.
 */
namespace ServiceContracts.Setup
{
  public class GetCustomLevelRequest : Request
  {
    public int CategoryId { get; set; }
  }

  public class GetCustomLevelResponse : Response
  {
    public CustomLevelDto CustomLevel { get; set; }
  }
}
