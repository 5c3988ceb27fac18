namespace DradeZa.Feed.Infrastructure.Interfaces;


/// <summary>
/// Provides the capabilities build and parse bus patition definition.
/// </summary>
public interface IBusPartitionDefinitionBuilder
{
    /// <summary>
    /// The information separator.
    /// </summary>
    string Separator { get; }

    /// <summary>
    /// Creates a new instance of the BusPartitionDefinition class.
    /// </summary>
    /// <param name="environment"></param>
    /// <param name="sport"></param>
    /// <param name="discipline"></param>
    /// <param name="custom1"></param>
    /// <param name="custom2"></param>
    /// <param name="custom3"></param>
    /// <returns></returns>
    IBusPartitionDefinition CreateBusPartitionDefinition(IStaging environment, ISport sport, IDiscipline discipline, ICode custom1 = default, ICode custom2 = default, ICode custom3 = default);

    /// <summary>
    /// Parses the given bus partition definition string into the BusPartitionDefinition class.
    /// </summary>
    /// <param name="busPartitionDefinitionString"></param>
    /// <returns></returns>
    IBusPartitionDefinition Parse(string busPartitionDefinitionString);
}
