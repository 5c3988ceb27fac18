/*
 * Holds a thread settings object together with an initial count and a maximum count, and converts
 * them to and from the native DDS_EventQosPolicy struct. Default is read on every access from the
 * default domain participant QoS. With starts a builder from the current instance and returns the
 * built result.
 */
using Omg.Dds.Core;
using Omg.Dds.Core.Policy;
using System;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class Event : IEquatable<Event>
    {
        public ThreadSettings Thread { get; }
        public int InitialCount { get; }
        public int MaxCount { get; }

        public static Event Default
        {
            get
            {
                return Domain.DomainParticipantQos.Default.Event;
            }
        }
        internal Event(EventBuilder data)
        {
            Thread = data.Thread;
            InitialCount = data.InitialCount;
            MaxCount = data.MaxCount;
        }

        internal Event(
            ref Renlarex.Dds.NativeInterface.Generated.DDS_EventQosPolicy native)
        {
            // The nested native thread field is converted by ThreadSettings itself.
            Thread = new ThreadSettings(ref native.thread);
            InitialCount = native.initial_count;
            MaxCount = native.max_count;
        }

        public Event With(Action<EventBuilder> build)
        {
            EventBuilder builder = new EventBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(
            ref Renlarex.Dds.NativeInterface.Generated.DDS_EventQosPolicy native)
        {
            // ThreadSettings writes into native.thread in place. The two counts are then copied as
            // they are.
            Thread.ToNative(ref native.thread);
            native.initial_count = InitialCount;
            native.max_count = MaxCount;
        }

        public override int GetHashCode()
        {
            // Silence warning when using Roslyn compiler
            #pragma warning disable RS1024
            HashCode result = new HashCode();
            #pragma warning restore RS1024
            result.Add(Thread);
            result.Add(InitialCount);
            result.Add(MaxCount);
            return result.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return Equals(other as Event);
        }

        public bool Equals(Event other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // Thread is compared with its own Equals, so this result depends on how ThreadSettings
            // defines equality.
            return Thread.Equals(other.Thread)
                && InitialCount == other.InitialCount
                && MaxCount == other.MaxCount;
        }
    }
}
