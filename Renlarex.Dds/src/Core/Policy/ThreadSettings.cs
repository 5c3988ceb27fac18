using System;
using System.Collections.Immutable;
using System.Linq;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Policy
{
    using native = Renlarex.Dds.NativeInterface.Generated;

    /// <summary>
    /// Immutable thread settings. Equality covers the internal use count as well as the public
    /// settings, so two values with identical public members can still differ.
    /// </summary>
    public sealed class ThreadSettings : IEquatable<ThreadSettings>
    {
        /// <summary>
        /// The default value of this policy.
        /// </summary>
        public static ThreadSettings Default { get; } = CreateDefault();

        /// <summary>
        /// This property indicates which properties of ThreadSettings have been set.
        /// 
        /// If a mask is specified, only the settings specified in the mask are used. When
        /// a setting is not active, the behavior will depend on the middleware in use.
        /// </summary>
        public ThreadSettingsKind Mask { get; }

        /// <summary>
        /// This member controls the priority of the thread created by the middleware to spawn the
        /// corresponding DDS entity.
        /// </summary>
        public int Priority { get; }

        /// <summary>
        /// This member controls the size of the stack, in bytes, dedicated to the thread created by the
        /// middleware.
        /// </summary>
        public int StackSize { get; }

        /// <summary>
        /// This member controls the set of processors where the thread is allowed to run. Each
        /// item in the sequence must be the index of a valid processor within the node.
        /// </summary>
        public ImmutableList<int> CpuList { get; }

        /// <summary>
        /// This member controls the behavior of the set of processors specified above. If there is at least
        /// one processor specified in cpu_list, this member is taken into account.
        /// </summary>
        public CpuRotationKind CpuRotation { get; }

        /// <summary>
        /// Not public. It is carried through so that a native-to-managed-to-native round trip keeps
        /// num_uses.
        /// </summary>
        internal int NumUses { get; }

        /// <summary>
        /// Static initializers run in textual order. Default is the first static member, so this
        /// must not rely on any static declared after it.
        /// </summary>
        private static ThreadSettings CreateDefault()
        {
            native::DDS_ThreadSettings_t native_default;
            // finalize runs even if the constructor throws, so the native structure initialized
            // here is always released. The managed instance must be fully built before that
            // happens.
            native::DDS_ThreadSettings_t.initialize(out native_default);
            try
            {
                return new ThreadSettings(ref native_default);
            }
            finally
            {
                native::DDS_ThreadSettings_t.finalize(ref native_default);
            }
        }

        internal ThreadSettings(ThreadSettingsBuilder data)
        {
            this.Mask = data.Mask;
            this.Priority = data.Priority;
            this.StackSize = data.StackSize;
            // Freezes the builder's list, so later changes to the builder do not show up in this
            // instance.
            this.CpuList = data.CpuList.ToImmutable();
            this.CpuRotation = data.CpuRotation;
            this.NumUses = data.NumUses;
        }

        internal ThreadSettings(ref DDS_ThreadSettings_t native)
        {
            // The native mask is an unsigned integer, and ToNative casts it back to uint. The enum
            // values must therefore match the native bits one for one.
            this.Mask = (ThreadSettingsKind) native.mask;
            this.Priority = native.priority;
            this.StackSize = native.stack_size;
            // Copies the native sequence into a managed immutable list, so the result stays valid
            // after the native structure is finalized.
            this.CpuList = NativeSeqWrapper<DDS_LongSeq, int>.FromNative(ref native.cpu_list).ToImmutableList();
            this.CpuRotation = (CpuRotationKind) native.cpu_rotation;
            this.NumUses = native.num_uses;
        }

        public ThreadSettings With(Action<ThreadSettingsBuilder> build)
        {
            var builder = new ThreadSettingsBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(ref DDS_ThreadSettings_t native)
        {
            native.mask = (uint) Mask;
            native.priority = Priority;
            native.stack_size = StackSize;
            // Rotation only matters when CpuList has at least one entry. It is still written every
            // time, so the round trip is exact.
            NativeSeqWrapper<DDS_LongSeq, int>.ToNative(CpuList, ref native.cpu_list);
            native.cpu_rotation = (DDS_ThreadSettingsCpuRotationKind) CpuRotation;
            native.num_uses = NumUses;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(Mask);
            hashCode.Add(Priority);
            hashCode.Add(StackSize);
            // Hashes only the list length, not the entries. Values that compare equal have equal
            // lengths, so the hash stays consistent with Equals. Lists of the same length but
            // different contents just collide.
            hashCode.Add(CpuList.Count);
            hashCode.Add(CpuRotation);
            hashCode.Add(NumUses);
            return hashCode.ToHashCode();
        }

        /// <inheritdoc />
        public override bool Equals(object other) => Equals(other as ThreadSettings);

        /// <inheritdoc />
        public bool Equals(ThreadSettings other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            return (Mask == other.Mask)
                    && (Priority == other.Priority)
                    && (StackSize == other.StackSize)
                    && (CpuList.SequenceEqual(other.CpuList))
                    && (CpuRotation == other.CpuRotation)
                    && (NumUses == other.NumUses);
        }
    }
}
