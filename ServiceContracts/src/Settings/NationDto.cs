/*
 * Nation data identified by NocCode: equality and hashing use it alone, and DisplayName joins it
 * with LongName.
 */
namespace ServiceContracts.Settings
{
  public class NationDto
  {
    #region Properties

    /// <summary>
    /// With NocCode ABC and LongName Example this gives "ABC - Example"; a null or empty NocCode
    /// gives a single dash, whatever LongName holds.
    /// </summary>
    public string DisplayName
    {
      get
      {
        return !string.IsNullOrEmpty(NocCode) ? NocCode + " - " + LongName : "-";
      }
    }

    public string LongName { get; set; } = "<None>";

    public string NocCode { get; set; } = string.Empty;

    public string SortCode { get; set; } = string.Empty;

    #endregion // Properties

    public override bool Equals(object obj)
    {
      if (obj == null || GetType() != obj.GetType()) return false;
      return (obj as NationDto)?.NocCode == NocCode;
    }
    /// <summary>
    /// A null NocCode hashes like an empty one; two nations with null codes are equal and still get
    /// the same hash, as Equals needs.
    /// </summary>
    public override int GetHashCode()
    {
      return NocCode?.GetHashCode() ?? string.Empty.GetHashCode();
    }
  }
}
