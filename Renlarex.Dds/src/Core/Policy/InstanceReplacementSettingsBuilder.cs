/*
 * Collects the three instance-removal kinds for an InstanceReplacementSettings policy. The values
 * can be copied from an existing policy or set one by one, and Build hands this builder to the
 * policy's constructor.
 */
using System.Collections.Immutable;
using Omg.Dds.Core;

#pragma warning disable CA1724  // type names should not match namespaces, naming cannot be changed

namespace Renlarex.Dds.Core.Policy
{
    public sealed class InstanceReplacementSettingsBuilder
    {
        /// <summary>
        /// Copies each removal kind (alive, disposed, no-writers) from the source, so a later Build
        /// starts from the same three values.
        /// </summary>
        public InstanceReplacementSettingsBuilder(InstanceReplacementSettings data)
        {
            AliveInstanceRemoval = data.AliveInstanceRemoval;
            DisposedInstanceRemoval = data.DisposedInstanceRemoval;
            NoWritersInstanceRemoval = data.NoWritersInstanceRemoval;
        }

        internal InstanceReplacementSettingsBuilder()
        { }

        public InstanceRemovalKind AliveInstanceRemoval { get; set; }

        public InstanceRemovalKind DisposedInstanceRemoval { get; set; }

        public InstanceRemovalKind NoWritersInstanceRemoval { get; set; }

        /// <summary>
        /// Each call constructs a new policy from the builder's current values, so the builder can
        /// be edited and built again.
        /// </summary>
        public InstanceReplacementSettings Build()
        {
            return new InstanceReplacementSettings(this);
        }
    }
}
