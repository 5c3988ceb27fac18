/*
 * Club data whose name fields default to empty strings and whose hash depends on ShortName alone.
 */
namespace ServiceContracts.Settings
{
  public class ClubDto
  {
    #region Properties

    public string Name { get; set; } = string.Empty;

    public string Name2 { get; set; } = string.Empty;

    public string ShortName { get; set; } = string.Empty;

    #endregion // Properties

    /// <summary>
    /// Only GetHashCode is overridden, so Equals stays reference equality; a null ShortName hashes
    /// the same as an empty one.
    /// </summary>
    public override int GetHashCode()
    {
      return ShortName?.GetHashCode() ?? string.Empty.GetHashCode();
    }
  }
}
