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
    /// A builder for <see cref="TransportBuiltin"/> instances.
    /// </summary>
    public sealed class TransportBuiltinBuilder
    {
        /// <summary>
        /// Create a builder populated with the values of existing
        /// <see cref="TransportBuiltin"/> data.
        /// </summary>
        /// <param name="data">
        /// Data to initialize the builder.
        /// </param>
        public TransportBuiltinBuilder(TransportBuiltin data)
        {
            // The mask is copied as a whole, so every set flag carries over to the new builder.
            Mask = data.Mask;
        }


        /// <summary>
        /// A builder made here starts with the mask's zero value.
        /// </summary>
        internal TransportBuiltinBuilder()
        {
        }


        public TransportBuiltinMask Mask { get; set; }


        /// <summary>
        /// Create a <see cref="TransportBuiltin"/> instance with the
        /// current state of the builder.
        /// </summary>
        /// <returns>
        /// The new <see cref="TransportBuiltin"/>.
        /// </returns>
        public TransportBuiltin Build()
        {
            // Every call yields a new TransportBuiltin from the mask in effect at that moment.
            return new TransportBuiltin(this);
        }
    }

}
