/*
 * Holds quality-of-service policy settings as plain data objects that each implement
 * IDataTransportType, ICloneable and typed value equality. Every class follows one shape: a
 * parameterless constructor, a constructor taking every property, a copy constructor that Clone
 * calls, a GetHashCode built with System.HashCode over the same members Equals compares, and a
 * ToString that hands off to a matching Support singleton. Sequence members are compared element
 * by element with LINQ's SequenceEqual, which is why this using is needed, but add only their
 * Count to the hash. Nested Duration_t members go through Duration_t's own copy constructor when
 * an object is copied.
 */
using System.Linq;

namespace DDSMonitoring
{

    /// <summary>
    /// Carries a list of name strings. Two instances are equal only when their lists hold the same
    /// strings in the same order. The list reference is fixed once a constructor has run, because
    /// the property has no setter.
    /// </summary>
    public class PartitionQosPolicy : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, global::System.ICloneable, global::System.IEquatable<PartitionQosPolicy> 
    {
        /// <summary>
        /// The attribute records a bound of 64 elements on the sequence; none of the constructors
        /// here compare the count with it.
        /// </summary>
        [global::Omg.Types.BoundAttribute(64)]
        public global::Omg.Types.ISequence<string> name 
        {
            get;
        }

        /// <summary>
        /// Starts with an empty Renlarex sequence, so name.Count and enumeration work straight
        /// after default construction.
        /// </summary>
        public PartitionQosPolicy() 
        {
            this.name = new global::Renlarex.Types.Sequence<string>();
        }

        /// <summary>
        /// Keeps the caller's sequence object itself rather than a copy, so any change made through
        /// that reference shows up in this policy and in its equality and hash results.
        /// </summary>
        public PartitionQosPolicy(
            global::Omg.Types.ISequence<string> name)
        {
            this.name = name;
        }

        /// <summary>
        /// Used by Clone. A new Sequence is constructed from other.name, so the copy and the source
        /// no longer share one list object. With a null source it returns before assigning, leaving
        /// name null rather than the empty sequence the parameterless constructor creates.
        /// </summary>
        public PartitionQosPolicy(PartitionQosPolicy other) 
        {
            if (other == null)
            {
                return ;
            }
            this.name = new global::Renlarex.Types.Sequence<string>(other.name);
        }

        /// <summary>
        /// Returns the copy-constructor result typed as object, as ICloneable requires; callers
        /// cast it back to PartitionQosPolicy.
        /// </summary>
        public object Clone() 
        {
            return new PartitionQosPolicy(this);
        }

        /// <summary>
        /// Only the element count enters the hash, not the strings. That stays consistent with
        /// Equals, since sequences that compare equal always have the same count, but lists of
        /// equal length collide: ["a","b"] and ["x","y"] both hash from Count 2 and are told apart
        /// only by Equals.
        /// </summary>
        public override int GetHashCode() 
        {
            global::System.HashCode result = new global::System.HashCode();

            result.Add(this.name.Count);

            return result.ToHashCode();
        }

        /// <summary>
        /// Checks null first, then reference identity as a shortcut that skips walking the list
        /// when both sides are one object.
        /// </summary>
        public bool Equals(PartitionQosPolicy other) 
        {
            if (other == null) {
                return false;
            }

            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            // SequenceEqual uses default string equality, which is case-sensitive, and is
            // order-sensitive: ["a","b"] against ["b","a"] fails at the first position.
            if (!this.name.SequenceEqual(other.name))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The as cast turns an object of any other type into null, so the typed Equals returns
        /// false for it instead of throwing.
        /// </summary>
        public override bool Equals(object obj) {
            return this.Equals(obj as PartitionQosPolicy);
        }

        /// <summary>
        /// Text formatting lives in the shared PartitionQosPolicySupport.Instance; the output
        /// format is whatever that object produces.
        /// </summary>
        public override string ToString() {
            return DDSMonitoring.PartitionQosPolicySupport.Instance.ToString(this);
        }
    }


    /// <summary>
    /// Groups a reliability kind, a maximum blocking time held as a Duration_t, and an
    /// acknowledgement mode; all three take part in equality and hashing, in that order.
    /// </summary>
    public class ReliabilityQosPolicy : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, global::System.ICloneable, global::System.IEquatable<ReliabilityQosPolicy> 
    {
        public DDSMonitoring.ReliabilityQosPolicyKind kind 
        {
            get;set;
        }

        public global::DDSMonitoring.Duration_t max_blocking_time 
        {
            get;set;
        }

        public DDSMonitoring.ReliabilityQosPolicyAcknowledgmentModeKind acknowledgementKind 
        {
            get;set;
        }

        /// <summary>
        /// Defaults are the best-effort kind, a freshly constructed Duration_t and the protocol
        /// acknowledgement mode. Each default instance gets its own Duration_t value, so two
        /// defaults share none.
        /// </summary>
        public ReliabilityQosPolicy() 
        {
            this.kind = DDSMonitoring.ReliabilityQosPolicyKind.BEST_EFFORT_RELIABILITY_QOS;
            this.max_blocking_time = new global::DDSMonitoring.Duration_t();
            this.acknowledgementKind = DDSMonitoring.ReliabilityQosPolicyAcknowledgmentModeKind.PROTOCOL_ACKNOWLEDGEMENT_MODE;
        }

        /// <summary>
        /// Stores max_blocking_time exactly as passed; unlike the copy constructor it does not run
        /// it through the Duration_t copy constructor.
        /// </summary>
        public ReliabilityQosPolicy(
            DDSMonitoring.ReliabilityQosPolicyKind kind,
            global::DDSMonitoring.Duration_t max_blocking_time,
            DDSMonitoring.ReliabilityQosPolicyAcknowledgmentModeKind acknowledgementKind)
        {
            this.kind = kind;
            this.max_blocking_time = max_blocking_time;
            this.acknowledgementKind = acknowledgementKind;
        }

