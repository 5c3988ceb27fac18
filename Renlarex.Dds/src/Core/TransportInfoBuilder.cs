namespace Renlarex.Dds.Core
{
  /// <summary>
  /// Holds the transport information so it can be set incrementally and
  /// then built into a TransportInfo.
  /// </summary>
  public sealed class TransportInfoBuilder
  {
    /// <summary>
    /// Internal, so outside code must start from an existing TransportInfo.
    /// </summary>
    internal TransportInfoBuilder()
    {
    }

    /// <summary>
    /// Constructs a TransportInfoBuilder from a TransportInfo.
    /// </summary>
    /// <param name="data">
    /// A TransportInfo  instance that contains the property values to copy.
    /// </param>
    public TransportInfoBuilder(TransportInfo data)
    {
      // Copies only ClassId and MessageSizeMax; these are the only values this builder holds.
      ClassId = data.ClassId;
      MessageSizeMax = data.MessageSizeMax;
    }

    /// <summary>
    /// The transport class id.
    /// </summary>
    public TransportClassId ClassId { get; set; }

    /// <summary>
    /// The maximum message size.
    /// </summary>
    public int MessageSizeMax { get; set; }

    /// <summary>
    /// Creates a TransportInfo from this builder.
    /// </summary>
    public TransportInfo Build()
    {
      // Each call makes a new TransportInfo from the current values, so the builder can be reused.
      return new TransportInfo(this);
    }
  }
}
