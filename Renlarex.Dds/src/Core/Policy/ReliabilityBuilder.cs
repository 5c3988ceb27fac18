/*
 * Holds the four Reliability settings as editable properties. The public constructor takes them
 * from an existing Reliability, and Build passes this builder to the Reliability constructor to
 * produce a new policy.
 */
using Omg.Dds.Core;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class ReliabilityBuilder
    {
        public ReliabilityBuilder(Reliability data)
        {
            this.Kind = data.Kind ;
            this.MaxBlockingTime = data.MaxBlockingTime ;
            this.AcknowledgmentKind = data.AcknowledgmentKind ;
            this.InstanceStateConsistencyKind = data.InstanceStateConsistencyKind;
        }

        /// <summary>
        /// Starts with all four settings at their default values.
        /// </summary>
        internal ReliabilityBuilder()
        {
        }

        public ReliabilityKind Kind { get; set; }

        public Duration MaxBlockingTime { get; set; }

        public AcknowledgmentModeKind AcknowledgmentKind { get; set; }

        public InstanceStateConsistencyKind InstanceStateConsistencyKind { get; set; }
        public Reliability Build()
        {
            return new Reliability(this) ;
        }
    }
}
