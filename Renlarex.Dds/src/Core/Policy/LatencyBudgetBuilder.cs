/*
 * Mutable form of a LatencyBudget policy holding one Duration. It is filled from an existing
 * policy or set directly, then turned back into a policy by Build.
 */
using System.Collections.Immutable;
using Omg.Dds.Core;

#pragma warning disable CA1724  // type names should not match namespaces, naming cannot be changed

namespace Renlarex.Dds.Core.Policy
{
    public sealed class LatencyBudgetBuilder
    {
        public LatencyBudgetBuilder(LatencyBudget data)
        {
            Duration = data.Duration;
        }

        /// <summary>
        /// Leaves Duration at its default value until it is assigned.
        /// </summary>
        internal LatencyBudgetBuilder()
        { }

        public Duration Duration { get; set; }

        public LatencyBudget Build()
        {
            return new LatencyBudget(this);
        }
    }
}
