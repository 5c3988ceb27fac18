using System;
using Renlarex.Dds.Domain;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    /// <summary>
    /// Wrapper for a Connext C alias type or typedef.
    /// </summary>
    public class AliasTypePlugin : ITypePlugin, IDisposable
    {
        /// <summary>
        /// Constructs this alias type object from the DynamicType passed in.
        /// </summary>
        /// <param name="type">The DynamicType that backs this AliasType.</param>
        public AliasTypePlugin(DynamicType type)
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
            // Alias types always refuse registration; callers must register the type the alias
            // resolves to instead.
            throw new InvalidOperationException($"{this.GetType().FullName} cannot be registered");
        }
    }
}
