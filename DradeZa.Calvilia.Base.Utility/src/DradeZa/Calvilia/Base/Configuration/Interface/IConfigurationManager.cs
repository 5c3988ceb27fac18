namespace DradeZa.Calvilia.Base.Configuration.Interface
{
    /// <summary>
    /// The configuration source handed to monitoring exporter plugins at initialization. The
    /// plugins of this product read no values from it, so it declares no members.
    /// </summary>
    public interface IConfigurationManager
    {
    }
}
