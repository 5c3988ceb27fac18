/*
 * Import result counts, added, updated and a total Count, on top of Response.
 */
namespace ServiceContracts.Settings
{
  public class ImportScaleOfValuesResponse : Response
  {
    public int Added { get; set; }

    public int Count { get; set; }

    public int Updated { get; set; }
  }
}
