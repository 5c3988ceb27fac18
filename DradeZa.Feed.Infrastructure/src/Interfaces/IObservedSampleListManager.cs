namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Holds the observed sample list of one transport type.
/// </summary>
internal interface IObservedSampleListManager
{
}
