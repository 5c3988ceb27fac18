/*
 * Base request that adds Count and StartIndex paging values to Request.
 */
namespace ServiceContracts.Settings
{
  public class ListFilterRequest: Request
  {
    public int Count { get; set; }

    public int StartIndex { get; set; }
  }
}
