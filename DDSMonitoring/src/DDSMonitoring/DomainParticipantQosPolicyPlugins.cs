/*
 * Connects the DDSMonitoring QoS policy sample classes to native memory layouts and describes each
 * type to the Renlarex type system. Most types come in pairs. An unmanaged struct mirrors the
 * sample's members and fills, copies in, copies out and releases native storage through
 * Initialize, ToNative, FromNative and Destroy. A plugin class builds the matching dynamic struct
 * or alias through CreateDynamicType, with member names, indices, bounds and extensibility, and
 * gives it to its base class together with that struct. The struct's field order and the sequence
 * and string bounds it uses must stay in step with that description. Enum kinds get only an enum
 * plugin, and nested members go through their own unmanaged struct or Support singleton.
 */
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Dds.Topics;
using Renlarex.Types.Smart.Types;
using DDSMonitoring.Implementation;

namespace DDSMonitoring {
    #region Codecs
    #region WireProtocolQosPolicyAutoKindPlugin
    namespace Implementation {
        /// <summary>
        /// Describes the WireProtocolQosPolicyAutoKind enum to the type system; there is no
        /// unmanaged struct for it because WireProtocolQosPolicyUnmanaged stores the enum value
        /// directly.
        /// </summary>
        internal class WireProtocolQosPolicyAutoKindPlugin :
                Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin {
            /// <summary>
            /// The instance is built from the non-public factory, while the static builder defaults
            /// to the public one; the flag only selects which factory GetTypeFactory returns.
            /// </summary>
            public WireProtocolQosPolicyAutoKindPlugin() : base(CreateDynamicType(false)) {}
            internal static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
                // Values are fixed at 0, 1 and 2 and must match WireProtocolQosPolicyAutoKind,
                // since the unmanaged struct copies the enum field without translation; 0 is also
                // the value Initialize assigns.
                return Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic).BuildEnum().WithName("DDSMonitoring::WireProtocolQosPolicyAutoKind").AddMember(new Renlarex.Types.Dynamic.EnumMember("RTPS_AUTO_ID_FROM_IP", 0)).AddMember(new Renlarex.Types.Dynamic.EnumMember("RTPS_AUTO_ID_FROM_MAC", 1)).AddMember(new Renlarex.Types.Dynamic.EnumMember("RTPS_AUTO_ID_FROM_UUID", 2)).WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE).Create();

            }
        }
    }
    #endregion

    #region WireProtocolQosPolicyUnmanaged
    namespace Implementation {
        /// <summary>
        /// Native image of WireProtocolQosPolicy. Its nine fields appear in the same order as
        /// members 0 to 8 declared by WireProtocolQosPolicyPlugin, and the nested ports struct is
        /// held inline and converted by its own unmanaged type.
        /// </summary>
        public unsafe struct WireProtocolQosPolicyUnmanaged :
                Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<WireProtocolQosPolicy>{
            #region Constructors
            #endregion

            #region Members
            int participant_id;
            uint rtps_host_id;
            uint rtps_app_id;
            uint rtps_instance_id;
            /// <summary>
            /// Inline nested struct rather than a reference, so this struct's Initialize, ToNative,
            /// FromNative and Destroy each forward to it.
            /// </summary>
            RtpsWellKnownPorts_tUnmanaged rtps_well_known_ports;
            /// <summary>
            /// Held as a plain int although the dynamic type takes this member's type from
            /// RtpsReservedPortKindMaskSupport; the value is copied across unchanged in both
            /// directions.
            /// </summary>
            int rtps_reserved_port_mask;
            /// <summary>
            /// Stored as the managed enum itself, so its numeric values are the ones declared by
            /// WireProtocolQosPolicyAutoKindPlugin.
            /// </summary>
            WireProtocolQosPolicyAutoKind rtps_auto_id_kind;
            /// <summary>
            /// Booleans are kept as single bytes: 0 reads as false and any other value reads as
            /// true.
            /// </summary>
            byte compute_crc;
            byte check_crc;
            #region DeclareLength
            #endregion
            #endregion
            #region Methods
            /// <summary>
            /// Only the nested ports struct can own storage here, so it is the only thing released;
            /// when optionalsOnly is true this struct releases nothing at all.
            /// </summary>
            public void Destroy(bool optionalsOnly) {
                if (optionalsOnly) { return; }
                rtps_well_known_ports.Destroy(optionalsOnly);
            }
            /// <summary>
            /// Writes native values into a sample that already exists rather than creating one; the
            /// nested ports are copied into the object the sample already holds.
            /// </summary>
            public void FromNative(WireProtocolQosPolicy sample, bool keysOnly = false) {
                sample.participant_id = participant_id;
                sample.rtps_host_id = rtps_host_id;
                sample.rtps_app_id = rtps_app_id;
                sample.rtps_instance_id = rtps_instance_id;
                rtps_well_known_ports.FromNative(sample.rtps_well_known_ports, false);
                sample.rtps_reserved_port_mask = rtps_reserved_port_mask;
                sample.rtps_auto_id_kind = rtps_auto_id_kind;
                // Convert.ToBoolean on a byte gives true for any nonzero value, so a native 2
                // reads back as true.
                sample.compute_crc = Convert.ToBoolean(compute_crc);
                sample.check_crc = Convert.ToBoolean(check_crc);
            }
            /// <summary>
            /// Resets every field: new int(), new uint() and new byte() all give 0, so the CRC
            /// flags start false; the allocation flags reach only the nested ports struct.
            /// </summary>
            public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
                participant_id = new int();
                rtps_host_id = new uint();
                rtps_app_id = new uint();
                rtps_instance_id = new uint();
                rtps_well_known_ports.Initialize(allocatePointers, allocateMemory);
                rtps_reserved_port_mask = new int();
                // RTPS_AUTO_ID_FROM_IP is the enum member with value 0, matching the zero defaults
                // of the other fields.
                rtps_auto_id_kind = WireProtocolQosPolicyAutoKind.RTPS_AUTO_ID_FROM_IP;
                compute_crc = new byte();
                check_crc = new byte();
            }
            /// <summary>
            /// Copies the managed sample into this native struct field by field in member order;
            /// the nested ports object is converted by its own unmanaged struct.
            /// </summary>
            public void ToNative(WireProtocolQosPolicy sample, bool keysOnly = false) {
                participant_id = sample.participant_id;
                rtps_host_id = sample.rtps_host_id;
                rtps_app_id = sample.rtps_app_id;
                rtps_instance_id = sample.rtps_instance_id;
                rtps_well_known_ports.ToNative(sample.rtps_well_known_ports, false);
                rtps_reserved_port_mask = sample.rtps_reserved_port_mask;
                rtps_auto_id_kind = sample.rtps_auto_id_kind;
                // Convert.ToByte maps true to 1 and false to 0, so only those two values are
                // written from here.
                compute_crc = Convert.ToByte(sample.compute_crc);
                check_crc = Convert.ToByte(sample.check_crc);
            }
            #endregion
        }
    }
    #endregion

    #region WireProtocolQosPolicyPlugin
    namespace Implementation {
        /// <summary>
        /// Pairs WireProtocolQosPolicy with WireProtocolQosPolicyUnmanaged so the interpreted base
        /// plugin converts samples through that struct.
        /// </summary>
        internal class WireProtocolQosPolicyPlugin :
                Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<WireProtocolQosPolicy, WireProtocolQosPolicyUnmanaged> {
            /// <summary>
            /// The first argument is the fully qualified managed type name; the dynamic type is
            /// built once, when the plugin is constructed, using the non-public factory.
            /// </summary>
            internal WireProtocolQosPolicyPlugin() : base("global::DDSMonitoring.WireProtocolQosPolicy", false, CreateDynamicType(false)) {
            }

            /// <summary>
            /// Builds the struct description member by member; nested, alias and enum members come
            /// from their Support singletons with the same isPublic flag, so every part is built
            /// with the same visibility.
            /// </summary>
            public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
                var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
                var nativeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
                // Member indices 0 to 8 follow the field order of WireProtocolQosPolicyUnmanaged;
                // adding or reordering a member means changing both places together.
                var members = new Renlarex.Types.Dynamic.StructMember[] {
                    new Renlarex.Types.Dynamic.StructMember("participant_id", factory.GetPrimitiveType<int>(), 0, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("rtps_host_id", factory.GetPrimitiveType<uint>(), 1, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("rtps_app_id", factory.GetPrimitiveType<uint>(), 2, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("rtps_instance_id", factory.GetPrimitiveType<uint>(), 3, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("rtps_well_known_ports", RtpsWellKnownPorts_tSupport.Instance.GetDynamicTypeInternal(isPublic), 4, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("rtps_reserved_port_mask", RtpsReservedPortKindMaskSupport.Instance.GetDynamicTypeInternal(isPublic), 5, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("rtps_auto_id_kind", WireProtocolQosPolicyAutoKindSupport.Instance.GetDynamicTypeInternal(isPublic), 6, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("compute_crc", factory.GetPrimitiveType<bool>(), 7, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("check_crc", factory.GetPrimitiveType<bool>(), 8, false, false, false),
                };
                // CreateTypeWithAccessInfo binds the built struct to the unmanaged layout; this
                // policy is EXTENSIBLE, whereas the settings element types further down are FINAL.
                return nativeFactory.CreateTypeWithAccessInfo<WireProtocolQosPolicyUnmanaged>(factory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE).WithName("DDSMonitoring::WireProtocolQosPolicy").AddMembers(members));
            }
        }
    }
    #endregion

    #region TransportBuiltinKindMaskUnmanaged
    namespace Implementation {
        /// <summary>
        /// Native image of the TransportBuiltinKindMask alias: one int copied straight across, with
        /// nothing to allocate or free, which is why Destroy is empty.
        /// </summary>
        public unsafe struct TransportBuiltinKindMaskUnmanaged :
                Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<TransportBuiltinKindMask>{
            #region Constructors
            #endregion

            #region Members
            int Value;
            #region DeclareLength
            #endregion
            #endregion
            #region Methods
            public void Destroy(bool optionalsOnly) {
            }
            public void FromNative(TransportBuiltinKindMask sample, bool keysOnly = false) {
                sample.Value = Value;
            }
            public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
                // The mask starts at 0.
                Value = new int();
            }
            public void ToNative(TransportBuiltinKindMask sample, bool keysOnly = false) {
                Value = sample.Value;
            }
            #endregion
        }
    }
    #endregion

    #region TransportBuiltinKindMaskPlugin
    namespace Implementation {
        /// <summary>
        /// Pairs the TransportBuiltinKindMask class with its single-int unmanaged struct.
        /// </summary>
        internal class TransportBuiltinKindMaskPlugin :
                Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<TransportBuiltinKindMask, TransportBuiltinKindMaskUnmanaged> {
            internal TransportBuiltinKindMaskPlugin() : base("global::DDSMonitoring.TransportBuiltinKindMask", false, CreateDynamicType(false)) {
            }

            public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
                var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
                var nativeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
                // Registers an alias of int rather than a struct, so the sample's Value maps onto
                // a primitive instead of a member list.
                return nativeFactory.CreateAliasWithAccessInfo<TransportBuiltinKindMaskUnmanaged>(factory, "TransportBuiltinKindMask", factory.GetPrimitiveType<int>(), false);
            }
        }
    }
    #endregion

    #region TransportBuiltinQosPolicyUnmanaged
    namespace Implementation {
        /// <summary>
        /// Native image of TransportBuiltinQosPolicy. The mask member is typed as
        /// TransportBuiltinKindMask in the dynamic type but held here as a bare int, so conversion
        /// is a plain copy with no nested call.
        /// </summary>
        public unsafe struct TransportBuiltinQosPolicyUnmanaged :
                Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<TransportBuiltinQosPolicy>{
            #region Constructors
            #endregion

            #region Members
            int mask;
            #region DeclareLength
            #endregion
            #endregion
            #region Methods
            public void Destroy(bool optionalsOnly) {
            }
            public void FromNative(TransportBuiltinQosPolicy sample, bool keysOnly = false) {
                sample.mask = mask;
            }
            public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
                // The mask starts at 0.
                mask = new int();
            }
            public void ToNative(TransportBuiltinQosPolicy sample, bool keysOnly = false) {
                mask = sample.mask;
            }
            #endregion
        }
    }
    #endregion

    #region TransportBuiltinQosPolicyPlugin
    namespace Implementation {
        /// <summary>
        /// Pairs TransportBuiltinQosPolicy with its one-field unmanaged struct.
        /// </summary>
        internal class TransportBuiltinQosPolicyPlugin :
                Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<TransportBuiltinQosPolicy, TransportBuiltinQosPolicyUnmanaged> {
            internal TransportBuiltinQosPolicyPlugin() : base("global::DDSMonitoring.TransportBuiltinQosPolicy", false, CreateDynamicType(false)) {
            }

            /// <summary>
            /// The single member takes its alias type from TransportBuiltinKindMaskSupport with the
            /// same isPublic flag.
            /// </summary>
            public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
                var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
                var nativeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
                var members = new Renlarex.Types.Dynamic.StructMember[] {
                    new Renlarex.Types.Dynamic.StructMember("mask", TransportBuiltinKindMaskSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
                };
                // Declared EXTENSIBLE with the single mask member at index 0.
                return nativeFactory.CreateTypeWithAccessInfo<TransportBuiltinQosPolicyUnmanaged>(factory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE).WithName("DDSMonitoring::TransportBuiltinQosPolicy").AddMembers(members));
            }
        }
    }
    #endregion

    #region TransportUnicastSettings_tUnmanaged
    namespace Implementation {
        /// <summary>
        /// Native image of one unicast transport entry: a bounded string sequence plus a receive
        /// port.
        /// </summary>
        public unsafe struct TransportUnicastSettings_tUnmanaged :
                Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<TransportUnicastSettings_t>{
            #region Constructors
            #endregion

            #region Members
            /// <summary>
            /// Transport names. The dynamic type declares at most 128 strings of at most 128
            /// characters, and the figures passed to Initialize and ToNative must agree with that.
            /// </summary>
            Renlarex.Dds.NativeInterface.TypePlugin.NativeStringSeq transports;
            int receive_port;
            #region DeclareLength
            #endregion
            #endregion
            #region Methods
            public void Destroy(bool optionalsOnly) {
                if (optionalsOnly) { return; }
                // Only the string sequence owns storage, so it is the only member released;
                // receive_port is a plain value.
                transports.Destroy();
            }
            public void FromNative(TransportUnicastSettings_t sample, bool keysOnly = false) {
                // Copies the native strings into the transports collection the sample already
                // holds.
                transports.FromNative(sample.transports);
                sample.receive_port = receive_port;
            }
            public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
                // The three 128 values follow the sequence bound and the string bound of 128
                // declared in CreateDynamicType; allocateMemory is passed through to the sequence.
                transports.Initialize(128, 128, 128, allocateMemory);
                receive_port = new int();
            }
            public void ToNative(TransportUnicastSettings_t sample, bool keysOnly = false) {
                // The 128 passed here equals the declared string bound, just as
                // DiscoveryQosPolicyUnmanaged passes 60 for its 60-character lists; change it
                // together with factory.CreateString.
                transports.ToNative(sample.transports, 128);
                receive_port = sample.receive_port;
            }
            #endregion
        }
    }
    #endregion

    #region TransportUnicastSettings_tPlugin
    namespace Implementation {
        /// <summary>
        /// Pairs TransportUnicastSettings_t with its unmanaged struct; it also serves as the
        /// element type of TransportUnicastQosPolicy.
        /// </summary>
        internal class TransportUnicastSettings_tPlugin :
                Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<TransportUnicastSettings_t, TransportUnicastSettings_tUnmanaged> {
            internal TransportUnicastSettings_tPlugin() : base("global::DDSMonitoring.TransportUnicastSettings_t", false, CreateDynamicType(false)) {
            }

            public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
                var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
                var nativeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
                // transports is a sequence of at most 128 elements, each a string of at most 128
                // characters, the same figures the unmanaged struct uses.
                var members = new Renlarex.Types.Dynamic.StructMember[] {
                    new Renlarex.Types.Dynamic.StructMember("transports", nativeFactory.CreateSequenceWithAccessInfo(factory, factory.CreateString(128), 128), 0, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("receive_port", factory.GetPrimitiveType<int>(), 1, false, false, false),
                };
                // Declared FINAL, unlike the EXTENSIBLE policy structs in this file.
                return nativeFactory.CreateTypeWithAccessInfo<TransportUnicastSettings_tUnmanaged>(factory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.FINAL).WithName("DDSMonitoring::TransportUnicastSettings_t").AddMembers(members));
            }
        }
    }
    #endregion

    #region TransportUnicastQosPolicyUnmanaged
    namespace Implementation {
        /// <summary>
        /// Native image of TransportUnicastQosPolicy: a sequence of TransportUnicastSettings_t.
        /// Every operation names both the managed element class and its unmanaged struct, so each
        /// element is converted through TransportUnicastSettings_tUnmanaged.
        /// </summary>
        public unsafe struct TransportUnicastQosPolicyUnmanaged :
                Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<TransportUnicastQosPolicy>{
            #region Constructors
            #endregion

            #region Members
            Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq value;
            #region DeclareLength
            #endregion
            #endregion
            #region Methods
            public void Destroy(bool optionalsOnly) {
                if (optionalsOnly) { return; }
                // Releases the element sequence; because of the early return above, this only runs
                // with optionalsOnly false.
                value.Destroy<TransportUnicastSettings_t, TransportUnicastSettings_tUnmanaged>(optionalsOnly);
            }
            public void FromNative(TransportUnicastQosPolicy sample, bool keysOnly = false) {
                // Fills the sample's existing value collection element by element through the
                // element's unmanaged struct.
                value.FromNative<TransportUnicastSettings_t, TransportUnicastSettings_tUnmanaged>(sample.value, false);
            }
            public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
                // The 4 and 4 follow the sequence bound of 4 declared in the plugin's dynamic
                // type.
                value.Initialize<TransportUnicastSettings_t, TransportUnicastSettings_tUnmanaged>(4, 4, allocateMemory);
            }
            public void ToNative(TransportUnicastQosPolicy sample, bool keysOnly = false) {
                // Converts each managed element into its native form through
                // TransportUnicastSettings_tUnmanaged.
                value.ToNative<TransportUnicastSettings_t, TransportUnicastSettings_tUnmanaged>(sample.value, false);
            }
            #endregion
        }
    }
    #endregion

    #region TransportUnicastQosPolicyPlugin
    namespace Implementation {
        /// <summary>
        /// Pairs TransportUnicastQosPolicy with its sequence-holding unmanaged struct.
        /// </summary>
        internal class TransportUnicastQosPolicyPlugin :
                Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<TransportUnicastQosPolicy, TransportUnicastQosPolicyUnmanaged> {
            internal TransportUnicastQosPolicyPlugin() : base("global::DDSMonitoring.TransportUnicastQosPolicy", false, CreateDynamicType(false)) {
            }

            public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
                var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
                var nativeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
                var members = new Renlarex.Types.Dynamic.StructMember[] {
                    new Renlarex.Types.Dynamic.StructMember("value", nativeFactory.CreateSequenceWithAccessInfo(factory, TransportUnicastSettings_tSupport.Instance.GetDynamicTypeInternal(isPublic), 4), 0, false, false, false),
                };
                // Declared EXTENSIBLE, although its element type is FINAL.
                return nativeFactory.CreateTypeWithAccessInfo<TransportUnicastQosPolicyUnmanaged>(factory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE).WithName("DDSMonitoring::TransportUnicastQosPolicy").AddMembers(members));
            }
        }
    }
    #endregion

    #region DiscoveryQosPolicyUnmanaged
    namespace Implementation {
        /// <summary>
        /// Native image of DiscoveryQosPolicy: three bounded string sequences, an int priority and
        /// two byte-backed flags, in the same order as members 0 to 5 of the dynamic type.
        /// </summary>
        public unsafe struct DiscoveryQosPolicyUnmanaged :
                Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DiscoveryQosPolicy>{
            #region Constructors
            #endregion

            #region Members
            Renlarex.Dds.NativeInterface.TypePlugin.NativeStringSeq enabled_transports;
            Renlarex.Dds.NativeInterface.TypePlugin.NativeStringSeq initial_peers;
            Renlarex.Dds.NativeInterface.TypePlugin.NativeStringSeq multicast_receive_addresses;
            int metatraffic_transport_priority;
            byte accept_unknown_peers;
            byte enable_endpoint_discovery;
            #region DeclareLength
            #endregion
            #endregion
            #region Methods
            /// <summary>
            /// The three string sequences are the only members that own storage; with optionalsOnly
            /// true nothing is released.
            /// </summary>
            public void Destroy(bool optionalsOnly) {
                if (optionalsOnly) { return; }
                enabled_transports.Destroy();
                initial_peers.Destroy();
                multicast_receive_addresses.Destroy();
            }
            /// <summary>
            /// The sequences are copied into collections the sample already holds, and the scalars
            /// are then assigned.
            /// </summary>
            public void FromNative(DiscoveryQosPolicy sample, bool keysOnly = false) {
                enabled_transports.FromNative(sample.enabled_transports);
                initial_peers.FromNative(sample.initial_peers);
                multicast_receive_addresses.FromNative(sample.multicast_receive_addresses);
                sample.metatraffic_transport_priority = metatraffic_transport_priority;
                // Any nonzero native byte reads as true here and in the next line.
                sample.accept_unknown_peers = Convert.ToBoolean(accept_unknown_peers);
                sample.enable_endpoint_discovery = Convert.ToBoolean(enable_endpoint_discovery);
            }
            public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
                // Bounds per sequence, matching CreateDynamicType: enabled_transports 128 strings
                // of 128, initial_peers 256 strings of 60, multicast_receive_addresses 4 strings
                // of 60; the first two figures follow the sequence bound and the third the string
                // bound.
                enabled_transports.Initialize(128, 128, 128, allocateMemory);
                initial_peers.Initialize(256, 256, 60, allocateMemory);
                multicast_receive_addresses.Initialize(4, 4, 60, allocateMemory);
                // The priority starts at 0 and both flags start false.
                metatraffic_transport_priority = new int();
                accept_unknown_peers = new byte();
                enable_endpoint_discovery = new byte();
            }
            public void ToNative(DiscoveryQosPolicy sample, bool keysOnly = false) {
                enabled_transports.ToNative(sample.enabled_transports, 128);
                // Each ToNative call passes the string bound of its sequence: 128 for
                // enabled_transports and 60 for both address lists.
                initial_peers.ToNative(sample.initial_peers, 60);
                multicast_receive_addresses.ToNative(sample.multicast_receive_addresses, 60);
                metatraffic_transport_priority = sample.metatraffic_transport_priority;
                // True is written as 1 and false as 0 for both flags.
                accept_unknown_peers = Convert.ToByte(sample.accept_unknown_peers);
                enable_endpoint_discovery = Convert.ToByte(sample.enable_endpoint_discovery);
            }
            #endregion
        }
    }
    #endregion

    #region DiscoveryQosPolicyPlugin
    namespace Implementation {
        /// <summary>
        /// Pairs DiscoveryQosPolicy with DiscoveryQosPolicyUnmanaged.
        /// </summary>
        internal class DiscoveryQosPolicyPlugin :
                Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<DiscoveryQosPolicy, DiscoveryQosPolicyUnmanaged> {
            internal DiscoveryQosPolicyPlugin() : base("global::DDSMonitoring.DiscoveryQosPolicy", false, CreateDynamicType(false)) {
            }

            public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
                var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
                var nativeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
                // Member indices 0 to 5 follow the unmanaged field order; the two address lists
                // share a 60-character string bound but differ in length, 256 against 4.
                var members = new Renlarex.Types.Dynamic.StructMember[] {
                    new Renlarex.Types.Dynamic.StructMember("enabled_transports", nativeFactory.CreateSequenceWithAccessInfo(factory, factory.CreateString(128), 128), 0, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("initial_peers", nativeFactory.CreateSequenceWithAccessInfo(factory, factory.CreateString(60), 256), 1, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("multicast_receive_addresses", nativeFactory.CreateSequenceWithAccessInfo(factory, factory.CreateString(60), 4), 2, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("metatraffic_transport_priority", factory.GetPrimitiveType<int>(), 3, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("accept_unknown_peers", factory.GetPrimitiveType<bool>(), 4, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("enable_endpoint_discovery", factory.GetPrimitiveType<bool>(), 5, false, false, false),
                };
                // Declared EXTENSIBLE and bound to the unmanaged layout like the other policy
                // structs.
                return nativeFactory.CreateTypeWithAccessInfo<DiscoveryQosPolicyUnmanaged>(factory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE).WithName("DDSMonitoring::DiscoveryQosPolicy").AddMembers(members));
            }
        }
    }
    #endregion

    #region AllocationSettings_tUnmanaged
    namespace Implementation {
        /// <summary>
        /// Native image of AllocationSettings_t: three plain int counts, so conversion is direct
        /// copying and Destroy has nothing to free.
        /// </summary>
        public unsafe struct AllocationSettings_tUnmanaged :
                Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<AllocationSettings_t>{
            #region Constructors
            #endregion

            #region Members
            int initial_count;
            int max_count;
            int incremental_count;
            #region DeclareLength
            #endregion
            #endregion
            #region Methods
            public void Destroy(bool optionalsOnly) {
            }
            public void FromNative(AllocationSettings_t sample, bool keysOnly = false) {
                sample.initial_count = initial_count;
                sample.max_count = max_count;
                sample.incremental_count = incremental_count;
            }
            public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
                // All three counts start at 0.
                initial_count = new int();
                max_count = new int();
                incremental_count = new int();
            }
            public void ToNative(AllocationSettings_t sample, bool keysOnly = false) {
                initial_count = sample.initial_count;
                max_count = sample.max_count;
                incremental_count = sample.incremental_count;
            }
            #endregion
        }
    }
    #endregion

    #region AllocationSettings_tPlugin
    namespace Implementation {
        /// <summary>
        /// Pairs AllocationSettings_t with its three-int unmanaged struct.
        /// </summary>
        internal class AllocationSettings_tPlugin :
                Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<AllocationSettings_t, AllocationSettings_tUnmanaged> {
            internal AllocationSettings_tPlugin() : base("global::DDSMonitoring.AllocationSettings_t", false, CreateDynamicType(false)) {
            }

            public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
                var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
                var nativeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
                // The indices 0, 1 and 2 follow the field order initial_count, max_count,
                // incremental_count of the unmanaged struct.
                var members = new Renlarex.Types.Dynamic.StructMember[] {
                    new Renlarex.Types.Dynamic.StructMember("initial_count", factory.GetPrimitiveType<int>(), 0, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("max_count", factory.GetPrimitiveType<int>(), 1, false, false, false),
                    new Renlarex.Types.Dynamic.StructMember("incremental_count", factory.GetPrimitiveType<int>(), 2, false, false, false),
                };
                // Declared FINAL, like TransportUnicastSettings_t.
                return nativeFactory.CreateTypeWithAccessInfo<AllocationSettings_tUnmanaged>(factory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.FINAL).WithName("DDSMonitoring::AllocationSettings_t").AddMembers(members));
            }
        }
    }
    #endregion

    #region DomainParticipantResourceLimitsIgnoredEntityReplacementKindPlugin
    namespace Implementation {
        /// <summary>
        /// Describes the DomainParticipantResourceLimitsIgnoredEntityReplacementKind enum; like the
        /// wire-protocol kind, it has no unmanaged struct.
        /// </summary>
        internal class DomainParticipantResourceLimitsIgnoredEntityReplacementKindPlugin :
                Renlarex.Dds.NativeInterface.TypePlugin.EnumTypePlugin {
            /// <summary>
            /// Built from the non-public factory, the same as the other plugins' constructors.
            /// </summary>
            public DomainParticipantResourceLimitsIgnoredEntityReplacementKindPlugin() : base(CreateDynamicType(false)) {}
            internal static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
                // Declares two members with values 0 and 1; these must match the managed enum, and
                // the type is EXTENSIBLE like the wire-protocol auto-kind enum.
                return Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic).BuildEnum().WithName("DDSMonitoring::DomainParticipantResourceLimitsIgnoredEntityReplacementKind").AddMember(new Renlarex.Types.Dynamic.EnumMember("NO_REPLACEMENT_IGNORED_ENTITY_REPLACEMENT", 0)).AddMember(new Renlarex.Types.Dynamic.EnumMember("NOT_ALIVE_FIRST_IGNORED_ENTITY_REPLACEMENT", 1)).WithExtensibility(Omg.Types.ExtensibilityKind.EXTENSIBLE).Create();

            }
        }
    }
    #endregion
    #endregion
}
