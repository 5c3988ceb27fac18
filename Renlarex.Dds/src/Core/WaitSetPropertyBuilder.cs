using Omg.Dds.Core;

namespace Renlarex.Dds.Core
{
  /// <summary>
  /// Holds the WaitSet properties so they can be set incrementally and
  /// then built into a WaitSetProperty.
  /// </summary>
  public sealed class WaitSetPropertyBuilder
  {
    /// <summary>
    /// The maximum number of events.
    /// </summary>
    public int MaxEventCount { get; set; }

    /// <summary>
    /// The maximum event delay.
    /// </summary>
    public Duration MaxEventDelay { get; set; }


    /// <summary>
    /// Creates a WaitSetProperty from this builder.
    /// </summary>
    public WaitSetProperty Build()
    {
      // The property is built from this builder's current values.
      return new WaitSetProperty(this);
    }

    internal WaitSetPropertyBuilder Clone()
    {
      // A shallow copy; both fields are value types, so later changes to the clone do not reach
      // this builder.
      return (WaitSetPropertyBuilder) MemberwiseClone();
    }
  }
}
