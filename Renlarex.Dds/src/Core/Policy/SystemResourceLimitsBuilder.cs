using Renlarex.Debug;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.NativeInterface;
using Renlarex.Utility;
using static Renlarex.Debug.ConnextDebug;
using static Renlarex.Dds.Core.Policy.InternalMarshalers;
using static Renlarex.Dds.NativeInterface.DdsTypesUtility;
using static Renlarex.Dds.NativeInterface.Generated.NativeMethods;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// A builder for <see cref="SystemResourceLimits"/> instances.
    /// </summary>
    public sealed class SystemResourceLimitsBuilder
    {
        /// <summary>
        /// Create a builder populated with the values of existing
        /// <see cref="SystemResourceLimits"/> data.
        /// </summary>
        /// <param name="data">
        /// Data to initialize the builder.
        /// </param>
        public SystemResourceLimitsBuilder(SystemResourceLimits data)
        {
            // Both limits are copied as they are, with no range or ordering check between the
            // initial and maximum counts.
            MaxObjectsPerThread = data.MaxObjectsPerThread;
            InitialObjectsPerThread = data.InitialObjectsPerThread;
        }


        /// <summary>
        /// A builder made here starts with both counts at zero rather than with any library
        /// defaults.
        /// </summary>
        internal SystemResourceLimitsBuilder()
        {
        }


        public int MaxObjectsPerThread { get; set; }

        public int InitialObjectsPerThread { get; set; }


        /// <summary>
        /// Create a <see cref="SystemResourceLimits"/> instance with the
        /// current state of the builder.
        /// </summary>
        /// <returns>
        /// The new <see cref="SystemResourceLimits"/>.
        /// </returns>
        public SystemResourceLimits Build()
        {
            // Every call yields a new SystemResourceLimits, so one builder can produce several
            // instances.
            return new SystemResourceLimits(this);
        }
    }

}
