namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Represents the policy that determines how samples are ordered (see <see cref="DestinationOrder"/>).
    /// </summary>
    public sealed class DestinationOrderBuilder
    {
        /// <summary>
        /// Initializes a new mutable object.
        /// </summary>
        public DestinationOrderBuilder(DestinationOrder data)
        {
            Kind = data.Kind;
            Scope = data.Scope;
            SourceTimestampTolerance = data.SourceTimestampTolerance;
        }

        /// <summary>
        /// Leaves Kind, Scope and the tolerance at their default values until set.
        /// </summary>
        internal DestinationOrderBuilder()
        {
        }

        public DestinationOrderKind Kind { get; set; }
        public DestinationOrderScopeKind Scope { get; set; }
        public Omg.Dds.Core.Duration SourceTimestampTolerance { get; set; }

        public DestinationOrder Build()
        {
            // Build passes this builder itself to the DestinationOrder constructor, which reads
            // the three values above.
            return new DestinationOrder(this);
        }
    }
}
