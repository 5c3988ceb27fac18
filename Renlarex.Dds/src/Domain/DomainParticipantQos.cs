/*
 * Holds a domain participant's QoS as sixteen managed policy objects, converted from and to the
 * native DDS_DomainParticipantQos struct. Instances have no public setters: each With method
 * returns a shallow copy with one policy swapped, so policies that are not replaced are shared
 * between copies. FromNative fills every policy from a native struct, and ToNative starts from
 * native defaults and writes each policy back, handing the caller a struct it must finalize. The
 * ToString variants convert to native, then run the native print call twice, first to size the
 * text and then to fill it.
 */
using System;
using System.Diagnostics;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Utility;
using Renlarex.Dds.NativeInterface.Generated;
using static Renlarex.Dds.NativeInterface.Helpers.ReturnCode;
using Ref = Renlarex.Dds.NativeInterface.Helpers.Ref<int>;

namespace Renlarex.Dds.Domain
{
    [DebuggerDisplay("DomainParticipantQos")]
    public sealed class DomainParticipantQos : IEquatable<DomainParticipantQos>
    {
        /// <summary>
        /// Built once, when the type is first used, by the private constructor from the native
        /// defaults; the With methods never alter it, since they work on copies.
        /// </summary>
        public static DomainParticipantQos Default { get; } = new DomainParticipantQos();

        /// <summary>
        /// Reads the native default participant QoS into a temporary struct and copies it into
        /// managed policies; the struct is finalized in the finally block whether or not FromNative
        /// throws, so no policy built here may depend on it afterwards.
        /// </summary>
        private DomainParticipantQos()
        {
            DDS_DomainParticipantQos native;
            DDS_DomainParticipantQos.initialize(out native);
            try
            {
                DDS_DomainParticipantQos.get_defaultI(ref native);
                FromNative(ref native);
            }
            finally
            {
                DDS_DomainParticipantQos.finalize(ref native);
            }
        }

        /// <summary>
        /// Copies policies out of a struct the caller supplies; unlike the private constructor it
        /// does not finalize the struct, so ownership stays with the caller.
        /// </summary>
        internal DomainParticipantQos(ref DDS_DomainParticipantQos native)
        {
            FromNative(ref native);
        }

        public UserData UserData { get; private set; }
        public EntityFactory EntityFactory { get; private set; }
        public WireProtocol WireProtocol { get; private set; }
        public TransportBuiltin TransportBuiltin { get; private set; }
        public TransportUnicast TransportUnicast { get; private set; }
        public Discovery Discovery { get; private set; }
        public DomainParticipantResourceLimits ResourceLimits { get; private set; }
        public Event Event { get; private set; }
        public ReceiverPool ReceiverPool { get; private set; }
        public Database Database { get; private set; }
        public DiscoveryConfig DiscoveryConfig { get; private set; }
        public ExclusiveArea ExclusiveArea { get; private set; }
        public Property Property { get; private set; }
        public EntityName ParticipantName { get; private set; }
        public Service Service { get; private set; }
        public Partition Partition { get; private set; }

        /// <summary>
        /// Every policy-taking With method follows this pattern: shallow-copy, replace one
        /// property, return the copy, leaving this instance untouched. Because MemberwiseClone
        /// copies references, the other fifteen policies are the same objects in both instances.
        /// </summary>
        public DomainParticipantQos WithEntityFactory(EntityFactory policy)
        {
            var clone = ShallowClone();
            clone.EntityFactory = policy.NotNull();
            return clone;
        }

        public DomainParticipantQos WithUserData(UserData policy)
        {
            var clone = ShallowClone();
            clone.UserData = policy.NotNull();
            return clone;
        }

        public DomainParticipantQos WithWireProtocol(WireProtocol policy)
        {
            var clone = ShallowClone();
            clone.WireProtocol = policy.NotNull();
            return clone;
        }

        /// <summary>
        /// Every builder-action overload hands the action to the current policy's With and routes
        /// the result through the policy overload, so the NotNull step and the copy happen in one
        /// place.
        /// </summary>
        public DomainParticipantQos WithWireProtocol(Action<WireProtocolBuilder> build)
        {
            return WithWireProtocol(WireProtocol.With(build));
        }

        public DomainParticipantQos WithTransportBuiltin(TransportBuiltin policy)
        {
            var clone = ShallowClone();
            clone.TransportBuiltin = policy.NotNull();
            return clone;
        }

        public DomainParticipantQos WithTransportBuiltin(Action<TransportBuiltinBuilder> build)
        {
            return WithTransportBuiltin(TransportBuiltin.With(build));
        }

