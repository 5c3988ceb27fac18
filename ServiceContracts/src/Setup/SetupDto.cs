/*
 * Setup summary with name, title and version; ToString returns Name.
 */
namespace ServiceContracts.Setup
{
  public class SetupDto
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
