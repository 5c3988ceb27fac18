namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Defines the connection mode of a file transfer.
/// </summary>
public enum FileTransferConnectionMode
{
    /// <summary>
    /// Undefined connection mode.
    /// </summary>
    UNDEFINED,

    /// <summary>
    /// Online connection mode.
    /// </summary>
    ONLINE,

    /// <summary>
    /// Offline connection mode.
    /// </summary>
    OFFLINE,

    /// <summary>
    /// Merged connection mode.
    /// </summary>
    MERGED
}
