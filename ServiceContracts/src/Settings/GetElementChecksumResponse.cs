/*
 * Response carrying the element checksum as a string.
 */
namespace ServiceContracts.Settings
{
  public class GetElementChecksumResponse
  {
    public string Checksum { get; set; }
  }
}