        /// <summary>
        /// Copies the two enums by assignment and rebuilds max_blocking_time through Duration_t's
        /// copy constructor. A null source returns early, so both enums stay at their zero value
        /// and max_blocking_time at its type default, not the values the parameterless constructor
        /// assigns.
        /// </summary>
        public ReliabilityQosPolicy(ReliabilityQosPolicy other) 
        {
            if (other == null)
            {
                return ;
            }
            this.kind = other.kind;
            this.max_blocking_time = new global::DDSMonitoring.Duration_t(other.max_blocking_time);
            this.acknowledgementKind = other.acknowledgementKind;
        }

        public object Clone() 
        {
            return new ReliabilityQosPolicy(this);
        }

        /// <summary>
        /// HashCode.Add hashes max_blocking_time through its own GetHashCode, so this hash only
        /// stays consistent with Equals while Duration_t's equality and hashing agree with each
        /// other.
        /// </summary>
        public override int GetHashCode() 
        {
            global::System.HashCode result = new global::System.HashCode();

            result.Add(this.kind);

            result.Add(this.max_blocking_time);

            result.Add(this.acknowledgementKind);

            return result.ToHashCode();
        }

        /// <summary>
        /// Returns false at the first member that differs. Because the properties are settable, a
        /// policy placed in a HashSet or used as a dictionary key must not be changed afterwards,
        /// or its hash no longer matches the bucket it was stored in.
        /// </summary>
        public bool Equals(ReliabilityQosPolicy other) 
        {
            if (other == null) {
                return false;
            }

            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            if (!this.kind.Equals(other.kind))
            {
                return false;
            }

            if (!this.max_blocking_time.Equals(other.max_blocking_time))
            {
                return false;
            }

            if (!this.acknowledgementKind.Equals(other.acknowledgementKind))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same as-cast pattern: a boxed object of another policy type, such as a HistoryQosPolicy,
        /// compares unequal.
        /// </summary>
        public override bool Equals(object obj) {
            return this.Equals(obj as ReliabilityQosPolicy);
        }

        public override string ToString() {
            return DDSMonitoring.ReliabilityQosPolicySupport.Instance.ToString(this);
        }
    }


    /// <summary>
    /// Holds a coercion kind plus six independent boolean switches; all seven values are part of
    /// equality and of the hash.
    /// </summary>
    public class TypeConsistencyEnforcementQosPolicy : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, global::System.ICloneable, global::System.IEquatable<TypeConsistencyEnforcementQosPolicy> 
    {
        public DDSMonitoring.TypeConsistencyKind kind 
        {
            get;set;
        }

        public bool ignore_sequence_bounds 
        {
            get;set;
        }

        public bool ignore_string_bounds 
        {
            get;set;
        }

        public bool ignore_member_names 
        {
            get;set;
        }

        public bool prevent_type_widening 
        {
            get;set;
        }

        public bool force_type_validation 
        {
            get;set;
        }

        public bool ignore_enum_literal_names 
        {
            get;set;
        }

        /// <summary>
        /// Only kind is set explicitly; the six flags stay false, the bool default.
        /// </summary>
        public TypeConsistencyEnforcementQosPolicy() 
        {
            this.kind = DDSMonitoring.TypeConsistencyKind.DISALLOW_TYPE_COERCION;
        }

        /// <summary>
        /// Arguments follow property declaration order, which is also the order GetHashCode adds
        /// them. Swapping two bool arguments at a call site still compiles, because they share a
        /// type.
        /// </summary>
        public TypeConsistencyEnforcementQosPolicy(
            DDSMonitoring.TypeConsistencyKind kind,
            bool ignore_sequence_bounds,
            bool ignore_string_bounds,
            bool ignore_member_names,
            bool prevent_type_widening,
            bool force_type_validation,
            bool ignore_enum_literal_names)
        {
            this.kind = kind;
            this.ignore_sequence_bounds = ignore_sequence_bounds;
            this.ignore_string_bounds = ignore_string_bounds;
            this.ignore_member_names = ignore_member_names;
            this.prevent_type_widening = prevent_type_widening;
            this.force_type_validation = force_type_validation;
            this.ignore_enum_literal_names = ignore_enum_literal_names;
        }

        /// <summary>
        /// Every member is an enum or a bool, so plain assignment gives a fully independent copy. A
        /// null source leaves kind at the enum's zero value and every flag false.
        /// </summary>
        public TypeConsistencyEnforcementQosPolicy(TypeConsistencyEnforcementQosPolicy other) 
        {
            if (other == null)
            {
                return ;
            }
            this.kind = other.kind;
            this.ignore_sequence_bounds = other.ignore_sequence_bounds;
            this.ignore_string_bounds = other.ignore_string_bounds;
            this.ignore_member_names = other.ignore_member_names;
            this.prevent_type_widening = other.prevent_type_widening;
            this.force_type_validation = other.force_type_validation;
            this.ignore_enum_literal_names = other.ignore_enum_literal_names;
        }

        public object Clone() 
        {
            return new TypeConsistencyEnforcementQosPolicy(this);
        }

