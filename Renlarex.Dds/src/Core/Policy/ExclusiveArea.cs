/*
 * Holds a flag for using a shared exclusive area, plus an internal level, and converts both to and
 * from the native DDS_ExclusiveAreaQosPolicy struct. The public constructor sets only the flag, so
 * Level keeps AutoLevel unless a builder or a native struct supplies another value. Equality and
 * hashing both include Level, so two instances with the same flag but different levels are not
 * equal.
 */
using System;
using Omg.Dds.Core;
using Omg.Dds.Core.Policy;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class ExclusiveArea : IEquatable<ExclusiveArea>
    {
        /// <summary>
        /// This is the Level value used when none is supplied, namely the property initializer and
        /// the public constructor.
        /// </summary>
        internal const int AutoLevel = -1;

        public bool UseSharedExclusiveArea { get; }

        internal int Level { get; } = AutoLevel;

        public static ExclusiveArea Default
        {
            get
            {
                return Domain.DomainParticipantQos.Default.ExclusiveArea;
            }
        }

        /// <summary>
        /// Only the flag is set here; Level keeps its initializer value, AutoLevel (-1).
        /// </summary>
        public ExclusiveArea(bool useSharedExclusiveArea)
        {
            UseSharedExclusiveArea = useSharedExclusiveArea;
        }

        internal ExclusiveArea(ExclusiveAreaBuilder data)
        {
            UseSharedExclusiveArea = data.UseSharedExclusiveArea;
            Level = data.Level;
        }

        internal ExclusiveArea(
            ref Renlarex.Dds.NativeInterface.Generated.DDS_ExclusiveAreaQosPolicy native)
        {
            // The flag goes through GlobalHelpers.FromNative, and the level is then copied as is,
            // including any negative value.
            UseSharedExclusiveArea = Renlarex.Dds.NativeInterface.Helpers.GlobalHelpers.FromNative(
                native.use_shared_exclusive_area);
            Level = native.level;
        }

        public ExclusiveArea With(Action<ExclusiveAreaBuilder> build)
        {
            ExclusiveAreaBuilder builder = new ExclusiveAreaBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(
            ref Renlarex.Dds.NativeInterface.Generated.DDS_ExclusiveAreaQosPolicy native)
        {
            // The level is written unchanged, so an instance built with the public constructor
            // sends AutoLevel (-1) to the native struct.
            native.use_shared_exclusive_area = Renlarex.Dds.NativeInterface.Helpers.GlobalHelpers.ToNative(
                UseSharedExclusiveArea);
            native.level = Level;
        }

        public override int GetHashCode()
        {
            // Silence warning when using Roslyn compiler
            #pragma warning disable RS1024
            HashCode result = new HashCode();
            #pragma warning restore RS1024
            result.Add(UseSharedExclusiveArea);
            result.Add(Level);
            return result.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return Equals(other as ExclusiveArea);
        }

        public bool Equals(ExclusiveArea other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            return UseSharedExclusiveArea == other.UseSharedExclusiveArea
                && Level == other.Level;
        }
    }
}
