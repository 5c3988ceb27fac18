/*
 * Pairs a builtin topic key with a user-data policy as a comparable, cloneable value. The
 * parameterless constructor creates both objects, the two-argument one stores the given objects,
 * and the copy constructor rebuilds each through its own copy constructor. Equals and GetHashCode
 * both use key, then user_data, and ToString defers to
 * ParticipantBuiltinTopicDataSupport.Instance.
 */
using System;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using Annotations = Renlarex.Types.Annotations;
namespace DDSMonitoring
{
    public class ParticipantBuiltinTopicData : IDataTransportType, System.ICloneable, System.IEquatable<ParticipantBuiltinTopicData>
    {

        public BuiltinTopicKey_t key { get; set; }

        public UserDataQosPolicy user_data { get; set; }

        public ParticipantBuiltinTopicData()
        {

            key = new BuiltinTopicKey_t();

            user_data = new UserDataQosPolicy();

        }

        public ParticipantBuiltinTopicData(
        BuiltinTopicKey_t key, 
        UserDataQosPolicy user_data)
        {
            this.key = key;
            this.user_data = user_data;
        }

        public ParticipantBuiltinTopicData(ParticipantBuiltinTopicData other)
        {
            // No defaults are set on this path, so a null source leaves both key and user_data
            // null.
            if ( other == null )
            {
                return;
            }
            key = new BuiltinTopicKey_t(other.key);

            user_data = new UserDataQosPolicy(other.user_data);

        }

        public override bool Equals(object val)
        {
            return Equals(val as ParticipantBuiltinTopicData);
        }

        public override int GetHashCode()
        {
            HashCode __result = new HashCode();
            __result.Add(key);
            __result.Add(user_data);
            return __result.ToHashCode();
        }

        public object Clone()
        {
            return new ParticipantBuiltinTopicData(this);
        }
        /// <summary>
        /// Compares key before user_data and returns false at the first mismatch. Both properties
        /// on this instance must be non-null, since each is the receiver of an Equals call.
        /// </summary>
        public bool Equals(ParticipantBuiltinTopicData other)
        {
            if (other == null) {
                return false;
            }

            if (object.ReferenceEquals(this, other)) {
                return true;
            }
            if(!key.Equals(other.key)) {
                return false;
            }       
            if(!user_data.Equals(other.user_data)) {
                return false;
            }       
            return true;
        }

        public override string ToString()
        {
            return ParticipantBuiltinTopicDataSupport.Instance.ToString(this);
        }

    }

}