        /// <summary>
        /// The hash and Equals cover the same seven members; keeping the two lists identical is
        /// what keeps equal objects hashing alike.
        /// </summary>
        public override int GetHashCode() 
        {
            global::System.HashCode result = new global::System.HashCode();

            result.Add(this.kind);

            result.Add(this.ignore_sequence_bounds);

            result.Add(this.ignore_string_bounds);

            result.Add(this.ignore_member_names);

            result.Add(this.prevent_type_widening);

            result.Add(this.force_type_validation);

            result.Add(this.ignore_enum_literal_names);

            return result.ToHashCode();
        }

        /// <summary>
        /// Compares the enum first and then the flags in declaration order; one differing flag, for
        /// example ignore_member_names true on one side and false on the other, makes the result
        /// false.
        /// </summary>
        public bool Equals(TypeConsistencyEnforcementQosPolicy other) 
        {
            if (other == null) {
                return false;
            }

            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            if (!this.kind.Equals(other.kind))
            {
                return false;
            }

            if (!this.ignore_sequence_bounds.Equals(other.ignore_sequence_bounds))
            {
                return false;
            }

            if (!this.ignore_string_bounds.Equals(other.ignore_string_bounds))
            {
                return false;
            }

            if (!this.ignore_member_names.Equals(other.ignore_member_names))
            {
                return false;
            }

            if (!this.prevent_type_widening.Equals(other.prevent_type_widening))
            {
                return false;
            }

            if (!this.force_type_validation.Equals(other.force_type_validation))
            {
                return false;
            }

            if (!this.ignore_enum_literal_names.Equals(other.ignore_enum_literal_names))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as TypeConsistencyEnforcementQosPolicy);
        }

        public override string ToString() {
            return DDSMonitoring.TypeConsistencyEnforcementQosPolicySupport.Instance.ToString(this);
        }
    }


    /// <summary>
    /// Describes ordering by kind and scope, with a source timestamp tolerance stored as a
    /// Duration_t.
    /// </summary>
    public class DestinationOrderQosPolicy : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, global::System.ICloneable, global::System.IEquatable<DestinationOrderQosPolicy> 
    {
        public DDSMonitoring.DestinationOrderQosPolicyKind kind 
        {
            get;set;
        }

        public DDSMonitoring.DestinationOrderQosPolicyScopeKind scope 
        {
            get;set;
        }

        public global::DDSMonitoring.Duration_t source_timestamp_tolerance 
        {
            get;set;
        }

        /// <summary>
        /// Defaults are reception-timestamp ordering, instance scope and a new Duration_t for the
        /// tolerance.
        /// </summary>
        public DestinationOrderQosPolicy() 
        {
            this.kind = DDSMonitoring.DestinationOrderQosPolicyKind.BY_RECEPTION_TIMESTAMP_DESTINATIONORDER_QOS;
            this.scope = DDSMonitoring.DestinationOrderQosPolicyScopeKind.INSTANCE_SCOPE_DESTINATIONORDER_QOS;
            this.source_timestamp_tolerance = new global::DDSMonitoring.Duration_t();
        }

        /// <summary>
        /// Assigns source_timestamp_tolerance as passed, without a copy through Duration_t's
        /// constructor.
        /// </summary>
        public DestinationOrderQosPolicy(
            DDSMonitoring.DestinationOrderQosPolicyKind kind,
            DDSMonitoring.DestinationOrderQosPolicyScopeKind scope,
            global::DDSMonitoring.Duration_t source_timestamp_tolerance)
        {
            this.kind = kind;
            this.scope = scope;
            this.source_timestamp_tolerance = source_timestamp_tolerance;
        }

        /// <summary>
        /// Enums are copied by assignment; only the tolerance goes through the Duration_t copy
        /// constructor. A null source leaves all three at their type defaults.
        /// </summary>
        public DestinationOrderQosPolicy(DestinationOrderQosPolicy other) 
        {
            if (other == null)
            {
                return ;
            }
            this.kind = other.kind;
            this.scope = other.scope;
            this.source_timestamp_tolerance = new global::DDSMonitoring.Duration_t(other.source_timestamp_tolerance);
        }

        public object Clone() 
        {
            return new DestinationOrderQosPolicy(this);
        }

        /// <summary>
        /// Hash inputs match the three checks in Equals, in the same order.
        /// </summary>
        public override int GetHashCode() 
        {
            global::System.HashCode result = new global::System.HashCode();

            result.Add(this.kind);

            result.Add(this.scope);

            result.Add(this.source_timestamp_tolerance);

            return result.ToHashCode();
        }

        public bool Equals(DestinationOrderQosPolicy other) 
        {
            if (other == null) {
                return false;
            }

            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            if (!this.kind.Equals(other.kind))
            {
                return false;
            }

            if (!this.scope.Equals(other.scope))
            {
                return false;
            }

            if (!this.source_timestamp_tolerance.Equals(other.source_timestamp_tolerance))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as DestinationOrderQosPolicy);
        }

        public override string ToString() {
            return DDSMonitoring.DestinationOrderQosPolicySupport.Instance.ToString(this);
        }
    }


    /// <summary>
    /// Pairs a history kind with an integer depth; both decide equality.
    /// </summary>
    public class HistoryQosPolicy : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, global::System.ICloneable, global::System.IEquatable<HistoryQosPolicy> 
    {
        public DDSMonitoring.HistoryQosPolicyKind kind 
        {
            get;set;
        }

        public int depth 
        {
            get;set;
        }

        /// <summary>
        /// Sets kind to keep-last while depth stays 0, the int default. Depth is stored without any
        /// range check here or in the two-argument constructor, so 0 or negative values pass
        /// through unchanged.
        /// </summary>
        public HistoryQosPolicy() 
        {
            this.kind = DDSMonitoring.HistoryQosPolicyKind.KEEP_LAST_HISTORY_QOS;
        }

