namespace DradeZa.Feed.Infrastructure.Interfaces;


using EnsureThat;

/// <summary>
/// Provides the bus partition definition.
/// </summary>
public interface IBusPartitionDefinition
{
    /// <summary>
    /// Gets the staging information.
    /// </summary>
    IStaging Staging { get; }

    /// <summary>
    /// Gets the sport information.
    /// </summary>
    ISport Sport { get; }

    /// <summary>
    /// Gets the discipline information.
    /// </summary>
    IDiscipline Discipline { get; }

    /// <summary>
    /// Gets custom1 information
    /// </summary>
    ICode Custom1 { get; }

    /// <summary>
    /// Gets custom2 information
    /// </summary>
    ICode Custom2 { get; }

    /// <summary>
    /// Gets custom3 information
    /// </summary>
    ICode Custom3 { get; }

    /// <summary>
    /// Returns the bus partition definition as string formatted with the default separator.
    /// </summary>
    /// <returns></returns>
    string GetBusPartitionDefinitionString();

    /// <summary>
    /// Compares the current instance with the given object.
    /// </summary>
    /// <param name="compare"></param>
    /// <returns></returns>
    bool IsMatch(IBusPartitionDefinition compare);
}
