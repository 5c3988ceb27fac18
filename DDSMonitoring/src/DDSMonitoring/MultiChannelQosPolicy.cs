/*
 * Holds a list of ChannelSettings_t plus a filter name. Copying rebuilds each channel with
 * ChannelSettings_t's copy constructor, which in turn rebuilds that channel's multicast entries,
 * so the deep copy reaches two levels down. Equals compares the channels in order and then the
 * filter name, while the hash uses only the channel count.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System.Linq;

namespace DDSMonitoring
{
    public class MultiChannelQosPolicy : IDataTransportType ,System.ICloneable,System.IEquatable<MultiChannelQosPolicy>
    {
        /// <summary>
        /// Declares a bound of 32 channels, which the constructors here do not check. The property
        /// is get-only and is set only in constructors.
        /// </summary>
        [Omg.Types.BoundAttribute(32)]
        public Omg.Types.ISequence<ChannelSettings_t> channels {
            get;
        }

        [Omg.Types.BoundAttribute(255)]
        public string filter_name { get; set; } = string.Empty;

        public MultiChannelQosPolicy() {
            channels = new Renlarex.Types.Sequence<ChannelSettings_t>();
        }

        /// <summary>
        /// Keeps the given sequence by reference instead of copying it.
        /// </summary>
        public MultiChannelQosPolicy(
            Omg.Types.ISequence<ChannelSettings_t> channels,
            string filter_name) {
            this.channels = channels;
            this.filter_name = filter_name;
        }

        /// <summary>
        /// A null source returns early, which leaves channels null.
        /// </summary>
        public MultiChannelQosPolicy(MultiChannelQosPolicy other) {
            if (other == null) {
                return;
            }
            channels = new Renlarex.Types.Sequence<ChannelSettings_t>(other.channels.Select(element => new ChannelSettings_t(element)));
            filter_name = other.filter_name;
        }

        public object Clone() {
            return new MultiChannelQosPolicy(this);
        }

        /// <summary>
        /// Equal policies always have the same channel count, so hashing only the count keeps
        /// GetHashCode consistent with Equals.
        /// </summary>
        public override int GetHashCode() {
            var __h = new System.HashCode();
            __h.Add(channels.Count);
            __h.Add(filter_name);
            return __h.ToHashCode();
        }

        public bool Equals(MultiChannelQosPolicy other) {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            // Compares each channel pair with ChannelSettings_t.Equals, which in turn compares
            // that channel's multicast entries in order.
            return        
                channels.SequenceEqual(other.channels) &&
                filter_name.Equals(other.filter_name);
        }

        public override bool Equals(object obj) {
            return Equals(obj as MultiChannelQosPolicy);
        }

        public override string ToString() {
            return MultiChannelQosPolicySupport.Instance.ToString(this);
        }
    }
}
