/*
 * Response carrying a single SkatingElementTypeDto.
 */
namespace ServiceContracts.Settings
{
  public class GetSkatingElementTypesResponse
  {
    public SkatingElementTypeDto SkatingElementTypeDto { get; set; }
  }
}
