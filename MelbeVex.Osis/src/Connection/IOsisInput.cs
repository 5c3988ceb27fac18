namespace MelbeVex.Osis.Connection;

/// <summary>
/// Interface for the import of OSIS messages
/// </summary>
public interface IOsisInput
{
    /// <summary>
    /// Takes one raw OSIS message as text and imports it.
    /// </summary>
    void MessageToOsis(string message);
}
