using Renlarex.Debug;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Impl;
using Renlarex.Utility;
using Omg.Dds.Core;
using static Renlarex.Debug.ConnextDebug;
using static Renlarex.Dds.Core.Policy.InternalMarshalers;
using static Renlarex.Dds.NativeInterface.DdsTypesUtility;
using static Renlarex.Dds.NativeInterface.Generated.NativeMethods;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// A builder for <see cref="TimeBasedFilter"/> instances.
    /// </summary>
    public sealed class TimeBasedFilterBuilder
    {
        /// <summary>
        /// Create a builder populated with the values of existing
        /// <see cref="TimeBasedFilter"/> data.
        /// </summary>
        /// <param name="data">
        /// Data to initialize the builder.
        /// </param>
        public TimeBasedFilterBuilder(TimeBasedFilter data)
        {
            // Duration is copied by value, so later changes to this builder cannot alter the
            // source filter.
            MinimumSeparation = data.MinimumSeparation;
        }


        /// <summary>
        /// With this constructor MinimumSeparation starts as the default Duration value.
        /// </summary>
        internal TimeBasedFilterBuilder()
        {
        }


        public Duration MinimumSeparation { get; set; }


        /// <summary>
        /// Create a <see cref="TimeBasedFilter"/> instance with the
        /// current state of the builder.
        /// </summary>
        /// <returns>
        /// The new <see cref="TimeBasedFilter"/>.
        /// </returns>
        public TimeBasedFilter Build()
        {
            // Every call yields a new TimeBasedFilter holding the separation in effect at that
            // moment.
            return new TimeBasedFilter(this);
        }
    }

}