        public DomainParticipantQos WithTransportUnicast(TransportUnicast policy)
        {
            var clone = ShallowClone();
            clone.TransportUnicast = policy.NotNull();
            return clone;
        }

        /// <summary>
        /// TransportUnicast is edited through the builder of an immutable list of
        /// TransportUnicastSettings, not a dedicated builder type.
        /// </summary>
        public DomainParticipantQos WithTransportUnicast(
            Action<System.Collections.Immutable.ImmutableList<TransportUnicastSettings>.Builder> build)
        {
            return WithTransportUnicast(TransportUnicast.With(build));
        }

        public DomainParticipantQos WithDiscovery(Discovery policy)
        {
            var clone = ShallowClone();
            clone.Discovery = policy.NotNull();
            return clone;
        }

        public DomainParticipantQos WithDiscovery(Action<DiscoveryBuilder> build)
        {
            return WithDiscovery(Discovery.With(build));
        }

        public DomainParticipantQos WithDatabase(Database policy)
        {
            var clone = ShallowClone();
            clone.Database = policy.NotNull();
            return clone;
        }

        public DomainParticipantQos WithDatabase(Action<DatabaseBuilder> build)
        {
            return WithDatabase(Database.With(build));
        }

        public DomainParticipantQos WithDiscoveryConfig(DiscoveryConfig policy)
        {
            var clone = ShallowClone();
            clone.DiscoveryConfig = policy.NotNull();
            return clone;
        }

        public DomainParticipantQos WithDiscoveryConfig(Action<DiscoveryConfigBuilder> build)
        {
            return WithDiscoveryConfig(DiscoveryConfig.With(build));
        }

        public DomainParticipantQos WithResourceLimits(DomainParticipantResourceLimits policy)
        {
            var clone = ShallowClone();
            clone.ResourceLimits = policy.NotNull();
            return clone;
        }

        public DomainParticipantQos WithResourceLimits(Action<DomainParticipantResourceLimitsBuilder> build)
        {
            return WithResourceLimits(ResourceLimits.With(build));
        }

        public DomainParticipantQos WithEvent(Event policy)
        {
            var clone = ShallowClone();
            clone.Event = policy.NotNull();
            return clone;
        }

        public DomainParticipantQos WithEvent(Action<EventBuilder> build)
        {
            return WithEvent(Event.With(build));
        }

        public DomainParticipantQos WithReceiverPool(ReceiverPool policy)
        {
            var clone = ShallowClone();
            clone.ReceiverPool = policy.NotNull();
            return clone;
        }

        public DomainParticipantQos WithReceiverPool(Action<ReceiverPoolBuilder> build)
        {
            return WithReceiverPool(ReceiverPool.With(build));
        }

        public DomainParticipantQos WithParticipantName(EntityName policy)
        {
            var clone = ShallowClone();
            clone.ParticipantName = policy.NotNull();
            return clone;
        }

        public DomainParticipantQos WithParticipantName(Action<EntityNameBuilder> build)
        {
            return WithParticipantName(ParticipantName.With(build));
        }

        public DomainParticipantQos WithProperty(Property policy)
        {
            var clone = ShallowClone();
            clone.Property = policy.NotNull();
            return clone;
        }

        /// <summary>
        /// Property entries are edited through the builder of an immutable dictionary keyed by
        /// string.
        /// </summary>
        public DomainParticipantQos WithProperty(
            Action<System.Collections.Immutable.ImmutableDictionary<string, Property.Entry>.Builder> build)
        {
            return WithProperty(Property.With(build));
        }

        public DomainParticipantQos WithExclusiveArea(ExclusiveArea policy)
        {
            var clone = ShallowClone();
            clone.ExclusiveArea = policy.NotNull();
            return clone;
        }

        public DomainParticipantQos WithExclusiveArea(Action<ExclusiveAreaBuilder> build)
        {
            return WithExclusiveArea(ExclusiveArea.With(build));
        }

        public DomainParticipantQos WithService(Service policy)
        {
            var clone = ShallowClone();
            clone.Service = policy.NotNull();
            return clone;
        }

        public DomainParticipantQos WithService(Action<ServiceBuilder> build)
        {
            return WithService(Service.With(build));
        }

        public DomainParticipantQos WithPartition(Partition policy)
        {
            var clone = ShallowClone();
            clone.Partition = policy.NotNull();
            return clone;
        }

        /// <summary>
        /// Copies the sixteen property references without copying the policy objects themselves.
        /// </summary>
        private DomainParticipantQos ShallowClone()
        {
            return (DomainParticipantQos)MemberwiseClone();
        }

