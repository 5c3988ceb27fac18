/*
 * Holds an immutable list of channel settings and a filter name, and converts both to and from the
 * native multi-channel policy struct. New values come either from a MultiChannelBuilder or from a
 * native struct read field by field. The usual builder path is With: it seeds a builder from the
 * current instance, lets the caller edit it and builds a fresh object. ToNative writes the list
 * through the per-channel delegate and the name through StringHelper. Equality compares the
 * channels in order, then the filter name.
 */
namespace Renlarex.Dds.Core.Policy
{
    using System;
    using System.Collections.Immutable;
    using System.Linq;

    using Renlarex.Dds.NativeInterface.Generated;
    using Renlarex.Dds.NativeInterface.Helpers;
    
    using Omg.Dds.Core.Policy;
    using Omg.Dds.Core;
    using Renlarex.Dds.Publication;

    public sealed class MultiChannel : IEquatable<MultiChannel>
    {
        #region ValueProperty

        public ImmutableList<ChannelSettings> Channels
        {
            get;
        }

        #endregion ValueProperty

        public string FilterName
        {
            get;
        }

        #region Constructors

        /// <summary>
        /// ToImmutable freezes the builder's channel list, so later edits to the builder do not
        /// reach this instance.
        /// </summary>
        internal MultiChannel(MultiChannelBuilder data)
        {
            Channels = data.Channels.ToImmutable();
            FilterName = (data.FilterName);
        }

        #endregion Constructors

        public static MultiChannel Default
            => DataWriterQos.Default.MultiChannel;

        public MultiChannel With(
            Action<MultiChannelBuilder> build)
        {
            var builder = new MultiChannelBuilder(this);

            build(builder);

            return builder.Build();
        }

        #region NativeHandling

        internal MultiChannel(ref DDS_MultiChannelQosPolicy native)
        {
            Channels = native.channels.FromNative(
                ChannelSettings.FromNativeDelegate).ToImmutableList();
            FilterName = StringHelper.FromNative(native.filter_name);
        }

        internal void ToNative(ref DDS_MultiChannelQosPolicy native)
        {
            Channels.ToNative(out native.channels,
                ChannelSettings.ToNativeDelegate);
            StringHelper.ToNative(FilterName, ref native.filter_name);
        }

        #endregion NativeHandling

        #region ObjectOverridables

        /// <summary>
        /// Hashes only the channel count and the filter name. Lists that are equal under
        /// SequenceEqual have equal counts, so equal objects still hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = default;

            hash = HashCode.Combine(
                    Channels.Count,
                    FilterName);

            return hash;
        }

        public override bool Equals(object? other)
            => Equals(other as MultiChannel);

        public bool Equals(MultiChannel? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return
                Channels.SequenceEqual(other.Channels)
                && FilterName == other.FilterName;
        }

        #endregion ObjectOverridables
    }
}
