using System.Collections.Immutable;
using Renlarex.Debug;
using Renlarex.Dds.NativeInterface;
using Renlarex.Utility;
using static Renlarex.Debug.ConnextDebug;
using static Renlarex.Dds.Core.Policy.InternalMarshalers;
using static Renlarex.Dds.NativeInterface.DdsTypesUtility;
using static Renlarex.Dds.NativeInterface.Generated.NativeMethods;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// A builder for <see cref="TransportMulticast"/> instances.
    /// </summary>
    public sealed class TransportMulticastBuilder
    {
        /// <summary>
        /// Create a builder populated with the values of existing
        /// <see cref="TransportMulticast"/> data.
        /// </summary>
        /// <param name="data">
        /// Data to initialize the builder.
        /// </param>
        public TransportMulticastBuilder(TransportMulticast data)
        {
            // ToBuilder gives an independent mutable list, so edits here never reach the source
            // TransportMulticast's Value.
            Value = data.Value.ToBuilder();
            Kind = data.Kind;
        }


        /// <summary>
        /// Value stays null until it is assigned, since nothing here creates an empty list.
        /// </summary>
        internal TransportMulticastBuilder()
        {
        }


        public ImmutableList<TransportMulticastSettings>.Builder Value { get; set; }

        public TransportMulticastKind Kind { get; set; }


        /// <summary>
        /// Create a <see cref="TransportMulticast"/> instance with the
        /// current state of the builder.
        /// </summary>
        /// <returns>
        /// The new <see cref="TransportMulticast"/>.
        /// </returns>
        public TransportMulticast Build()
        {
            // The result reflects the list contents at the moment of this call.
            return new TransportMulticast(this);
        }
    }

}
