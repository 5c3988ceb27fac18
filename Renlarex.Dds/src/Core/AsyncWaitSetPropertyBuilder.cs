/*
 * Mutable bag of asynchronous wait-set settings; Build passes the builder itself to the
 * AsyncWaitSetProperty constructor, and Clone makes a member-by-member copy in which any
 * reference-typed setting is shared rather than copied.
 */
using Renlarex.Dds.Core.Policy;
using Omg.Dds.Core;

namespace Renlarex.Dds.Core
{
    public sealed class AsyncWaitSetPropertyBuilder
    {
        public WaitSetProperty WaitsetProperty { get; set; }
        public uint ThreadPoolSize { get; set; }

        public ThreadSettings ThreadSettings { get; set; }
        public string ThreadNamePrefix { get; set; }
        public Duration WaitTimeout { get; set; }
        public int Level { get; set; }

        public AsyncWaitSetProperty Build()
        {
            return new AsyncWaitSetProperty(this);
        }

        internal AsyncWaitSetPropertyBuilder Clone()
        {
            return (AsyncWaitSetPropertyBuilder)MemberwiseClone();
        }
    }
}
