/*
 * Groups eleven UserObjectSettings_t records, one per property, into a single transport data type.
 * The parameterless and copy constructors give every property its own record, while the value
 * constructor keeps the references it receives. Hashing folds in each record's size-and-alignment
 * hash in declaration order, and equality compares the records in that same order, stopping at the
 * first mismatch. ToString hands formatting to the matching Support singleton.
 */
using Omg.Types;
using Renlarex.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DDSMonitoring
{
    public class UserObjectQosPolicy :
        IDataTransportType,
        System.ICloneable,
        System.IEquatable<DDSMonitoring.UserObjectQosPolicy>
    {

        /// <summary>
        /// Each of the eleven properties is an independent record; nothing here ties one to
        /// another, and a setter replaces the reference rather than changing the record's contents.
        /// </summary>
        public DDSMonitoring.UserObjectSettings_t participant_user_object{ get; set; }

        public DDSMonitoring.UserObjectSettings_t topic_user_object{ get; set; }

        public DDSMonitoring.UserObjectSettings_t content_filtered_topic_user_object{ get; set; }

        public DDSMonitoring.UserObjectSettings_t publisher_user_object{ get; set; }

        public DDSMonitoring.UserObjectSettings_t data_writer_user_object{ get; set; }

        public DDSMonitoring.UserObjectSettings_t subscriber_user_object{ get; set; }

        public DDSMonitoring.UserObjectSettings_t data_reader_user_object{ get; set; }

        public DDSMonitoring.UserObjectSettings_t read_condition_user_object{ get; set; }

        public DDSMonitoring.UserObjectSettings_t query_condition_user_object{ get; set; }

        public DDSMonitoring.UserObjectSettings_t index_condition_user_object{ get; set; }

        public DDSMonitoring.UserObjectSettings_t flow_controller_user_object{ get; set; }

        /// <summary>
        /// Every record starts as its own UserObjectSettings_t with size 0 and alignment 0, so
        /// changing one never alters another.
        /// </summary>
        public UserObjectQosPolicy() {
            this.participant_user_object = new DDSMonitoring.UserObjectSettings_t();
            this.topic_user_object = new DDSMonitoring.UserObjectSettings_t();
            this.content_filtered_topic_user_object = new DDSMonitoring.UserObjectSettings_t();
            this.publisher_user_object = new DDSMonitoring.UserObjectSettings_t();
            this.data_writer_user_object = new DDSMonitoring.UserObjectSettings_t();
            this.subscriber_user_object = new DDSMonitoring.UserObjectSettings_t();
            this.data_reader_user_object = new DDSMonitoring.UserObjectSettings_t();
            this.read_condition_user_object = new DDSMonitoring.UserObjectSettings_t();
            this.query_condition_user_object = new DDSMonitoring.UserObjectSettings_t();
            this.index_condition_user_object = new DDSMonitoring.UserObjectSettings_t();
            this.flow_controller_user_object = new DDSMonitoring.UserObjectSettings_t();
        }
        /// <summary>
        /// Stores each argument by reference: passing the same settings object twice makes those
        /// two properties share it, and a change through either shows in both.
        /// </summary>
        public UserObjectQosPolicy(
            DDSMonitoring.UserObjectSettings_t participant_user_object,
            DDSMonitoring.UserObjectSettings_t topic_user_object,
            DDSMonitoring.UserObjectSettings_t content_filtered_topic_user_object,
            DDSMonitoring.UserObjectSettings_t publisher_user_object,
            DDSMonitoring.UserObjectSettings_t data_writer_user_object,
            DDSMonitoring.UserObjectSettings_t subscriber_user_object,
            DDSMonitoring.UserObjectSettings_t data_reader_user_object,
            DDSMonitoring.UserObjectSettings_t read_condition_user_object,
            DDSMonitoring.UserObjectSettings_t query_condition_user_object,
            DDSMonitoring.UserObjectSettings_t index_condition_user_object,
            DDSMonitoring.UserObjectSettings_t flow_controller_user_object) {
            this.participant_user_object = participant_user_object;
            this.topic_user_object = topic_user_object;
            this.content_filtered_topic_user_object = content_filtered_topic_user_object;
            this.publisher_user_object = publisher_user_object;
            this.data_writer_user_object = data_writer_user_object;
            this.subscriber_user_object = subscriber_user_object;
            this.data_reader_user_object = data_reader_user_object;
            this.read_condition_user_object = read_condition_user_object;
            this.query_condition_user_object = query_condition_user_object;
            this.index_condition_user_object = index_condition_user_object;
            this.flow_controller_user_object = flow_controller_user_object;
        }

        /// <summary>
        /// Each record goes through the UserObjectSettings_t copy constructor, so the copy shares
        /// no record with other. A null source returns at once, leaving all eleven properties
        /// unassigned.
        /// </summary>
        public UserObjectQosPolicy(UserObjectQosPolicy other) {
            if (other == null) {
                return;
            }
            participant_user_object = new UserObjectSettings_t(other.participant_user_object);
            topic_user_object = new UserObjectSettings_t(other.topic_user_object);
            content_filtered_topic_user_object = new UserObjectSettings_t(other.content_filtered_topic_user_object);
            publisher_user_object = new UserObjectSettings_t(other.publisher_user_object);
            data_writer_user_object = new UserObjectSettings_t(other.data_writer_user_object);
            subscriber_user_object = new UserObjectSettings_t(other.subscriber_user_object);
            data_reader_user_object = new UserObjectSettings_t(other.data_reader_user_object);
            read_condition_user_object = new UserObjectSettings_t(other.read_condition_user_object);
            query_condition_user_object = new UserObjectSettings_t(other.query_condition_user_object);
            index_condition_user_object = new UserObjectSettings_t(other.index_condition_user_object);
            flow_controller_user_object = new UserObjectSettings_t(other.flow_controller_user_object);
        }

        public object Clone() {
            return new UserObjectQosPolicy(this);
        }

        /// <summary>
        /// HashCode.Add calls each record's GetHashCode, so the result depends on the eleven size
        /// and alignment pairs and on their order: swapping two differing records between
        /// properties changes the hash.
        /// </summary>
        public override int GetHashCode() {
            var hash = new System.HashCode();
            hash.Add(this.participant_user_object);
            hash.Add(this.topic_user_object);
            hash.Add(this.content_filtered_topic_user_object);
            hash.Add(this.publisher_user_object);
            hash.Add(this.data_writer_user_object);
            hash.Add(this.subscriber_user_object);
            hash.Add(this.data_reader_user_object);
            hash.Add(this.read_condition_user_object);
            hash.Add(this.query_condition_user_object);
            hash.Add(this.index_condition_user_object);
            hash.Add(this.flow_controller_user_object);
            return hash.ToHashCode();
        }

        public bool Equals(DDSMonitoring.UserObjectQosPolicy other) {
            if (other == null) {
                return false;
            }
            if (System.Object.ReferenceEquals(this, other)) {
                return true;
            }
            // Short-circuits left to right, so when participant_user_object differs the other ten
            // are not compared. Separate record objects count as equal whenever their size and
            // alignment match.
            return
                (this.participant_user_object.Equals(other.participant_user_object)) &&
                (this.topic_user_object.Equals(other.topic_user_object)) &&
                (this.content_filtered_topic_user_object.Equals(other.content_filtered_topic_user_object)) &&
                (this.publisher_user_object.Equals(other.publisher_user_object)) &&
                (this.data_writer_user_object.Equals(other.data_writer_user_object)) &&
                (this.subscriber_user_object.Equals(other.subscriber_user_object)) &&
                (this.data_reader_user_object.Equals(other.data_reader_user_object)) &&
                (this.read_condition_user_object.Equals(other.read_condition_user_object)) &&
                (this.query_condition_user_object.Equals(other.query_condition_user_object)) &&
                (this.index_condition_user_object.Equals(other.index_condition_user_object)) &&
                (this.flow_controller_user_object.Equals(other.flow_controller_user_object));
        }

        /// <summary>
        /// Null or any object of another type casts to null and so yields false.
        /// </summary>
        public override bool Equals(object obj) {
            return this.Equals(obj as DDSMonitoring.UserObjectQosPolicy);
        }

        /// <summary>
        /// Formatting is left to the Support singleton for this type.
        /// </summary>
        public override string ToString() {
            return UserObjectQosPolicySupport.Instance.ToString(this);
        }

    }

}
