/*
 * Defines mutable record classes for thread settings, several policy records and a kind mask, each
 * implementing IDataTransportType, ICloneable and IEquatable. Every class follows one pattern: a
 * default constructor that allocates nested objects, a field constructor that stores its arguments
 * as given, and a copy constructor that rebuilds nested ThreadSettings_t, Duration_t and Sequence
 * members through their own constructors. Clone is built on that copy constructor. Equals checks
 * properties in declaration order and GetHashCode mixes the same properties, recursing into the
 * nested types. ToString hands formatting to a per-type Support singleton.
 */
using System;
using System.Linq;
using Omg.Types;
using Renlarex.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
#pragma warning disable 1591

namespace DDSMonitoring
{
    /// <summary>
    /// Wraps a single UInt32 so it can be cloned, compared and hashed by value like the other
    /// records here.
    /// </summary>
    public class ThreadSettingsKindMask: IDataTransportType, ICloneable, IEquatable<ThreadSettingsKindMask>
    {
          /// <summary>
          /// The only state of the type, so equality, hash and copy all depend on it alone.
          /// </summary>
          public UInt32 Value { get; set; }
        /// <summary>
        /// Leaves Value at 0, the UInt32 default.
        /// </summary>
        public ThreadSettingsKindMask()
        {
        }
        public ThreadSettingsKindMask (UInt32 Value)
        {
            this.Value  = Value;
        }

        

        /// <summary>
        /// A null source returns early, giving the same result as the default constructor: Value
        /// stays 0.
        /// </summary>
        public ThreadSettingsKindMask (ThreadSettingsKindMask other)       
        {
            if (other == null)
            {
                return;
            }
            Value = other.Value;
        }       
        #region ICloneable members
        /// <summary>
        /// Builds the copy through the copy constructor, so any property added later must also be
        /// assigned there or clones will silently drop it.
        /// </summary>
        public object Clone()
        {
            return new ThreadSettingsKindMask(this);
        }

        /// <summary>
        /// Hashes only Value, matching Equals; because Value is settable, changing it after the
        /// instance is used as a dictionary or set key makes that entry unreachable.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();

            
            hash.Add(Value);

            return hash.ToHashCode();
        }
        #endregion

        #region IEquatable members
        /// <summary>
        /// Two masks are equal exactly when their Value numbers match; a null argument is never
        /// equal.
        /// </summary>
        public bool Equals(ThreadSettingsKindMask other)
        {
            if (other == null)
            {
                return false;
            }

            // The class does not overload ==, so this is a reference check that returns true at
            // once when both sides are the same object.
            if (this == other)
            {
                return true;
            }

              
            if (!this.Value.Equals(other.Value))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The as cast turns both null and an object of another type into null, so either case ends
        /// in the typed overload's false branch.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as ThreadSettingsKindMask);
        }
       
        #endregion

        #region Object members

        /// <summary>
        /// Text formatting is delegated to the ThreadSettingsKindMaskSupport singleton.
        /// </summary>
        public override string ToString()
        {
            return ThreadSettingsKindMaskSupport.Instance.ToString(this);
        }
 
