/*
 * Holds three instance-removal settings, one each for alive, disposed and no-writers instances, as
 * a mutable value object that can be cloned, compared and hashed by content. The parameterless
 * constructor sets all three to NO_INSTANCE_REMOVAL, the second constructor takes them by
 * position, and the copy constructor backs Clone. Equals and GetHashCode read the same three
 * properties in the same order, and text output is handed to a support singleton.
 */
using System;
using Omg.Types;
using Renlarex.Types;
using Omg.Types.Support;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
    public class DDS_DataReaderResourceLimitsInstanceReplacementSettings : IDataTransportType ,ICloneable ,IEquatable<DDS_DataReaderResourceLimitsInstanceReplacementSettings>
    {
        public DataReaderInstanceRemovalKind alive_instance_removal{ get ; set ; }
        public DataReaderInstanceRemovalKind disposed_instance_removal{ get ; set ; }
        public DataReaderInstanceRemovalKind no_writers_instance_removal{ get ; set ; }


        /// <summary>
        /// Example: two objects built with this constructor compare equal, since both hold
        /// NO_INSTANCE_REMOVAL in all three slots.
        /// </summary>
        public DDS_DataReaderResourceLimitsInstanceReplacementSettings() {
this.alive_instance_removal = DataReaderInstanceRemovalKind.NO_INSTANCE_REMOVAL;
this.disposed_instance_removal = DataReaderInstanceRemovalKind.NO_INSTANCE_REMOVAL;
this.no_writers_instance_removal = DataReaderInstanceRemovalKind.NO_INSTANCE_REMOVAL;
        }


        /// <summary>
        /// All three arguments share one enum type and are matched by position, so swapping two of
        /// them compiles and silently swaps the policies.
        /// </summary>
        public DDS_DataReaderResourceLimitsInstanceReplacementSettings(
            DataReaderInstanceRemovalKind alive_instance_removal, 
            DataReaderInstanceRemovalKind disposed_instance_removal, 
            DataReaderInstanceRemovalKind no_writers_instance_removal)
        {
            this.alive_instance_removal = alive_instance_removal;
            this.disposed_instance_removal = disposed_instance_removal;
            this.no_writers_instance_removal = no_writers_instance_removal;
        }

        public DDS_DataReaderResourceLimitsInstanceReplacementSettings(DDS_DataReaderResourceLimitsInstanceReplacementSettings other)
        {
            // A null source returns early and leaves all three properties at the enum's zero
            // value, without the assignments the parameterless constructor makes.
            // DataReaderResourceLimitsQosPolicy's copy constructor reaches this path when its
            // instance_replacement is null.
            if (other == null) {
                return;
            }
            
            this.alive_instance_removal = other.alive_instance_removal;
            this.disposed_instance_removal = other.disposed_instance_removal;
            this.no_writers_instance_removal = other.no_writers_instance_removal;
        }

        public object Clone() {
            return new DDS_DataReaderResourceLimitsInstanceReplacementSettings(this);
        }

        /// <summary>
        /// The properties are settable, so changing one after the object is stored in a hash-based
        /// collection changes its hash and the collection can no longer find it.
        /// </summary>
        override public int GetHashCode() {
            var _hash = new System.HashCode();
            _hash.Add(alive_instance_removal);
            _hash.Add(disposed_instance_removal);
            _hash.Add(no_writers_instance_removal);
            return _hash.ToHashCode();        
        }
        /// <summary>
        /// Returns false for null and true at once for the same reference. Otherwise it compares
        /// the three properties in order and stops at the first difference.
        /// </summary>
        public bool Equals(DDS_DataReaderResourceLimitsInstanceReplacementSettings other) {
            if (other == null) {
                return false;
            }

            if ((object)this == (object)other) {
                return true;
            }

            
            if (!this.alive_instance_removal.Equals(other.alive_instance_removal)) { return false;}
            if (!this.disposed_instance_removal.Equals(other.disposed_instance_removal)) { return false;}
            if (!this.no_writers_instance_removal.Equals(other.no_writers_instance_removal)) { return false;}
            
            return true;
        }

        /// <summary>
        /// The as cast yields null for any other type, so a comparison with a different type
        /// returns false through the null check.
        /// </summary>
        public override bool Equals(Object obj) {
            return Equals(obj as DDS_DataReaderResourceLimitsInstanceReplacementSettings);
        }

        public override string ToString() {
            return DDS_DataReaderResourceLimitsInstanceReplacementSettingsSupport.Instance.ToString(this);
        }
    }
}                    