        public HistoryQosPolicy(
            DDSMonitoring.HistoryQosPolicyKind kind,
            int depth)
        {
            this.kind = kind;
            this.depth = depth;
        }

        /// <summary>
        /// Both members are values, so assignment alone copies them; a null source yields kind at
        /// its zero value and depth 0.
        /// </summary>
        public HistoryQosPolicy(HistoryQosPolicy other) 
        {
            if (other == null)
            {
                return ;
            }
            this.kind = other.kind;
            this.depth = other.depth;
        }

        public object Clone() 
        {
            return new HistoryQosPolicy(this);
        }

        /// <summary>
        /// Example: keep-last with depth 10 and keep-last with depth 11 feed different inputs to
        /// HashCode and compare unequal at the depth check.
        /// </summary>
        public override int GetHashCode() 
        {
            global::System.HashCode result = new global::System.HashCode();

            result.Add(this.kind);

            result.Add(this.depth);

            return result.ToHashCode();
        }

        public bool Equals(HistoryQosPolicy other) 
        {
            if (other == null) {
                return false;
            }

            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            if (!this.kind.Equals(other.kind))
            {
                return false;
            }

            if (!this.depth.Equals(other.depth))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as HistoryQosPolicy);
        }

        public override string ToString() {
            return DDSMonitoring.HistoryQosPolicySupport.Instance.ToString(this);
        }
    }


    /// <summary>
    /// Six integer limits, all compared and hashed; there is no reference-typed member, so a copy
    /// never shares state with its source.
    /// </summary>
    public class ResourceLimitsQosPolicy : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, global::System.ICloneable, global::System.IEquatable<ResourceLimitsQosPolicy> 
    {
        public int max_samples 
        {
            get;set;
        }

        public int max_instances 
        {
            get;set;
        }

        public int max_samples_per_instance 
        {
            get;set;
        }

        public int initial_samples 
        {
            get;set;
        }

        public int initial_instances 
        {
            get;set;
        }

        public int instance_hash_buckets 
        {
            get;set;
        }

        /// <summary>
        /// Leaves all six limits at 0; no sentinel or unlimited value is assigned here.
        /// </summary>
        public ResourceLimitsQosPolicy() 
        {
        }

        /// <summary>
        /// Parameter order follows declaration order: max_samples, max_instances,
        /// max_samples_per_instance, initial_samples, initial_instances, instance_hash_buckets. All
        /// are int, so a transposed pair compiles without complaint.
        /// </summary>
        public ResourceLimitsQosPolicy(
            int max_samples,
            int max_instances,
            int max_samples_per_instance,
            int initial_samples,
            int initial_instances,
            int instance_hash_buckets)
        {
            this.max_samples = max_samples;
            this.max_instances = max_instances;
            this.max_samples_per_instance = max_samples_per_instance;
            this.initial_samples = initial_samples;
            this.initial_instances = initial_instances;
            this.instance_hash_buckets = instance_hash_buckets;
        }

        /// <summary>
        /// Copies the six integers one by one; on a null source all stay 0, which here matches the
        /// parameterless constructor exactly.
        /// </summary>
        public ResourceLimitsQosPolicy(ResourceLimitsQosPolicy other) 
        {
            if (other == null)
            {
                return ;
            }
            this.max_samples = other.max_samples;
            this.max_instances = other.max_instances;
            this.max_samples_per_instance = other.max_samples_per_instance;
            this.initial_samples = other.initial_samples;
            this.initial_instances = other.initial_instances;
            this.instance_hash_buckets = other.instance_hash_buckets;
        }

        public object Clone() 
        {
            return new ResourceLimitsQosPolicy(this);
        }

        public override int GetHashCode() 
        {
            global::System.HashCode result = new global::System.HashCode();

            result.Add(this.max_samples);

            result.Add(this.max_instances);

            result.Add(this.max_samples_per_instance);

            result.Add(this.initial_samples);

            result.Add(this.initial_instances);

            result.Add(this.instance_hash_buckets);

            return result.ToHashCode();
        }

        /// <summary>
        /// Checks the limits in declaration order and stops at the first mismatch, so max_samples
        /// 100 against 200 returns false without looking at the other five.
        /// </summary>
        public bool Equals(ResourceLimitsQosPolicy other) 
        {
            if (other == null) {
                return false;
            }

            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            if (!this.max_samples.Equals(other.max_samples))
            {
                return false;
            }

            if (!this.max_instances.Equals(other.max_instances))
            {
                return false;
            }

            if (!this.max_samples_per_instance.Equals(other.max_samples_per_instance))
            {
                return false;
            }

            if (!this.initial_samples.Equals(other.initial_samples))
            {
                return false;
            }

            if (!this.initial_instances.Equals(other.initial_instances))
            {
                return false;
            }

            if (!this.instance_hash_buckets.Equals(other.instance_hash_buckets))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as ResourceLimitsQosPolicy);
        }

        public override string ToString() {
            return DDSMonitoring.ResourceLimitsQosPolicySupport.Instance.ToString(this);
        }
    }


    /// <summary>
    /// Wraps a single boolean; equality and the hash depend on that value alone, so there are
    /// exactly two distinct states.
    /// </summary>
    public class EntityFactoryQosPolicy : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, global::System.ICloneable, global::System.IEquatable<EntityFactoryQosPolicy> 
    {
        public bool autoenable_created_entities 
        {
            get;set;
        }

        /// <summary>
        /// Leaves autoenable_created_entities false.
        /// </summary>
        public EntityFactoryQosPolicy() 
        {
        }

        public EntityFactoryQosPolicy(bool autoenable_created_entities)
        {
            this.autoenable_created_entities = autoenable_created_entities;
        }

        /// <summary>
        /// A null source gives the same result as the parameterless constructor, since both leave
        /// the flag false.
        /// </summary>
        public EntityFactoryQosPolicy(EntityFactoryQosPolicy other) 
        {
            if (other == null)
            {
                return ;
            }
            this.autoenable_created_entities = other.autoenable_created_entities;
        }

        public object Clone() 
        {
            return new EntityFactoryQosPolicy(this);
        }

        public override int GetHashCode() 
        {
            global::System.HashCode result = new global::System.HashCode();

            result.Add(this.autoenable_created_entities);

            return result.ToHashCode();
        }

        public bool Equals(EntityFactoryQosPolicy other) 
        {
            if (other == null) {
                return false;
            }

            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            if (!this.autoenable_created_entities.Equals(other.autoenable_created_entities))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as EntityFactoryQosPolicy);
        }

        public override string ToString() {
            return DDSMonitoring.EntityFactoryQosPolicySupport.Instance.ToString(this);
        }
    }


    /// <summary>
    /// Combines one boolean with two Duration_t delays, all three used for equality and hashing.
    /// </summary>
    public class WriterDataLifecycleQosPolicy : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, global::System.ICloneable, global::System.IEquatable<WriterDataLifecycleQosPolicy> 
    {
        public bool autodispose_unregistered_instances 
        {
            get;set;
        }

        public global::DDSMonitoring.Duration_t autopurge_unregistered_instances_delay 
        {
            get;set;
        }

        public global::DDSMonitoring.Duration_t autopurge_disposed_instances_delay 
        {
            get;set;
        }

        /// <summary>
        /// Each delay gets its own new Duration_t; the flag stays false.
        /// </summary>
        public WriterDataLifecycleQosPolicy() 
        {
            this.autopurge_unregistered_instances_delay = new global::DDSMonitoring.Duration_t();
            this.autopurge_disposed_instances_delay = new global::DDSMonitoring.Duration_t();
        }

        /// <summary>
        /// The two Duration_t arguments are stored as passed, without going through the Duration_t
        /// copy constructor.
        /// </summary>
        public WriterDataLifecycleQosPolicy(
            bool autodispose_unregistered_instances,
            global::DDSMonitoring.Duration_t autopurge_unregistered_instances_delay,
            global::DDSMonitoring.Duration_t autopurge_disposed_instances_delay)
        {
            this.autodispose_unregistered_instances = autodispose_unregistered_instances;
            this.autopurge_unregistered_instances_delay = autopurge_unregistered_instances_delay;
            this.autopurge_disposed_instances_delay = autopurge_disposed_instances_delay;
        }

        /// <summary>
        /// Rebuilds both delays with the Duration_t copy constructor. On a null source the flag is
        /// false and both delays hold their type default instead of the new Duration_t values the
        /// parameterless constructor makes.
        /// </summary>
        public WriterDataLifecycleQosPolicy(WriterDataLifecycleQosPolicy other) 
        {
            if (other == null)
            {
                return ;
            }
            this.autodispose_unregistered_instances = other.autodispose_unregistered_instances;
            this.autopurge_unregistered_instances_delay = new global::DDSMonitoring.Duration_t(other.autopurge_unregistered_instances_delay);
            this.autopurge_disposed_instances_delay = new global::DDSMonitoring.Duration_t(other.autopurge_disposed_instances_delay);
        }

        public object Clone() 
        {
            return new WriterDataLifecycleQosPolicy(this);
        }

        /// <summary>
        /// Adds the flag and then the two delays, matching the order Equals checks them.
        /// </summary>
        public override int GetHashCode() 
        {
            global::System.HashCode result = new global::System.HashCode();

            result.Add(this.autodispose_unregistered_instances);

            result.Add(this.autopurge_unregistered_instances_delay);

            result.Add(this.autopurge_disposed_instances_delay);

            return result.ToHashCode();
        }

        public bool Equals(WriterDataLifecycleQosPolicy other) 
        {
            if (other == null) {
                return false;
            }

            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            if (!this.autodispose_unregistered_instances.Equals(other.autodispose_unregistered_instances))
            {
                return false;
            }

            if (!this.autopurge_unregistered_instances_delay.Equals(other.autopurge_unregistered_instances_delay))
            {
                return false;
            }

            if (!this.autopurge_disposed_instances_delay.Equals(other.autopurge_disposed_instances_delay))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as WriterDataLifecycleQosPolicy);
        }

        public override string ToString() {
            return DDSMonitoring.WriterDataLifecycleQosPolicySupport.Instance.ToString(this);
        }
    }


    /// <summary>
    /// Holds four Duration_t delays and nothing else, so equality and hashing depend entirely on
    /// how Duration_t compares and hashes.
    /// </summary>
    public class ReaderDataLifecycleQosPolicy : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, global::System.ICloneable, global::System.IEquatable<ReaderDataLifecycleQosPolicy> 
    {
        public global::DDSMonitoring.Duration_t autopurge_nowriter_samples_delay 
        {
            get;set;
        }

        public global::DDSMonitoring.Duration_t autopurge_disposed_samples_delay 
        {
            get;set;
        }

        public global::DDSMonitoring.Duration_t autopurge_disposed_instances_delay 
        {
            get;set;
        }

        public global::DDSMonitoring.Duration_t autopurge_nowriter_instances_delay 
        {
            get;set;
        }

        /// <summary>
        /// Creates four separate Duration_t values so the properties start independent of one
        /// another.
        /// </summary>
        public ReaderDataLifecycleQosPolicy() 
        {
            this.autopurge_nowriter_samples_delay = new global::DDSMonitoring.Duration_t();
            this.autopurge_disposed_samples_delay = new global::DDSMonitoring.Duration_t();
            this.autopurge_disposed_instances_delay = new global::DDSMonitoring.Duration_t();
            this.autopurge_nowriter_instances_delay = new global::DDSMonitoring.Duration_t();
        }

        public ReaderDataLifecycleQosPolicy(
            global::DDSMonitoring.Duration_t autopurge_nowriter_samples_delay,
            global::DDSMonitoring.Duration_t autopurge_disposed_samples_delay,
            global::DDSMonitoring.Duration_t autopurge_disposed_instances_delay,
            global::DDSMonitoring.Duration_t autopurge_nowriter_instances_delay)
        {
            this.autopurge_nowriter_samples_delay = autopurge_nowriter_samples_delay;
            this.autopurge_disposed_samples_delay = autopurge_disposed_samples_delay;
            this.autopurge_disposed_instances_delay = autopurge_disposed_instances_delay;
            this.autopurge_nowriter_instances_delay = autopurge_nowriter_instances_delay;
        }

        /// <summary>
        /// Each of the four delays passes through the Duration_t copy constructor; a null source
        /// leaves all four at their type default.
        /// </summary>
        public ReaderDataLifecycleQosPolicy(ReaderDataLifecycleQosPolicy other) 
        {
            if (other == null)
            {
                return ;
            }
            this.autopurge_nowriter_samples_delay = new global::DDSMonitoring.Duration_t(other.autopurge_nowriter_samples_delay);
            this.autopurge_disposed_samples_delay = new global::DDSMonitoring.Duration_t(other.autopurge_disposed_samples_delay);
            this.autopurge_disposed_instances_delay = new global::DDSMonitoring.Duration_t(other.autopurge_disposed_instances_delay);
            this.autopurge_nowriter_instances_delay = new global::DDSMonitoring.Duration_t(other.autopurge_nowriter_instances_delay);
        }

        public object Clone() 
        {
            return new ReaderDataLifecycleQosPolicy(this);
        }

        public override int GetHashCode() 
        {
            global::System.HashCode result = new global::System.HashCode();

            result.Add(this.autopurge_nowriter_samples_delay);

            result.Add(this.autopurge_disposed_samples_delay);

            result.Add(this.autopurge_disposed_instances_delay);

            result.Add(this.autopurge_nowriter_instances_delay);

            return result.ToHashCode();
        }

        /// <summary>
        /// The delays are checked in declaration order: nowriter samples, disposed samples,
        /// disposed instances, nowriter instances.
        /// </summary>
        public bool Equals(ReaderDataLifecycleQosPolicy other) 
        {
            if (other == null) {
                return false;
            }

            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            if (!this.autopurge_nowriter_samples_delay.Equals(other.autopurge_nowriter_samples_delay))
            {
                return false;
            }

            if (!this.autopurge_disposed_samples_delay.Equals(other.autopurge_disposed_samples_delay))
            {
                return false;
            }

            if (!this.autopurge_disposed_instances_delay.Equals(other.autopurge_disposed_instances_delay))
            {
                return false;
            }

            if (!this.autopurge_nowriter_instances_delay.Equals(other.autopurge_nowriter_instances_delay))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as ReaderDataLifecycleQosPolicy);
        }

        public override string ToString() {
            return DDSMonitoring.ReaderDataLifecycleQosPolicySupport.Instance.ToString(this);
        }
    }


    /// <summary>
    /// Combines a cleanup delay, a history kind and depth, and three sample and instance limits.
    /// </summary>
    public class DurabilityServiceQosPolicy : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, global::System.ICloneable, global::System.IEquatable<DurabilityServiceQosPolicy> 
    {
        public global::DDSMonitoring.Duration_t service_cleanup_delay 
        {
            get;set;
        }

        public DDSMonitoring.HistoryQosPolicyKind history_kind 
        {
            get;set;
        }

        public int history_depth 
        {
            get;set;
        }

        public int max_samples 
        {
            get;set;
        }

        public int max_instances 
        {
            get;set;
        }

        public int max_samples_per_instance 
        {
            get;set;
        }

        /// <summary>
        /// Sets the cleanup delay and a keep-last history kind; depth and the three limits stay 0.
        /// </summary>
        public DurabilityServiceQosPolicy() 
        {
            this.service_cleanup_delay = new global::DDSMonitoring.Duration_t();
            this.history_kind = DDSMonitoring.HistoryQosPolicyKind.KEEP_LAST_HISTORY_QOS;
        }

        public DurabilityServiceQosPolicy(
            global::DDSMonitoring.Duration_t service_cleanup_delay,
            DDSMonitoring.HistoryQosPolicyKind history_kind,
            int history_depth,
            int max_samples,
            int max_instances,
            int max_samples_per_instance)
        {
            this.service_cleanup_delay = service_cleanup_delay;
            this.history_kind = history_kind;
            this.history_depth = history_depth;
            this.max_samples = max_samples;
            this.max_instances = max_instances;
            this.max_samples_per_instance = max_samples_per_instance;
        }

        /// <summary>
        /// Only service_cleanup_delay goes through a copy constructor; the enum and four integers
        /// are copied by assignment. A null source leaves all six at type defaults.
        /// </summary>
        public DurabilityServiceQosPolicy(DurabilityServiceQosPolicy other) 
        {
            if (other == null)
            {
                return ;
            }
            this.service_cleanup_delay = new global::DDSMonitoring.Duration_t(other.service_cleanup_delay);
            this.history_kind = other.history_kind;
            this.history_depth = other.history_depth;
            this.max_samples = other.max_samples;
            this.max_instances = other.max_instances;
            this.max_samples_per_instance = other.max_samples_per_instance;
        }

        /// <summary>
        /// The returned object is separate from this one, so setting the clone's int and enum
        /// properties leaves the source unchanged.
        /// </summary>
        public object Clone() 
        {
            return new DurabilityServiceQosPolicy(this);
        }

        /// <summary>
        /// Hash order matches Equals: delay, kind, depth, then the three limits.
        /// </summary>
        public override int GetHashCode() 
        {
            global::System.HashCode result = new global::System.HashCode();

            result.Add(this.service_cleanup_delay);

            result.Add(this.history_kind);

            result.Add(this.history_depth);

            result.Add(this.max_samples);

            result.Add(this.max_instances);

            result.Add(this.max_samples_per_instance);

            return result.ToHashCode();
        }

        public bool Equals(DurabilityServiceQosPolicy other) 
        {
            if (other == null) {
                return false;
            }

            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            if (!this.service_cleanup_delay.Equals(other.service_cleanup_delay))
            {
                return false;
            }

            if (!this.history_kind.Equals(other.history_kind))
            {
                return false;
            }

            if (!this.history_depth.Equals(other.history_depth))
            {
                return false;
            }

            if (!this.max_samples.Equals(other.max_samples))
            {
                return false;
            }

            if (!this.max_instances.Equals(other.max_instances))
            {
                return false;
            }

            if (!this.max_samples_per_instance.Equals(other.max_samples_per_instance))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as DurabilityServiceQosPolicy);
        }

        public override string ToString() {
            return DDSMonitoring.DurabilityServiceQosPolicySupport.Instance.ToString(this);
        }
    }


    /// <summary>
    /// Wraps one integer, max_objects_per_thread, which alone decides equality and the hash.
    /// </summary>
    public class SystemResourceLimitsQosPolicy : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, global::System.ICloneable, global::System.IEquatable<SystemResourceLimitsQosPolicy> 
    {
        public int max_objects_per_thread 
        {
            get;set;
        }

        /// <summary>
        /// max_objects_per_thread starts at 0.
        /// </summary>
        public SystemResourceLimitsQosPolicy() 
        {
        }

        public SystemResourceLimitsQosPolicy(
            int max_objects_per_thread)
        {
            this.max_objects_per_thread = max_objects_per_thread;
        }

        /// <summary>
        /// On a null source the value stays 0, the same as with the parameterless constructor.
        /// </summary>
        public SystemResourceLimitsQosPolicy(SystemResourceLimitsQosPolicy other) 
        {
            if (other == null)
            {
                return ;
            }
            this.max_objects_per_thread = other.max_objects_per_thread;
        }

        public object Clone() 
        {
            return new SystemResourceLimitsQosPolicy(this);
        }

        public override int GetHashCode() 
        {
            global::System.HashCode result = new global::System.HashCode();

            result.Add(this.max_objects_per_thread);

            return result.ToHashCode();
        }

        public bool Equals(SystemResourceLimitsQosPolicy other) 
        {
            if (other == null) {
                return false;
            }

            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            if (!this.max_objects_per_thread.Equals(other.max_objects_per_thread))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as SystemResourceLimitsQosPolicy);
        }

        public override string ToString() {
            return DDSMonitoring.SystemResourceLimitsQosPolicySupport.Instance.ToString(this);
        }
    }


    /// <summary>
    /// Holds three string sequences and three boolean switches. The sequences have no setters, so
    /// their references are fixed after construction.
    /// </summary>
    public class ProfileQosPolicy : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, global::System.ICloneable, global::System.IEquatable<ProfileQosPolicy> 
    {
        /// <summary>
        /// Each of the three sequences carries a bound attribute of 256; no constructor here
        /// compares a count with it.
        /// </summary>
        [global::Omg.Types.BoundAttribute(256)]
        public global::Omg.Types.ISequence<string> string_profile 
        {
            get;
        }

        [global::Omg.Types.BoundAttribute(256)]
        public global::Omg.Types.ISequence<string> url_profile 
        {
            get;
        }

        public bool ignore_user_profile 
        {
            get;set;
        }

        public bool ignore_environment_profile 
        {
            get;set;
        }

        public bool ignore_resource_profile 
        {
            get;set;
        }

        [global::Omg.Types.BoundAttribute(256)]
        public global::Omg.Types.ISequence<string> string_profile_dtd 
        {
            get;
        }

        /// <summary>
        /// Creates three separate empty sequences so each can be counted and enumerated at once and
        /// none share storage.
        /// </summary>
        public ProfileQosPolicy() 
        {
            this.string_profile = new global::Renlarex.Types.Sequence<string>();
            this.url_profile = new global::Renlarex.Types.Sequence<string>();
            this.string_profile_dtd = new global::Renlarex.Types.Sequence<string>();
        }

        /// <summary>
        /// All three sequences are kept by reference; passing one ISequence as both string_profile
        /// and url_profile makes the two properties the same object.
        /// </summary>
        public ProfileQosPolicy(
            global::Omg.Types.ISequence<string> string_profile,
            global::Omg.Types.ISequence<string> url_profile,
            bool ignore_user_profile,
            bool ignore_environment_profile,
            bool ignore_resource_profile,
            global::Omg.Types.ISequence<string> string_profile_dtd)
        {
            this.string_profile = string_profile;
            this.url_profile = url_profile;
            this.ignore_user_profile = ignore_user_profile;
            this.ignore_environment_profile = ignore_environment_profile;
            this.ignore_resource_profile = ignore_resource_profile;
            this.string_profile_dtd = string_profile_dtd;
        }

        /// <summary>
        /// Builds a new Sequence for each list, so the copy stops sharing list objects with the
        /// source; the flags are copied by value. With a null source the three sequence properties
        /// stay null and the flags false.
        /// </summary>
        public ProfileQosPolicy(ProfileQosPolicy other) 
        {
            if (other == null)
            {
                return ;
            }
            this.string_profile = new global::Renlarex.Types.Sequence<string>(other.string_profile);
            this.url_profile = new global::Renlarex.Types.Sequence<string>(other.url_profile);
            this.ignore_user_profile = other.ignore_user_profile;
            this.ignore_environment_profile = other.ignore_environment_profile;
            this.ignore_resource_profile = other.ignore_resource_profile;
            this.string_profile_dtd = new global::Renlarex.Types.Sequence<string>(other.string_profile_dtd);
        }

        /// <summary>
        /// The clone's three sequence properties point to different objects than the source's,
        /// because the copy constructor constructs each one anew.
        /// </summary>
        public object Clone() 
        {
            return new ProfileQosPolicy(this);
        }

        /// <summary>
        /// As in PartitionQosPolicy, each sequence contributes only its Count. Example:
        /// string_profile ["x"] against ["y"], all else equal, gives identical hashes and is
        /// separated only when Equals compares the strings.
        /// </summary>
        public override int GetHashCode() 
        {
            global::System.HashCode result = new global::System.HashCode();

            result.Add(this.string_profile.Count);

            result.Add(this.url_profile.Count);

            result.Add(this.ignore_user_profile);

            result.Add(this.ignore_environment_profile);

            result.Add(this.ignore_resource_profile);

            result.Add(this.string_profile_dtd.Count);

            return result.ToHashCode();
        }

        /// <summary>
        /// Sequences use SequenceEqual, so element order counts, while the flags use bool equality;
        /// string_profile_dtd is checked last, after the flags.
        /// </summary>
        public bool Equals(ProfileQosPolicy other) 
        {
            if (other == null) {
                return false;
            }

            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            if (!this.string_profile.SequenceEqual(other.string_profile))
            {
                return false;
            }

            if (!this.url_profile.SequenceEqual(other.url_profile))
            {
                return false;
            }

            if (!this.ignore_user_profile.Equals(other.ignore_user_profile))
            {
                return false;
            }

            if (!this.ignore_environment_profile.Equals(other.ignore_environment_profile))
            {
                return false;
            }

            if (!this.ignore_resource_profile.Equals(other.ignore_resource_profile))
            {
                return false;
            }

            if (!this.string_profile_dtd.SequenceEqual(other.string_profile_dtd))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as ProfileQosPolicy);
        }

        public override string ToString() {
            return DDSMonitoring.ProfileQosPolicySupport.Instance.ToString(this);
        }
    }


    /// <summary>
    /// Pairs an enable flag with a publication period held as a Duration_t and a per-period sample
    /// count.
    /// </summary>
    public class TopicQueryDispatchQosPolicy : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, global::System.ICloneable, global::System.IEquatable<TopicQueryDispatchQosPolicy> 
    {
        public bool enable 
        {
            get;set;
        }

        public global::DDSMonitoring.Duration_t publication_period 
        {
            get;set;
        }

        public int samples_per_period 
        {
            get;set;
        }

        /// <summary>
        /// Only publication_period is created; enable stays false and samples_per_period 0.
        /// </summary>
        public TopicQueryDispatchQosPolicy() 
        {
            this.publication_period = new global::DDSMonitoring.Duration_t();
        }

        public TopicQueryDispatchQosPolicy(
            bool enable,
            global::DDSMonitoring.Duration_t publication_period,
            int samples_per_period)
        {
            this.enable = enable;
            this.publication_period = publication_period;
            this.samples_per_period = samples_per_period;
        }

        /// <summary>
        /// The period is rebuilt through the Duration_t copy constructor; the flag and count are
        /// copied by value. A null source leaves the period at its type default rather than a new
        /// Duration_t.
        /// </summary>
        public TopicQueryDispatchQosPolicy(TopicQueryDispatchQosPolicy other) 
        {
            if (other == null)
            {
                return ;
            }
            this.enable = other.enable;
            this.publication_period = new global::DDSMonitoring.Duration_t(other.publication_period);
            this.samples_per_period = other.samples_per_period;
        }

        public object Clone() 
        {
            return new TopicQueryDispatchQosPolicy(this);
        }

        /// <summary>
        /// Adds enable, publication_period and samples_per_period in the same order Equals compares
        /// them.
        /// </summary>
        public override int GetHashCode() 
        {
            global::System.HashCode result = new global::System.HashCode();

            result.Add(this.enable);

            result.Add(this.publication_period);

            result.Add(this.samples_per_period);

            return result.ToHashCode();
        }

        public bool Equals(TopicQueryDispatchQosPolicy other) 
        {
            if (other == null) {
                return false;
            }

            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            if (!this.enable.Equals(other.enable))
            {
                return false;
            }

            if (!this.publication_period.Equals(other.publication_period))
            {
                return false;
            }

            if (!this.samples_per_period.Equals(other.samples_per_period))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj) {
            return this.Equals(obj as TopicQueryDispatchQosPolicy);
        }

        /// <summary>
        /// Formatting is delegated to TopicQueryDispatchQosPolicySupport.Instance, as every class
        /// here does with its own Support singleton.
        /// </summary>
        public override string ToString() {
            return DDSMonitoring.TopicQueryDispatchQosPolicySupport.Instance.ToString(this);
        }
    }
}