        #endregion

    }

    /// <summary>
    /// Groups a numeric mask, a priority, a stack size, an ordered list of CPU numbers and a
    /// rotation kind; the policy classes below embed it, so its copy, hash and equality rules carry
    /// into theirs.
    /// </summary>
    public class ThreadSettings_t: IDataTransportType, ICloneable, IEquatable<ThreadSettings_t>
    {
            public UInt32 mask { get; set; }
            public Int32 priority { get; set; }
            public Int32 stack_size { get; set; }
          /// <summary>
          /// The Bound(1024) attribute travels with the property; nothing in this class checks the
          /// list length against it.
          /// </summary>
          [Bound(1024)]
        public ISequence<Int32> cpu_list { get; }
            public ThreadSettingsCpuRotationKind cpu_rotation { get; set; }
        /// <summary>
        /// Starts with an empty list and explicitly sets the rotation to
        /// THREAD_SETTINGS_CPU_NO_ROTATION instead of leaving the enum default.
        /// </summary>
        public ThreadSettings_t()
        {
            cpu_list = new Sequence<Int32>();
            cpu_rotation = ThreadSettingsCpuRotationKind.THREAD_SETTINGS_CPU_NO_ROTATION;
        }
        /// <summary>
        /// The cpu_list argument is stored by reference, so the caller and this instance share one
        /// sequence and later edits through either are seen by both.
        /// </summary>
        public ThreadSettings_t (UInt32 mask, Int32 priority, Int32 stack_size, ISequence<Int32> cpu_list, ThreadSettingsCpuRotationKind cpu_rotation)
        {
            this.mask  = mask;
            this.priority  = priority;
            this.stack_size  = stack_size;
            this.cpu_list  = cpu_list;
            this.cpu_rotation  = cpu_rotation;
        }

        

        /// <summary>
        /// A null source returns before any assignment and does not chain to the default
        /// constructor, so cpu_list stays null and every other property keeps its type default.
        /// </summary>
        public ThreadSettings_t (ThreadSettings_t other)       
        {
            if (other == null)
            {
                return;
            }
            mask = other.mask;
            priority = other.priority;
            stack_size = other.stack_size;
            // Builds a new Sequence from the source list, so the copy does not share the source's
            // list object.
            cpu_list = new Sequence<Int32>(other.cpu_list);
            cpu_rotation = other.cpu_rotation;
        }       
        #region ICloneable members
        /// <summary>
        /// Because the copy constructor builds a new Sequence, the clone's list can be changed
        /// without touching the source's list object.
        /// </summary>
        public object Clone()
        {
            return new ThreadSettings_t(this);
        }

        /// <summary>
        /// Hashes the same five properties Equals checks, but reduces the list to its length; lists
        /// that are equal element by element always have the same length, so equal instances still
        /// get equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();

            
            hash.Add(mask);

            
            hash.Add(priority);

            
            hash.Add(stack_size);

            
            // For example, lists {0, 1} and {2, 3} with all other properties equal produce the
            // same hash yet compare unequal, which is allowed but leads to more collisions.
            hash.Add(cpu_list.Count);

            
            hash.Add(cpu_rotation);

            return hash.ToHashCode();
        }
        #endregion

        #region IEquatable members
        /// <summary>
        /// Returns false on the first differing property, checking mask, priority, stack_size, the
        /// list and then the rotation kind.
        /// </summary>
        public bool Equals(ThreadSettings_t other)
        {
            if (other == null)
            {
                return false;
            }

            if (this == other)
            {
                return true;
            }

              
            if (!this.mask.Equals(other.mask))
            {
                return false;
            }
              
            if (!this.priority.Equals(other.priority))
            {
                return false;
            }
              
            if (!this.stack_size.Equals(other.stack_size))
            {
                return false;
            }
                  
            // Compares the lists element by element in order, so {1, 2} and {2, 1} differ;
            // Enumerable.SequenceEqual rejects null arguments, so both lists must be set.
            if (!System.Linq.Enumerable.SequenceEqual(this.cpu_list, other.cpu_list))
            {
                return false;
            }
              
            if (!this.cpu_rotation.Equals(other.cpu_rotation))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Any argument that is not a ThreadSettings_t, including null, becomes null and yields
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as ThreadSettings_t);
        }
       
        #endregion

        #region Object members

        /// <summary>
        /// Formatting is delegated to the ThreadSettings_tSupport singleton.
        /// </summary>
        public override string ToString()
        {
            return ThreadSettings_tSupport.Instance.ToString(this);
        }
 
        #endregion

    }

    /// <summary>
    /// Pairs a ThreadSettings_t with two counts; equality, hash and copy go through the nested
    /// thread settings.
    /// </summary>
    public class EventQosPolicy: IDataTransportType, ICloneable, IEquatable<EventQosPolicy>
    {
            public ThreadSettings_t thread { get; set; }
            public Int32 initial_count { get; set; }
            public Int32 max_count { get; set; }
        /// <summary>
        /// Creates a fresh ThreadSettings_t, which starts with an empty CPU list and no rotation;
        /// both counts start at 0.
        /// </summary>
        public EventQosPolicy()
        {
            thread = new ThreadSettings_t();
        }
        /// <summary>
        /// The thread argument is stored by reference, not rebuilt, so the caller and the policy
        /// share one ThreadSettings_t.
        /// </summary>
        public EventQosPolicy (ThreadSettings_t thread, Int32 initial_count, Int32 max_count)
        {
            this.thread  = thread;
            this.initial_count  = initial_count;
            this.max_count  = max_count;
        }

        

        /// <summary>
        /// A null source returns early, leaving thread null and both counts at 0.
        /// </summary>
        public EventQosPolicy (EventQosPolicy other)       
        {
            if (other == null)
            {
                return;
            }
            // Rebuilds the thread settings through their copy constructor; if the source's thread
            // is null, the result is a ThreadSettings_t whose cpu_list is null.
            thread = new ThreadSettings_t(other.thread);
            initial_count = other.initial_count;
            max_count = other.max_count;
        }       
        #region ICloneable members
        /// <summary>
        /// Deep to the level the ThreadSettings_t copy constructor reaches, so the clone's thread
        /// settings and CPU list are separate objects.
        /// </summary>
        public object Clone()
        {
            return new EventQosPolicy(this);
        }

        /// <summary>
        /// Adding thread calls the nested ThreadSettings_t hash, so two policies whose thread
        /// settings are equal but are different objects still hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();

            
            hash.Add(thread);

            
            hash.Add(initial_count);

            
            hash.Add(max_count);

            return hash.ToHashCode();
        }
        #endregion

        #region IEquatable members
        /// <summary>
        /// Compares thread first, then initial_count and max_count, stopping at the first
        /// difference.
        /// </summary>
        public bool Equals(EventQosPolicy other)
        {
            if (other == null)
            {
                return false;
            }

            if (this == other)
            {
                return true;
            }

              
            // Calls Equals on this instance's thread, so this side's thread must not be null; the
            // argument's thread may be null and then counts as unequal.
            if (!this.thread.Equals(other.thread))
            {
                return false;
            }
              
            if (!this.initial_count.Equals(other.initial_count))
            {
                return false;
            }
              
            if (!this.max_count.Equals(other.max_count))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            // Other types and null both fall through to false.
            return Equals(obj as EventQosPolicy);
        }
       
        #endregion

        #region Object members

        public override string ToString()
        {
            // Formatting is delegated to the EventQosPolicySupport singleton.
            return EventQosPolicySupport.Instance.ToString(this);
        }
 
        #endregion

    }

    /// <summary>
    /// Holds thread settings plus receive-thread counts, buffer size and alignment, and a timestamp
    /// flag, following the same copy, hash and equality pattern as EventQosPolicy.
    /// </summary>
    public class ReceiverPoolQosPolicy: IDataTransportType, ICloneable, IEquatable<ReceiverPoolQosPolicy>
    {
            public ThreadSettings_t thread { get; set; }
            public Int32 initial_receive_threads { get; set; }
            public Int32 max_receive_threads { get; set; }
            public Int32 buffer_size { get; set; }
            public Int32 buffer_alignment { get; set; }
            public Boolean is_timestamp_enabled { get; set; }
        /// <summary>
        /// Only thread is allocated; the four Int32 properties start at 0 and is_timestamp_enabled
        /// at false.
        /// </summary>
        public ReceiverPoolQosPolicy()
        {
            thread = new ThreadSettings_t();
        }
        /// <summary>
        /// Stores the given ThreadSettings_t reference as is, so it is shared with the caller.
        /// </summary>
        public ReceiverPoolQosPolicy (ThreadSettings_t thread, Int32 initial_receive_threads, Int32 max_receive_threads, Int32 buffer_size, Int32 buffer_alignment, Boolean is_timestamp_enabled)
        {
            this.thread  = thread;
            this.initial_receive_threads  = initial_receive_threads;
            this.max_receive_threads  = max_receive_threads;
            this.buffer_size  = buffer_size;
            this.buffer_alignment  = buffer_alignment;
            this.is_timestamp_enabled  = is_timestamp_enabled;
        }

        

        /// <summary>
        /// A null source returns early, leaving thread null and the scalar properties at their
        /// defaults.
        /// </summary>
        public ReceiverPoolQosPolicy (ReceiverPoolQosPolicy other)       
        {
            if (other == null)
            {
                return;
            }
            // Only thread needs a new object; the remaining properties are value types and are
            // assigned directly.
            thread = new ThreadSettings_t(other.thread);
            initial_receive_threads = other.initial_receive_threads;
            max_receive_threads = other.max_receive_threads;
            buffer_size = other.buffer_size;
            buffer_alignment = other.buffer_alignment;
            is_timestamp_enabled = other.is_timestamp_enabled;
        }       
        #region ICloneable members
        public object Clone()
        {
            return new ReceiverPoolQosPolicy(this);
        }

        /// <summary>
        /// Mixes the six properties in declaration order, the nested thread through its own
        /// GetHashCode, keeping the hash consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();

            
            hash.Add(thread);

            
            hash.Add(initial_receive_threads);

            
            hash.Add(max_receive_threads);

            
            hash.Add(buffer_size);

            
            hash.Add(buffer_alignment);

            
            hash.Add(is_timestamp_enabled);

            return hash.ToHashCode();
        }
        #endregion

        #region IEquatable members
        /// <summary>
        /// Checks thread, then the four counts and sizes, then the timestamp flag, returning false
        /// at the first mismatch.
        /// </summary>
        public bool Equals(ReceiverPoolQosPolicy other)
        {
            if (other == null)
            {
                return false;
            }

            if (this == other)
            {
                return true;
            }

              
            // The nested comparison runs on this instance's thread, so it must be set before
            // Equals is called.
            if (!this.thread.Equals(other.thread))
            {
                return false;
            }
              
            if (!this.initial_receive_threads.Equals(other.initial_receive_threads))
            {
                return false;
            }
              
            if (!this.max_receive_threads.Equals(other.max_receive_threads))
            {
                return false;
            }
              
            if (!this.buffer_size.Equals(other.buffer_size))
            {
                return false;
            }
              
            if (!this.buffer_alignment.Equals(other.buffer_alignment))
            {
                return false;
            }
              
            if (!this.is_timestamp_enabled.Equals(other.is_timestamp_enabled))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            // A null argument or one of another type yields false.
            return Equals(obj as ReceiverPoolQosPolicy);
        }
       
        #endregion

        #region Object members

        public override string ToString()
        {
            // Formatting is delegated to the ReceiverPoolQosPolicySupport singleton.
            return ReceiverPoolQosPolicySupport.Instance.ToString(this);
        }
 
        #endregion

    }

    /// <summary>
    /// Combines thread settings, three Duration_t values and five Int32 sizing limits; the
    /// Duration_t members are compared, hashed and copied through Duration_t's own methods.
    /// </summary>
    public class DatabaseQosPolicy: IDataTransportType, ICloneable, IEquatable<DatabaseQosPolicy>
    {
            public ThreadSettings_t thread { get; set; }
            public Duration_t shutdown_timeout { get; set; }
            public Duration_t cleanup_period { get; set; }
            public Duration_t shutdown_cleanup_period { get; set; }
            public Int32 initial_records { get; set; }
            public Int32 max_skiplist_level { get; set; }
            public Int32 table_allocation_block_size { get; set; }
            public Int32 max_weak_references { get; set; }
            public Int32 initial_weak_references { get; set; }
        /// <summary>
        /// Allocates thread and all three durations so none start null; the five Int32 limits start
        /// at 0.
        /// </summary>
        public DatabaseQosPolicy()
        {
            thread = new ThreadSettings_t();
            shutdown_timeout = new Duration_t();
            cleanup_period = new Duration_t();
            shutdown_cleanup_period = new Duration_t();
        }
        /// <summary>
        /// All four object arguments are stored by reference, so the caller and the policy share
        /// the same ThreadSettings_t and Duration_t objects.
        /// </summary>
        public DatabaseQosPolicy (ThreadSettings_t thread, Duration_t shutdown_timeout, Duration_t cleanup_period, Duration_t shutdown_cleanup_period, Int32 initial_records, Int32 max_skiplist_level, Int32 table_allocation_block_size, Int32 max_weak_references, Int32 initial_weak_references)
        {
            this.thread  = thread;
            this.shutdown_timeout  = shutdown_timeout;
            this.cleanup_period  = cleanup_period;
            this.shutdown_cleanup_period  = shutdown_cleanup_period;
            this.initial_records  = initial_records;
            this.max_skiplist_level  = max_skiplist_level;
            this.table_allocation_block_size  = table_allocation_block_size;
            this.max_weak_references  = max_weak_references;
            this.initial_weak_references  = initial_weak_references;
        }

        

        /// <summary>
        /// A null source leaves every reference property null and every Int32 at 0, unlike the
        /// default constructor, which allocates them.
        /// </summary>
        public DatabaseQosPolicy (DatabaseQosPolicy other)       
        {
            if (other == null)
            {
                return;
            }
            thread = new ThreadSettings_t(other.thread);
            // Each duration is rebuilt through the Duration_t copy constructor rather than
            // assigned, so the clone gets its own Duration_t objects.
            shutdown_timeout = new Duration_t(other.shutdown_timeout);
            cleanup_period = new Duration_t(other.cleanup_period);
            shutdown_cleanup_period = new Duration_t(other.shutdown_cleanup_period);
            initial_records = other.initial_records;
            max_skiplist_level = other.max_skiplist_level;
            table_allocation_block_size = other.table_allocation_block_size;
            max_weak_references = other.max_weak_references;
            initial_weak_references = other.initial_weak_references;
        }       
        #region ICloneable members
        public object Clone()
        {
            // The clone's thread settings and durations come from their own copy constructors, so
            // they are separate objects from this policy's.
            return new DatabaseQosPolicy(this);
        }

        /// <summary>
        /// Hashes all nine properties in declaration order; the thread and duration parts come from
        /// the nested types' GetHashCode.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();

            
            hash.Add(thread);

            
            hash.Add(shutdown_timeout);

            
            hash.Add(cleanup_period);

            
            hash.Add(shutdown_cleanup_period);

            
            hash.Add(initial_records);

            
            hash.Add(max_skiplist_level);

            
            hash.Add(table_allocation_block_size);

            
            hash.Add(max_weak_references);

            
            hash.Add(initial_weak_references);

            return hash.ToHashCode();
        }
        #endregion

        #region IEquatable members
        /// <summary>
        /// Compares all nine properties in declaration order: thread, the three durations, then the
        /// five limits.
        /// </summary>
        public bool Equals(DatabaseQosPolicy other)
        {
            if (other == null)
            {
                return false;
            }

            if (this == other)
            {
                return true;
            }

              
            if (!this.thread.Equals(other.thread))
            {
                return false;
            }
              
            // Duration comparisons rely on Duration_t.Equals, called on this instance's values, so
            // those must be non-null.
            if (!this.shutdown_timeout.Equals(other.shutdown_timeout))
            {
                return false;
            }
              
            if (!this.cleanup_period.Equals(other.cleanup_period))
            {
                return false;
            }
              
            if (!this.shutdown_cleanup_period.Equals(other.shutdown_cleanup_period))
            {
                return false;
            }
              
            if (!this.initial_records.Equals(other.initial_records))
            {
                return false;
            }
              
            if (!this.max_skiplist_level.Equals(other.max_skiplist_level))
            {
                return false;
            }
              
            if (!this.table_allocation_block_size.Equals(other.table_allocation_block_size))
            {
                return false;
            }
              
            if (!this.max_weak_references.Equals(other.max_weak_references))
            {
                return false;
            }
              
            if (!this.initial_weak_references.Equals(other.initial_weak_references))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            // Arguments of another type, and null, produce false.
            return Equals(obj as DatabaseQosPolicy);
        }
       
        #endregion

        #region Object members

        public override string ToString()
        {
            // Formatting is delegated to the DatabaseQosPolicySupport singleton.
            return DatabaseQosPolicySupport.Instance.ToString(this);
        }
 
        #endregion

    }

    /// <summary>
    /// Holds only value-type properties: Int32 sample, info and read limits, fragment limits and
    /// two Boolean switches, so shallow and deep copies are the same here.
    /// </summary>
    public class BuiltinTopicReaderResourceLimits_t: IDataTransportType, ICloneable, IEquatable<BuiltinTopicReaderResourceLimits_t>
    {
            public Int32 initial_samples { get; set; }
            public Int32 max_samples { get; set; }
            public Int32 initial_infos { get; set; }
            public Int32 max_infos { get; set; }
            public Int32 initial_outstanding_reads { get; set; }
            public Int32 max_outstanding_reads { get; set; }
            public Int32 max_samples_per_read { get; set; }
            public Boolean disable_fragmentation_support { get; set; }
            public Int32 max_fragmented_samples { get; set; }
            public Int32 initial_fragmented_samples { get; set; }
            public Int32 max_fragmented_samples_per_remote_writer { get; set; }
            public Int32 max_fragments_per_sample { get; set; }
            public Boolean dynamically_allocate_fragmented_samples { get; set; }
        /// <summary>
        /// Every Int32 starts at 0 and both Booleans at false.
        /// </summary>
        public BuiltinTopicReaderResourceLimits_t()
        {
        }
        public BuiltinTopicReaderResourceLimits_t (Int32 initial_samples, Int32 max_samples, Int32 initial_infos, Int32 max_infos, Int32 initial_outstanding_reads, Int32 max_outstanding_reads, Int32 max_samples_per_read, Boolean disable_fragmentation_support, Int32 max_fragmented_samples, Int32 initial_fragmented_samples, Int32 max_fragmented_samples_per_remote_writer, Int32 max_fragments_per_sample, Boolean dynamically_allocate_fragmented_samples)
        {
            this.initial_samples  = initial_samples;
            this.max_samples  = max_samples;
            this.initial_infos  = initial_infos;
            this.max_infos  = max_infos;
            this.initial_outstanding_reads  = initial_outstanding_reads;
            this.max_outstanding_reads  = max_outstanding_reads;
            this.max_samples_per_read  = max_samples_per_read;
            this.disable_fragmentation_support  = disable_fragmentation_support;
            this.max_fragmented_samples  = max_fragmented_samples;
            this.initial_fragmented_samples  = initial_fragmented_samples;
            this.max_fragmented_samples_per_remote_writer  = max_fragmented_samples_per_remote_writer;
            this.max_fragments_per_sample  = max_fragments_per_sample;
            this.dynamically_allocate_fragmented_samples  = dynamically_allocate_fragmented_samples;
        }

        

        /// <summary>
        /// A null source returns early, giving the same state as the default constructor.
        /// </summary>
        public BuiltinTopicReaderResourceLimits_t (BuiltinTopicReaderResourceLimits_t other)       
        {
            if (other == null)
            {
                return;
            }
            // Plain assignments are enough, because none of the thirteen properties refers to
            // another object.
            initial_samples = other.initial_samples;
            max_samples = other.max_samples;
            initial_infos = other.initial_infos;
            max_infos = other.max_infos;
            initial_outstanding_reads = other.initial_outstanding_reads;
            max_outstanding_reads = other.max_outstanding_reads;
            max_samples_per_read = other.max_samples_per_read;
            disable_fragmentation_support = other.disable_fragmentation_support;
            max_fragmented_samples = other.max_fragmented_samples;
            initial_fragmented_samples = other.initial_fragmented_samples;
            max_fragmented_samples_per_remote_writer = other.max_fragmented_samples_per_remote_writer;
            max_fragments_per_sample = other.max_fragments_per_sample;
            dynamically_allocate_fragmented_samples = other.dynamically_allocate_fragmented_samples;
        }       
        #region ICloneable members
        public object Clone()
        {
            // Since every property is a value type, the clone shares nothing with the source.
            return new BuiltinTopicReaderResourceLimits_t(this);
        }

        /// <summary>
        /// Mixes all thirteen properties in declaration order; changing any of them changes the
        /// hash, which matters if an instance is used as a key.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();

            
            hash.Add(initial_samples);

            
            hash.Add(max_samples);

            
            hash.Add(initial_infos);

            
            hash.Add(max_infos);

            
            hash.Add(initial_outstanding_reads);

            
            hash.Add(max_outstanding_reads);

            
            hash.Add(max_samples_per_read);

            
            hash.Add(disable_fragmentation_support);

            
            hash.Add(max_fragmented_samples);

            
            hash.Add(initial_fragmented_samples);

            
            hash.Add(max_fragmented_samples_per_remote_writer);

            
            hash.Add(max_fragments_per_sample);

            
            hash.Add(dynamically_allocate_fragmented_samples);

            return hash.ToHashCode();
        }
        #endregion

        #region IEquatable members
        /// <summary>
        /// Checks the thirteen properties in declaration order and returns false at the first
        /// difference; none of the checks can meet a null member.
        /// </summary>
        public bool Equals(BuiltinTopicReaderResourceLimits_t other)
        {
            if (other == null)
            {
                return false;
            }

            if (this == other)
            {
                return true;
            }

              
            if (!this.initial_samples.Equals(other.initial_samples))
            {
                return false;
            }
              
            if (!this.max_samples.Equals(other.max_samples))
            {
                return false;
            }
              
            if (!this.initial_infos.Equals(other.initial_infos))
            {
                return false;
            }
              
            if (!this.max_infos.Equals(other.max_infos))
            {
                return false;
            }
              
            if (!this.initial_outstanding_reads.Equals(other.initial_outstanding_reads))
            {
                return false;
            }
              
            if (!this.max_outstanding_reads.Equals(other.max_outstanding_reads))
            {
                return false;
            }
              
            if (!this.max_samples_per_read.Equals(other.max_samples_per_read))
            {
                return false;
            }
              
            if (!this.disable_fragmentation_support.Equals(other.disable_fragmentation_support))
            {
                return false;
            }
              
            if (!this.max_fragmented_samples.Equals(other.max_fragmented_samples))
            {
                return false;
            }
              
            if (!this.initial_fragmented_samples.Equals(other.initial_fragmented_samples))
            {
                return false;
            }
              
            if (!this.max_fragmented_samples_per_remote_writer.Equals(other.max_fragmented_samples_per_remote_writer))
            {
                return false;
            }
              
            if (!this.max_fragments_per_sample.Equals(other.max_fragments_per_sample))
            {
                return false;
            }
              
            if (!this.dynamically_allocate_fragmented_samples.Equals(other.dynamically_allocate_fragmented_samples))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            // Anything that is not this type, or null, yields false.
            return Equals(obj as BuiltinTopicReaderResourceLimits_t);
        }
       
        #endregion

        #region Object members

        public override string ToString()
        {
            // Formatting is delegated to the BuiltinTopicReaderResourceLimits_tSupport singleton.
            return BuiltinTopicReaderResourceLimits_tSupport.Instance.ToString(this);
        }
 
        #endregion

    }

    /// <summary>
    /// Holds seven Duration_t timing values and two Int32 counts, so copying, hashing and equality
    /// rely mainly on Duration_t's own methods.
    /// </summary>
    public class RtpsReliableReaderProtocol_t: IDataTransportType, ICloneable, IEquatable<RtpsReliableReaderProtocol_t>
    {
            public Duration_t min_heartbeat_response_delay { get; set; }
            public Duration_t max_heartbeat_response_delay { get; set; }
            public Duration_t heartbeat_suppression_duration { get; set; }
            public Duration_t nack_period { get; set; }
            public Int32 receive_window_size { get; set; }
            public Duration_t round_trip_time { get; set; }
            public Duration_t app_ack_period { get; set; }
            public Duration_t min_app_ack_response_keep_duration { get; set; }
            public Int32 samples_per_app_ack { get; set; }
        /// <summary>
        /// Allocates all seven durations so none start null; receive_window_size and
        /// samples_per_app_ack start at 0.
        /// </summary>
        public RtpsReliableReaderProtocol_t()
        {
            min_heartbeat_response_delay = new Duration_t();
            max_heartbeat_response_delay = new Duration_t();
            heartbeat_suppression_duration = new Duration_t();
            nack_period = new Duration_t();
            round_trip_time = new Duration_t();
            app_ack_period = new Duration_t();
            min_app_ack_response_keep_duration = new Duration_t();
        }
        /// <summary>
        /// Duration_t arguments are stored by reference and so are shared with the caller.
        /// </summary>
        public RtpsReliableReaderProtocol_t (Duration_t min_heartbeat_response_delay, Duration_t max_heartbeat_response_delay, Duration_t heartbeat_suppression_duration, Duration_t nack_period, Int32 receive_window_size, Duration_t round_trip_time, Duration_t app_ack_period, Duration_t min_app_ack_response_keep_duration, Int32 samples_per_app_ack)
        {
            this.min_heartbeat_response_delay  = min_heartbeat_response_delay;
            this.max_heartbeat_response_delay  = max_heartbeat_response_delay;
            this.heartbeat_suppression_duration  = heartbeat_suppression_duration;
            this.nack_period  = nack_period;
            this.receive_window_size  = receive_window_size;
            this.round_trip_time  = round_trip_time;
            this.app_ack_period  = app_ack_period;
            this.min_app_ack_response_keep_duration  = min_app_ack_response_keep_duration;
            this.samples_per_app_ack  = samples_per_app_ack;
        }

        

        /// <summary>
        /// A null source leaves all seven durations null and both counts at 0.
        /// </summary>
        public RtpsReliableReaderProtocol_t (RtpsReliableReaderProtocol_t other)       
        {
            if (other == null)
            {
                return;
            }
            min_heartbeat_response_delay = new Duration_t(other.min_heartbeat_response_delay);
            max_heartbeat_response_delay = new Duration_t(other.max_heartbeat_response_delay);
            heartbeat_suppression_duration = new Duration_t(other.heartbeat_suppression_duration);
            nack_period = new Duration_t(other.nack_period);
            // The two Int32 properties are assigned directly; only the Duration_t members are
            // rebuilt.
            receive_window_size = other.receive_window_size;
            round_trip_time = new Duration_t(other.round_trip_time);
            app_ack_period = new Duration_t(other.app_ack_period);
            min_app_ack_response_keep_duration = new Duration_t(other.min_app_ack_response_keep_duration);
            samples_per_app_ack = other.samples_per_app_ack;
        }       
        #region ICloneable members
        public object Clone()
        {
            // Each duration in the clone comes from the Duration_t copy constructor, so the clone
            // does not share them with the source.
            return new RtpsReliableReaderProtocol_t(this);
        }

        /// <summary>
        /// Mixes all nine properties in declaration order; duration parts come from
        /// Duration_t.GetHashCode, so the hash agrees with Equals only if Duration_t's hash and
        /// equality agree with each other.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();

            
            hash.Add(min_heartbeat_response_delay);

            
            hash.Add(max_heartbeat_response_delay);

            
            hash.Add(heartbeat_suppression_duration);

            
            hash.Add(nack_period);

            
            hash.Add(receive_window_size);

            
            hash.Add(round_trip_time);

            
            hash.Add(app_ack_period);

            
            hash.Add(min_app_ack_response_keep_duration);

            
            hash.Add(samples_per_app_ack);

            return hash.ToHashCode();
        }
        #endregion

        #region IEquatable members
        /// <summary>
        /// Compares the nine properties in declaration order and stops at the first difference.
        /// </summary>
        public bool Equals(RtpsReliableReaderProtocol_t other)
        {
            if (other == null)
            {
                return false;
            }

            if (this == other)
            {
                return true;
            }

              
            // Duration comparisons call Equals on this instance's values, which must therefore be
            // set.
            if (!this.min_heartbeat_response_delay.Equals(other.min_heartbeat_response_delay))
            {
                return false;
            }
              
            if (!this.max_heartbeat_response_delay.Equals(other.max_heartbeat_response_delay))
            {
                return false;
            }
              
            if (!this.heartbeat_suppression_duration.Equals(other.heartbeat_suppression_duration))
            {
                return false;
            }
              
            if (!this.nack_period.Equals(other.nack_period))
            {
                return false;
            }
              
            if (!this.receive_window_size.Equals(other.receive_window_size))
            {
                return false;
            }
              
            if (!this.round_trip_time.Equals(other.round_trip_time))
            {
                return false;
            }
              
            if (!this.app_ack_period.Equals(other.app_ack_period))
            {
                return false;
            }
              
            if (!this.min_app_ack_response_keep_duration.Equals(other.min_app_ack_response_keep_duration))
            {
                return false;
            }
              
            if (!this.samples_per_app_ack.Equals(other.samples_per_app_ack))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            // Null and other types lead to false.
            return Equals(obj as RtpsReliableReaderProtocol_t);
        }
       
        #endregion

        #region Object members

        public override string ToString()
        {
            // Formatting is delegated to the RtpsReliableReaderProtocol_tSupport singleton.
            return RtpsReliableReaderProtocol_tSupport.Instance.ToString(this);
        }
 
        #endregion

    }
}
#pragma warning restore 1591
