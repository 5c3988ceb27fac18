/*
 * Gathers a Liveliness policy's kind, lease duration and assertions-per-lease count. The values
 * are copied from an existing policy or set directly, and Build constructs the policy from this
 * builder.
 */
using System.Collections.Immutable;
using Omg.Dds.Core;

#pragma warning disable CA1724  // type names should not match namespaces, naming cannot be changed

namespace Renlarex.Dds.Core.Policy
{
    public sealed class LivelinessBuilder
    {
        /// <summary>
        /// Copies all three values, so building without changes reproduces the source policy's
        /// settings.
        /// </summary>
        public LivelinessBuilder(Liveliness data)
        {
            Kind = data.Kind;
            LeaseDuration = data.LeaseDuration;
            AssertionsPerLeaseDuration = data.AssertionsPerLeaseDuration;
        }

        /// <summary>
        /// Starts with all three properties at their type defaults.
        /// </summary>
        internal LivelinessBuilder()
        { }

        public LivelinessKind Kind { get; set; }

        public Duration LeaseDuration { get; set; }

        public int AssertionsPerLeaseDuration { get; set; }

        public Liveliness Build()
        {
            return new Liveliness(this);
        }
    }
}
