/*
 * Request naming the element group whose checksum is wanted.
 */
namespace ServiceContracts.Settings
{
  public class GetElementChecksumRequest
  {
    public ElementGroupDto Group { get; set; }
  }
}
