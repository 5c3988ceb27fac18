/*
 * Wraps the single Duration of a Lifespan policy so it can be changed before Build passes this
 * builder to the Lifespan constructor.
 */
using System.Collections.Immutable;
using Omg.Dds.Core;

#pragma warning disable CA1724  // type names should not match namespaces, naming cannot be changed

namespace Renlarex.Dds.Core.Policy
{
    public sealed class LifespanBuilder
    {
        public LifespanBuilder(Lifespan data)
        {
            Duration = data.Duration;
        }

        /// <summary>
        /// Duration keeps its default value until the caller assigns one.
        /// </summary>
        internal LifespanBuilder() { }

        public Duration Duration { get; set; }

        public Lifespan Build()
        {
            return new Lifespan(this);
        }
    }
}