        /// <summary>
        /// Builds a fresh policy object for each native member, replacing any set before.
        /// EntityFactory and Property come from static FromNative factories, and the rest from
        /// constructors that take the native field by reference. All sixteen properties are
        /// assigned here, so a new policy property must also be added to ToNative, Equals and
        /// GetHashCode.
        /// </summary>
        private void FromNative(ref DDS_DomainParticipantQos native)
        {
            UserData = new UserData(ref native.user_data);
            EntityFactory = EntityFactory.FromNative(ref native.entity_factory);
            WireProtocol = new WireProtocol(ref native.wire_protocol);
            TransportBuiltin = new TransportBuiltin(ref native.transport_builtin);
            TransportUnicast = new TransportUnicast(ref native.default_unicast);
            Discovery = new Discovery(ref native.discovery);
            Database = new Database(ref native.database);
            DiscoveryConfig = new DiscoveryConfig(ref native.discovery_config);
            ResourceLimits = new DomainParticipantResourceLimits(ref native.resource_limits);
            Event = new Event(ref native.@event);
            ReceiverPool = new ReceiverPool(ref native.receiver_pool);
            ParticipantName = new EntityName(ref native.participant_name);
            Property = Property.FromNative(ref native.property);
            ExclusiveArea = new ExclusiveArea(ref native.exclusive_area);
            Service = new Service(ref native.service);
            Partition = new Partition(ref native.partition);
        }

        /// <summary>
        /// Produces a native struct that the caller owns and must finalize, as ToStringImpl does.
        /// On any exception the struct is finalized here and the exception is rethrown. The struct
        /// starts from the native defaults, so any native member not written below keeps its
        /// default value, and each policy then writes its own member.
        /// </summary>
        internal void ToNative(out DDS_DomainParticipantQos native)
        {
            DDS_DomainParticipantQos.initialize(out native);
            DDS_DomainParticipantQos.get_defaultI(ref native);
            // The discovery and discovery_config members are released right after being filled
            // with defaults, before Discovery.ToNative and DiscoveryConfig.ToNative write them
            // below; the other members are written over their default contents without this step.
            DDS_DiscoveryQosPolicy.finalize(ref native.discovery);
            DDS_DiscoveryConfigQosPolicy.finalize(ref native.discovery_config);
            try
            {
                UserData.ToNative(ref native.user_data);
                EntityFactory.ToNative(ref native.entity_factory);
                WireProtocol.ToNative(ref native.wire_protocol);
                TransportBuiltin.ToNative(ref native.transport_builtin);
                TransportUnicast.ToNative(ref native.default_unicast);
                Discovery.ToNative(ref native.discovery);
                Database.ToNative(ref native.database);
                DiscoveryConfig.ToNative(ref native.discovery_config);
                ResourceLimits.ToNative(ref native.resource_limits);
                Event.ToNative(ref native.@event);
                ReceiverPool.ToNative(ref native.receiver_pool);
                ParticipantName.ToNative(ref native.participant_name);
                Property.ToNative(ref native.property);
                ExclusiveArea.ToNative(ref native.exclusive_area);
                Service.ToNative(ref native.service);
                Partition.ToNative(ref native.partition);
            }
            catch
            {
                // Only the struct under construction is released, so a partly written struct never
                // reaches the caller.
                DDS_DomainParticipantQos.finalize(ref native);
                throw;
            }
        }

        /// <summary>
        /// Null gives false and the same instance gives true without comparing. Otherwise all
        /// sixteen policies must be equal, each compared by its own Equals, stopping at the first
        /// mismatch. For example, two copies that differ only in Partition pass fifteen checks and
        /// fail on the last.
        /// </summary>
        public bool Equals(DomainParticipantQos other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return UserData.Equals(other.UserData)
                && EntityFactory.Equals(other.EntityFactory)
                && WireProtocol.Equals(other.WireProtocol)
                && TransportBuiltin.Equals(other.TransportBuiltin)
                && TransportUnicast.Equals(other.TransportUnicast)
                && Discovery.Equals(other.Discovery)
                && Database.Equals(other.Database)
                && DiscoveryConfig.Equals(other.DiscoveryConfig)
                && ResourceLimits.Equals(other.ResourceLimits)
                && Event.Equals(other.Event)
                && ReceiverPool.Equals(other.ReceiverPool)
                && ParticipantName.Equals(other.ParticipantName)
                && Property.Equals(other.Property)
                && ExclusiveArea.Equals(other.ExclusiveArea)
                && Service.Equals(other.Service)
                && Partition.Equals(other.Partition);
        }

