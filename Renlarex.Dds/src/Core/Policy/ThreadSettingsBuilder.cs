using System.Collections.Immutable;
using Renlarex.Debug;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.NativeInterface;
using Renlarex.Utility;
using static Renlarex.Debug.ConnextDebug;
using static Renlarex.Dds.NativeInterface.DdsTypesUtility;
using static Renlarex.Dds.NativeInterface.Generated.NativeMethods;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// A builder for <see cref="ThreadSettings"/> instances.
    /// </summary>
    public sealed class ThreadSettingsBuilder
    {
        /// <summary>
        /// Create a builder populated with the values of existing
        /// <see cref="ThreadSettings"/> data.
        /// </summary>
        /// <param name="data">
        /// Data to initialize the builder.
        /// </param>
        public ThreadSettingsBuilder(ThreadSettings data)
        {
            Mask = data.Mask;
            Priority = data.Priority;
            StackSize = data.StackSize;
            // ToBuilder gives this builder its own mutable copy, so adding or removing CPUs here
            // leaves the source ThreadSettings unchanged.
            CpuList = data.CpuList.ToBuilder();
            CpuRotation = data.CpuRotation;
            NumUses = data.NumUses;
        }


        /// <summary>
        /// Properties keep their defaults here, so CpuList stays null until it is assigned.
        /// </summary>
        internal ThreadSettingsBuilder()
        {
        }


        public ThreadSettingsKind Mask { get; set; }

        public int Priority { get; set; }

        public int StackSize { get; set; }

        public ImmutableList<int>.Builder CpuList { get; set; }

        public CpuRotationKind CpuRotation { get; set; }


        /// <summary>
        /// Create a <see cref="ThreadSettings"/> instance with the
        /// current state of the builder.
        /// </summary>
        /// <returns>
        /// The new <see cref="ThreadSettings"/>.
        /// </returns>
        public ThreadSettings Build()
        {
            // The new ThreadSettings is built from this builder's current values, so later edits
            // to the builder go through whatever copying that constructor does.
            return new ThreadSettings(this);
        }

        /// <summary>
        /// NumUses has no setter, so it keeps whatever the copy constructor read from the source
        /// and stays zero for a builder made by the internal constructor.
        /// </summary>
        internal int NumUses { get; }
    }
}
