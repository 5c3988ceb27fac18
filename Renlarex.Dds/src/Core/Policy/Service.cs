using System;
using Omg.Dds.Core.Policy;

namespace Renlarex.Dds.Core.Policy
{
    using InterfaceService = Renlarex.Dds.NativeInterface.Generated.DDS_ServiceQosPolicy;

    /// <summary>
    /// <para>The Service Qos, service_qos, is meant to capture the identity of the types of services
    /// offered by Connext DDS.
    /// </para>
    /// </summary>
    [Changeable(ChangeableWhen.UntilEnable)]
    public sealed class Service : IEquatable<Service>
    {
        /// <summary>
        /// Represents the kind of service.
        /// </summary>
        public ServiceKind Kind { get; }

        /// <summary>
        /// Represents the default state of a <c>Service</c> object.
        /// </summary>
        public static Service Default => Domain.DomainParticipantQos.Default.Service;

        /// <summary>
        /// Initializes an instance of <c>Service</c>.
        /// </summary>
        /// <param name="kind">Represents the kind of service.</param>
        public Service(ServiceKind kind)
        {
            // Stores the kind as given; an undefined ServiceKind value is not rejected.
            this.Kind = kind;
        }

        internal Service(ServiceBuilder data)
        {
            this.Kind = data.Kind;
        }

        internal Service(ref InterfaceService native)
        {
            // This is a plain numeric cast between enums, so ServiceKind and the native kind must
            // share numeric values. A native value with no matching ServiceKind member still
            // converts without error.
            this.Kind = (ServiceKind)native.kind;
        }

        /// <summary>
        /// <para>Create a new instance from the existing instance that is a mutated representation based on the builder.
        /// </para>
        /// <para>Copy the existing instance and modify it using <see cref="ServiceBuilder"/> to change the value of the individual parameters. </para>
        /// </summary>
        /// <param name="build">The lambda to use to construct the new instance.</param>
        /// <returns>The new instance filled using the current values of this instance and
        /// the builder.</returns>
        public Service With(Action<ServiceBuilder> build)
        {
            var builder = new ServiceBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(ref InterfaceService native)
        {
            // Reverses the native constructor's cast and relies on the same shared numbering.
            native.kind = (NativeInterface.Generated.DDS_ServiceQosPolicyKind)this.Kind;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            var hash = new HashCode();

            // Kind is the only state, so both the hash and equality depend on it alone.
            hash.Add(this.Kind);

            return hash.ToHashCode();
        }

        /// <inheritdoc />
        public override bool Equals(object other)
        {
            return this.Equals(other as Service);
        }

        /// <inheritdoc />
        public bool Equals(Service other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return this.Kind == other.Kind;
        }
    }
}
