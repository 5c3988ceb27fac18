using Renlarex.Debug;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.NativeInterface;
using Renlarex.Utility;
using Omg.Dds.Core;
using static Renlarex.Debug.ConnextDebug;
using static Renlarex.Dds.NativeInterface.DdsTypesUtility;
using static Renlarex.Dds.NativeInterface.Generated.NativeMethods;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// A builder for <see cref="TopicQueryDispatch"/> instances.
    /// </summary>
    public sealed class TopicQueryDispatchBuilder
    {
        /// <summary>
        /// Create a builder populated with the values of existing
        /// <see cref="TopicQueryDispatch"/> data.
        /// </summary>
        /// <param name="data">
        /// Data to initialize the builder.
        /// </param>
        public TopicQueryDispatchBuilder(TopicQueryDispatch data)
        {
            // All three values are copied unchecked, including a non-positive period or sample
            // count.
            Enable = data.Enable;
            PublicationPeriod = data.PublicationPeriod;
            SamplesPerPeriod = data.SamplesPerPeriod;
        }


        /// <summary>
        /// A builder made here starts disabled, with a default period and zero samples per period.
        /// </summary>
        internal TopicQueryDispatchBuilder()
        {
        }


        public bool Enable { get; set; }

        public Duration PublicationPeriod { get; set; }

        public int SamplesPerPeriod { get; set; }


        /// <summary>
        /// Create a <see cref="TopicQueryDispatch"/> instance with the
        /// current state of the builder.
        /// </summary>
        /// <returns>
        /// The new <see cref="TopicQueryDispatch"/>.
        /// </returns>
        public TopicQueryDispatch Build()
        {
            // Every call yields a new TopicQueryDispatch, so a builder can be reused after Build.
            return new TopicQueryDispatch(this);
        }
    }

}
