using System;
using System.Linq;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Domain
{
    /// <summary>
    /// Determines a complete QoS configuration for a <see cref="DomainParticipantFactory" />.
    /// </summary>
    public sealed class DomainParticipantFactoryQos : IEquatable<DomainParticipantFactoryQos>
    {

        /// <summary>
        /// The DomainParticipantFactory default QoS values.
        /// </summary>
        public static DomainParticipantFactoryQos Default { get; } = CreateDefault();

        /// <summary>
        /// Controls the whether (and if so, how) new entities are automatically enabled
        /// when they are created.
        /// </summary>
        public EntityFactory EntityFactory { get; private set; }

        /// <summary>
        /// Controls the resource limits of the system.
        /// See <see cref="SystemResourceLimits" /> for more information.
        /// </summary>
        public SystemResourceLimits ResourceLimits { get; private set; }

        /// <summary>
        /// Configures the monitoring capabilities of all entities in this DomainParticipantFactory.
        /// </summary>
        public Monitoring Monitoring { get; private set; }

        /// <summary>
        /// Builds a fresh instance from the native initializer's values. The finally block releases
        /// the native struct even if a policy constructor throws. Default holds one such instance,
        /// built once when the type is first used.
        /// </summary>
        private static DomainParticipantFactoryQos CreateDefault()
        {
            DDS_DomainParticipantFactoryQos native;
            DDS_DomainParticipantFactoryQos.initialize(out native);
            try
            {
                return new DomainParticipantFactoryQos(ref native);
            }
            finally
            {
                DDS_DomainParticipantFactoryQos.finalize(ref native);
            }
        }

        /// <summary>
        /// Construct a DomainParticipantFactoryQos from its native representation.
        /// </summary>
        internal DomainParticipantFactoryQos(ref DDS_DomainParticipantFactoryQos native)
        {
            // The policy constructors only read from the native struct. Ownership and finalization
            // stay with the caller.
            EntityFactory = EntityFactory.FromNative(ref native.entity_factory);
            ResourceLimits = new SystemResourceLimits(ref native.resource_limits);
            Monitoring = new Monitoring(ref native.monitoring);
        }

        /// <summary>
        /// Returns a copy of this instance with <see cref="EntityFactory" /> modified.
        /// Controls the whether (and if so, how) new entities are automatically enabled
        /// when they are created.
        /// </summary>
        public DomainParticipantFactoryQos WithEntityFactory(Renlarex.Dds.Core.Policy.EntityFactory value)
        {
            // MemberwiseClone makes a shallow copy: the two untouched policies are shared by
            // reference with this instance, which itself is left unchanged.
            DomainParticipantFactoryQos qos = (DomainParticipantFactoryQos) MemberwiseClone();
            qos.EntityFactory = Renlarex.Utility.Nullable.NotNull(value);
            return qos;
        }

        /// <summary>
        /// Returns a copy of this instance with <see cref="ResourceLimits" /> modified.
        /// Controls the resource limits of the system. See <see cref="SystemResourceLimits" /> for more information.
        /// </summary>
        public DomainParticipantFactoryQos WithResourceLimits(SystemResourceLimits policy)
        {
            DomainParticipantFactoryQos qos = (DomainParticipantFactoryQos) MemberwiseClone();
            qos.ResourceLimits = Renlarex.Utility.Nullable.NotNull(policy);
            return qos;
        }

        /// <summary>
        /// Returns a new instance with a <see cref="ResourceLimits" /> that is the result of applying
        /// the modifications specified by calling the given method.
        /// </summary>
        /// <example>
        /// <code>
        /// var qos2 = qos.WithResourceLimits(resourceLimits => resourceLimits
        ///     .WithMaxTransports(20);
        /// </code>
        /// </example>
        public DomainParticipantFactoryQos WithResourceLimits(Action<SystemResourceLimitsBuilder> build)
        {
            // Starts from this instance's ResourceLimits, so anything the builder leaves alone
            // keeps its current value.
            return WithResourceLimits(ResourceLimits.With(build));
        }
        /// <summary>
        /// Converts this instance to its native representation.
        /// </summary>
        internal void ToNative(out DDS_DomainParticipantFactoryQos native)
        {
            // Initializing first gives every native field a starting state before each policy
            // writes into it. A failing return code throws before any policy is written. The
            // caller owns the filled struct and must finalize it, as ToStringImpl does.
            ReturnCode.CheckResult(DDS_DomainParticipantFactoryQos.initialize(out native));

            EntityFactory.ToNative(ref native.entity_factory);
            ResourceLimits.ToNative(ref native.resource_limits);
            Monitoring.ToNative(ref native.monitoring);
        }

        /// <summary>
        /// Returns a copy of this instance with <see cref="Monitoring" /> modified.
        /// Configures the monitoring capabilities of all entities in this DomainParticipantFactory.
        /// </summary>
        public DomainParticipantFactoryQos WithMonitoring(Monitoring value)
        {
            DomainParticipantFactoryQos qos = (DomainParticipantFactoryQos) MemberwiseClone();
            qos.Monitoring = Renlarex.Utility.Nullable.NotNull(value);
            return qos;
        }

        /// <summary>
        /// Returns a new instance with a <see cref="Monitoring" /> that is the result of applying
        /// the modifications specified by calling the given method.
        /// </summary>
        public DomainParticipantFactoryQos WithMonitoring(Action<MonitoringBuilder> build)
        {
            // Starts from this instance's Monitoring, so settings the builder leaves alone are
            // kept.
            return WithMonitoring(Monitoring.With(build));
        }


        public override bool Equals(object? other)
        {
            return Equals (other as DomainParticipantFactoryQos);
        }

        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(EntityFactory);
            hash.Add(ResourceLimits);
            hash.Add(Monitoring);
            return hash.ToHashCode();
        }

        public bool Equals(DomainParticipantFactoryQos? other)
        { 
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // Compares the same three policies that GetHashCode hashes, each through its own
            // Equals.
            return EntityFactory.Equals(other.EntityFactory)
                && ResourceLimits.Equals(other.ResourceLimits)
                && Monitoring.Equals(other.Monitoring);
        }

        private string ToStringImpl([Renlarex.Utility.AllowNull] DomainParticipantFactoryQos? baseQos, [Renlarex.Utility.AllowNull] Renlarex.Dds.Core.QosPrintFormat format, bool printAll)
        {
            // Both structs are declared before the try so the finally block can reach them on
            // every path.
            DDS_DomainParticipantFactoryQos native = new DDS_DomainParticipantFactoryQos(), baseQosNative = new DDS_DomainParticipantFactoryQos();
            try
            {
                // This is a two-pass query. The first call passes IntPtr.Zero as the buffer so the
                // native side only writes the required length into size through sizeRef. The
                // second call fills a buffer of that length.
                int size = 0;
                Ref<int> sizeRef = new Ref<int>(ref size);
                ToNative(out native);
                // A null format falls back to a newly built QosPrintFormat.
                var formatOrDefault = format ?? (format = new QosPrintFormat());
                formatOrDefault.ToNative(out var formatNative);
                // In print-all mode the print-all sentinel takes the place of a base QoS, so no
                // base is converted.
                if (printAll)
                {
                    ReturnCode.CheckResult(DDS_DomainParticipantFactoryQosExt.to_string_w_params(native,
                                                                                             IntPtr.Zero,
                                                                                             sizeRef.Pointer,
                                                                                             DDS_DomainParticipantFactoryQos.get_print_all_sentinelI(),
                                                                                             formatNative));
                }
                else
                {
                    // The output is measured against a base QoS. A null base uses freshly built
                    // defaults rather than the cached Default instance.
                    var baseQosOrDefault = baseQos ?? (baseQos = CreateDefault());
                    baseQosOrDefault.ToNative(out baseQosNative);
                    ReturnCode.CheckResult(DDS_DomainParticipantFactoryQos.to_string_w_params(native,
                                                                                             IntPtr.Zero,
                                                                                             sizeRef.Pointer,
                                                                                             baseQosNative,
                                                                                             formatNative));
                }

                // The second pass must take the same branch with the same arguments as the first.
                // Otherwise the length from the first pass may not fit the text.
                using (CString result = new CString(size))
                {
                    if (printAll)
                    {
                        ReturnCode.CheckResult(DDS_DomainParticipantFactoryQosExt.to_string_w_params(native,
                                                                                             result,
                                                                                             sizeRef.Pointer,
                                                                                             DDS_DomainParticipantFactoryQos.get_print_all_sentinelI(),
                                                                                             formatNative));
                    }
                    else
                    {
                        ReturnCode.CheckResult(DDS_DomainParticipantFactoryQos.to_string_w_params(native,
                                                                                             result,
                                                                                             sizeRef.Pointer,
                                                                                             baseQosNative,
                                                                                             formatNative));
                    }

                    return result.ToString();
                }
            }
            finally
            {
                // Both native structs are finalized on every path, including when any CheckResult
                // throws.
                DDS_DomainParticipantFactoryQos.finalize(ref native);
                DDS_DomainParticipantFactoryQos.finalize(ref baseQosNative);
            }
        }

        public override string ToString()
        {
            // Uses the default base QoS and the default print format.
            return ToStringImpl(baseQos: null, format: null, printAll: false);
        }

        public string ToString(QosPrintFormat format)
        {
            return ToStringImpl(baseQos: null, format: format, printAll: false);
        }

        public string ToString(DomainParticipantFactoryQos baseQos, QosPrintFormat? format = null)
        {
            return ToStringImpl(baseQos, format, printAll: false);
        }

        /// <summary>
        /// Passing a QosPrintAll selects the print-all sentinel instead of a comparison base.
        /// </summary>
        public string ToString(QosPrintAll baseQos, QosPrintFormat? format = null)
        {
            return ToStringImpl(baseQos: null, format, printAll: true);
        }
    }
}
