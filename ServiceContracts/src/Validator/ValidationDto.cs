namespace ServiceContracts.Validator
{
  /// <summary>
  /// Summary of one custom validation; ToString shows only the Name.
  /// </summary>
  public class ValidationDto
  {
    #region Properties

    public string Name { get; set; }
    public string Title { get; set; }
    public string Version { get; set; }
    #endregion // Properties

    public override string ToString()
    {
      return Name;
    }
  }
}
