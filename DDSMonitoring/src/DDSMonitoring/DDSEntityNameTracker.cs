using System;
using Renlarex.Dds;
using Renlarex.Dds.Core;
using Renlarex.Dds.Domain;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using Renlarex.Dds.Publication;
using DDSMonitoring;

namespace DDSMonitoring
{
    /// <summary>
    /// Serialization support for RENLAREXInstanceHandle. Monitoring readers and writers need it to put
    /// this type on the bus.
    /// </summary>
    public class RENLAREXInstanceHandleSupport : TypeSupport<RENLAREXInstanceHandle>
    {
        /// <summary>
        /// Instance is built by the environment's type-support factory on first use of this class,
        /// so code that needs the support for RENLAREXInstanceHandle should use Instance instead of
        /// calling the public constructor again.
        /// </summary>
        public static RENLAREXInstanceHandleSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal
            .TypeSupportFactory.CreateTypeSupport<
                RENLAREXInstanceHandleSupport, RENLAREXInstanceHandle>();

        /// <summary>
        /// Each support pairs a generated plugin, which serializes the type, with a lazily built
        /// dynamic type that describes it. Every class below follows the same pattern, and the type
        /// argument must match the plugin or the two will disagree.
        /// </summary>
        public RENLAREXInstanceHandleSupport() : base(
            new Implementation.RENLAREXInstanceHandlePlugin(),
            new Lazy<Renlarex.Types.Dynamic.DynamicType>(
                () => {
                    // The dynamic type description is built only when the Lazy value is first
                    // read, so registration does not pay for it if nothing asks for the type's
                    // structure.
                    return Implementation.RENLAREXInstanceHandlePlugin
                        .CreateDynamicType(true);
                }))
        {
        }
    }
    
    /// <summary>
    /// Serialization support for DomainId_t, built the same way as the support for
    /// RENLAREXInstanceHandle.
    /// </summary>
    public class DomainId_tSupport : TypeSupport<DomainId_t>
    {
        public static DomainId_tSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal
            .TypeSupportFactory.CreateTypeSupport<
                DomainId_tSupport, DomainId_t>();

        public DomainId_tSupport() : base(
            new Implementation.DomainId_tPlugin(),
            new Lazy<Renlarex.Types.Dynamic.DynamicType>(
                () => {
                    return Implementation.DomainId_tPlugin
                        .CreateDynamicType(true);
                }))
        {
        }
    }
    
    /// <summary>
    /// Serialization support for BuiltinTopicKey_t, built the same way as the support for
    /// RENLAREXInstanceHandle.
    /// </summary>
    public class BuiltinTopicKey_tSupport : TypeSupport<BuiltinTopicKey_t>
    {
        public static BuiltinTopicKey_tSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal
            .TypeSupportFactory.CreateTypeSupport<
                BuiltinTopicKey_tSupport, BuiltinTopicKey_t>();

        public BuiltinTopicKey_tSupport() : base(
            new Implementation.BuiltinTopicKey_tPlugin(),
            new Lazy<Renlarex.Types.Dynamic.DynamicType>(
                () => {
                    return Implementation.BuiltinTopicKey_tPlugin
                        .CreateDynamicType(true);
                }))
        {
        }
    }
    
    /// <summary>
    /// Serialization support for InstanceHandle_t. It is a separate registration from
    /// RENLAREXInstanceHandle and has its own plugin.
    /// </summary>
    public class InstanceHandle_tSupport : TypeSupport<InstanceHandle_t>
    {
        public static InstanceHandle_tSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal
            .TypeSupportFactory.CreateTypeSupport<
                InstanceHandle_tSupport, InstanceHandle_t>();

        public InstanceHandle_tSupport() : base(
            new Implementation.InstanceHandle_tPlugin(),
            new Lazy<Renlarex.Types.Dynamic.DynamicType>(
                () => {
                    return Implementation.InstanceHandle_tPlugin
                        .CreateDynamicType(true);
                }))
        {
        }
    }
    
    /// <summary>
    /// Serialization support for ReturnCode_t, built the same way as the support for
    /// RENLAREXInstanceHandle.
    /// </summary>
    public class ReturnCode_tSupport : TypeSupport<ReturnCode_t>
    {
        public static ReturnCode_tSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal
            .TypeSupportFactory.CreateTypeSupport<
                ReturnCode_tSupport, ReturnCode_t>();

        public ReturnCode_tSupport() : base(
            new Implementation.ReturnCode_tPlugin(),
            new Lazy<Renlarex.Types.Dynamic.DynamicType>(
                () => {
                    return Implementation.ReturnCode_tPlugin
                        .CreateDynamicType(true);
                }))
        {
        }
    }
    
    /// <summary>
    /// Serialization support for QosPolicyId_t, built the same way as the support for
    /// RENLAREXInstanceHandle.
    /// </summary>
    public class QosPolicyId_tSupport : TypeSupport<QosPolicyId_t>
    {
        public static QosPolicyId_tSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal
            .TypeSupportFactory.CreateTypeSupport<
                QosPolicyId_tSupport, QosPolicyId_t>();

        public QosPolicyId_tSupport() : base(
            new Implementation.QosPolicyId_tPlugin(),
            new Lazy<Renlarex.Types.Dynamic.DynamicType>(
                () => {
                    return Implementation.QosPolicyId_tPlugin
                        .CreateDynamicType(true);
                }))
        {
        }
    }
    
    /// <summary>
    /// Serialization support for DataRepresentationId_t, built the same way as the support for
    /// RENLAREXInstanceHandle.
    /// </summary>
    public class DataRepresentationId_tSupport : TypeSupport<DataRepresentationId_t>
    {
        public static DataRepresentationId_tSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal
            .TypeSupportFactory.CreateTypeSupport<
                DataRepresentationId_tSupport, DataRepresentationId_t>();

        public DataRepresentationId_tSupport() : base(
            new Implementation.DataRepresentationId_tPlugin(),
            new Lazy<Renlarex.Types.Dynamic.DynamicType>(
                () => {
                    return Implementation.DataRepresentationId_tPlugin
                        .CreateDynamicType(true);
                }))
        {
        }
    }
    
    /// <summary>
    /// Serialization support for Duration_t, built the same way as the support for
    /// RENLAREXInstanceHandle.
    /// </summary>
    public class Duration_tSupport : TypeSupport<Duration_t>
    {
        public static Duration_tSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal
            .TypeSupportFactory.CreateTypeSupport<
                Duration_tSupport, Duration_t>();

        public Duration_tSupport() : base(
            new Implementation.Duration_tPlugin(),
            new Lazy<Renlarex.Types.Dynamic.DynamicType>(
                () => {
                    return Implementation.Duration_tPlugin
                        .CreateDynamicType(true);
                }))
        {
        }
    }
    
    /// <summary>
    /// Serialization support for Time_t, built the same way as the support for RENLAREXInstanceHandle.
    /// </summary>
    public class Time_tSupport : TypeSupport<Time_t>
    {
        public static Time_tSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal
            .TypeSupportFactory.CreateTypeSupport<
                Time_tSupport, Time_t>();

        public Time_tSupport() : base(
            new Implementation.Time_tPlugin(),
            new Lazy<Renlarex.Types.Dynamic.DynamicType>(
                () => {
                    return Implementation.Time_tPlugin
                        .CreateDynamicType(true);
                }))
        {
        }
    }
}