        /// <summary>
        /// Combines the same sixteen policies that Equals compares, so equal instances hash equally
        /// as long as each policy's hash agrees with its Equals. System.HashCode is seeded per
        /// process, so the value differs between runs.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(UserData);
            hashCode.Add(EntityFactory);
            hashCode.Add(WireProtocol);
            hashCode.Add(TransportBuiltin);
            hashCode.Add(TransportUnicast);
            hashCode.Add(Discovery);
            hashCode.Add(Database);
            hashCode.Add(DiscoveryConfig);
            hashCode.Add(ResourceLimits);
            hashCode.Add(Event);
            hashCode.Add(ReceiverPool);
            hashCode.Add(ParticipantName);
            hashCode.Add(Property);
            hashCode.Add(ExclusiveArea);
            hashCode.Add(Service);
            hashCode.Add(Partition);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Shared by every ToString overload. baseQos is used only when printAll is false, and a
        /// null format becomes a new QosPrintFormat.
        /// </summary>
        private string ToStringImpl(
            [AllowNull] DomainParticipantQos baseQos,
            [AllowNull] QosPrintFormat format,
            bool printAll)
        {
            // Both structs start as default so the finally block has a value to pass for each,
            // even when ToNative for either was never reached; baseNative stays default on the
            // printAll path.
            DDS_DomainParticipantQos native = default(DDS_DomainParticipantQos);
            DDS_DomainParticipantQos baseNative = default(DDS_DomainParticipantQos);
            try
            {
                // length receives the required buffer size: the first native call gets IntPtr.Zero
                // as its buffer and reports the size through pLength, which wraps length.
                int length = 0;
                var pLength = new Ref(ref length);
                ToNative(out native);
                if (format == null)
                {
                    format = new QosPrintFormat();
                }
                format.ToNative(out DDS_QosPrintFormat nativeFormat);
                // With printAll, the extension call receives the print-all sentinel in place of a
                // base QoS, so no base is converted.
                if (printAll)
                {
                    CheckResult(DDS_DomainParticipantQosExt.to_string_w_params(
                        in native,
                        IntPtr.Zero,
                        pLength.Pointer,
                        DDS_DomainParticipantQos.get_print_all_sentinelI(),
                        in nativeFormat));
                }
                else
                {
                    // A missing base becomes a new instance read from the native defaults, not the
                    // shared Default. It is then converted to baseNative so the native call can
                    // compare against it.
                    if (baseQos == null)
                    {
                        baseQos = new DomainParticipantQos();
                    }
                    baseQos.ToNative(out baseNative);

                    CheckResult(DDS_DomainParticipantQos.to_string_w_params(
                        in native,
                        IntPtr.Zero,
                        pLength.Pointer,
                        in baseNative,
                        in nativeFormat));
                }
                // Second pass: the same call, with the same native structs and format, now fills a
                // buffer of the size reported by the first pass, and the text is read back before
                // the buffer is disposed.
                using (var cstr = new CString(length))
                {
                    if (printAll)
                    {
                        CheckResult(DDS_DomainParticipantQosExt.to_string_w_params(
                            in native,
                            (IntPtr)cstr,
                            pLength.Pointer,
                            DDS_DomainParticipantQos.get_print_all_sentinelI(),
                            in nativeFormat));
                    }
                    else
                    {
                        CheckResult(DDS_DomainParticipantQos.to_string_w_params(
                            in native,
                            (IntPtr)cstr,
                            pLength.Pointer,
                            in baseNative,
                            in nativeFormat));
                    }
                    return cstr.ToString();
                }
            }
            finally
            {
                // Releases both native structs on every exit path, including when a call in the
                // try block throws.
                DDS_DomainParticipantQos.finalize(ref native);
                DDS_DomainParticipantQos.finalize(ref baseNative);
            }
        }

        /// <summary>
        /// Prints against a default base QoS using the default format.
        /// </summary>
        public override string ToString()
        {
            return ToStringImpl(null, null, false);
        }

        public string ToString(QosPrintFormat format)
        {
            return ToStringImpl(null, format, false);
        }

        public string ToString(DomainParticipantQos baseQos, QosPrintFormat format = null)
        {
            return ToStringImpl(baseQos, format, false);
        }

        /// <summary>
        /// The QosPrintAll argument only selects this overload; its value is not read, and printing
        /// goes through the print-all sentinel with no base.
        /// </summary>
        public string ToString(QosPrintAll baseQos, QosPrintFormat format = null)
        {
            return ToStringImpl(null, format, true);
        }
    }
}
