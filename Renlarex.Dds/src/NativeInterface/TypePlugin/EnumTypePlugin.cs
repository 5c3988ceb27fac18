using System;
using Renlarex.Dds.Domain;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    /// <summary>
    /// Wrapper for a Connext C enum type.
    /// </summary>
    public class EnumTypePlugin : ITypePlugin, IDisposable
    {
        /// <summary>
        /// Constructs this enum type object from the DynamicType passed in.
        /// </summary>
        /// <param name="type">The DynamicType that backs this EnumType.</param>
        public EnumTypePlugin(DynamicType type)
        {
            // Only the type is kept; this wrapper owns no native resources, which is why Dispose
            // is empty.
            this.DynamicType = type;
        }

        // ITypePlugin interface implementation
        /// <inheritdoc/>
        public DynamicType DynamicType { get; }

        /// <inheritdoc/>
        public void Dispose() { }

        /// <inheritdoc/>
        public void RegisterType(DomainParticipant participant, string typeName)
        {
            // Enum types always refuse registration; they can only take part as members of a
            // registrable type.
            throw new InvalidOperationException($"{this.GetType().FullName} cannot be registered");
        }
    }
}
