/*
 * Describes one channel as a list of multicast settings, a filter expression string and an integer
 * priority. Copying rebuilds every TransportMulticastSettings_t element through that type's copy
 * constructor, so a clone shares no element object with its source. Equals walks the sequence
 * element by element, while the hash uses only its count.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System.Linq;

namespace DDSMonitoring
{
    public class ChannelSettings_t : IDataTransportType ,System.ICloneable,System.IEquatable<ChannelSettings_t>
    {
        /// <summary>
        /// Declares a bound of 4 on the sequence, but the constructors here do not check it. The
        /// property is get-only, so it is assigned only in a constructor and is otherwise changed
        /// through the sequence's own members.
        /// </summary>
        [Omg.Types.BoundAttribute(4)]
        public Omg.Types.ISequence<TransportMulticastSettings_t> multicast_settings {
            get;
        }

        [Omg.Types.BoundAttribute(255)]
        public string filter_expression { get; set; } = string.Empty;

        public int priority { get; set; }

        public ChannelSettings_t() {
            multicast_settings = new Renlarex.Types.Sequence<TransportMulticastSettings_t>();
        }

        /// <summary>
        /// Keeps the given sequence by reference instead of copying it.
        /// </summary>
        public ChannelSettings_t(
            Omg.Types.ISequence<TransportMulticastSettings_t> multicast_settings,
            string filter_expression,
            int priority) {
            this.multicast_settings = multicast_settings;
            this.filter_expression = filter_expression;
            this.priority = priority;
        }

        /// <summary>
        /// A null source returns early, which leaves multicast_settings null.
        /// </summary>
        public ChannelSettings_t(ChannelSettings_t other) {
            if (other == null) {
                return;
            }
            multicast_settings = new Renlarex.Types.Sequence<TransportMulticastSettings_t>(other.multicast_settings.Select(element => new TransportMulticastSettings_t(element)));
            filter_expression = other.filter_expression;
            priority = other.priority;
        }

        public object Clone() {
            return new ChannelSettings_t(this);
        }

        /// <summary>
        /// Hashes only the element count, not the elements. Sequences that are SequenceEqual always
        /// have the same count, so equal channels hash alike. For example, two channels with three
        /// different multicast entries each, but the same filter and priority, collide yet stay
        /// unequal.
        /// </summary>
        public override int GetHashCode() {
            var __h = new System.HashCode();
            __h.Add(multicast_settings.Count);
            __h.Add(filter_expression);
            __h.Add(priority);
            return __h.ToHashCode();
        }

        public bool Equals(ChannelSettings_t other) {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            // SequenceEqual calls TransportMulticastSettings_t.Equals on each pair in order, so
            // both the lengths and every element's fields must match.
            return        
                multicast_settings.SequenceEqual(other.multicast_settings) &&
                filter_expression.Equals(other.filter_expression) &&
                priority.Equals(other.priority);
        }

        public override bool Equals(object obj) {
            return Equals(obj as ChannelSettings_t);
        }

        public override string ToString() {
            return ChannelSettings_tSupport.Instance.ToString(this);
        }
    }
}
