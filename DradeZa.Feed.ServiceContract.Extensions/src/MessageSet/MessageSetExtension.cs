using System.Runtime.Serialization;
using Newtonsoft.Json.Linq;
using DradeZa.Feed.ServiceContract;

namespace DradeZa.Feed.ServiceContract.Extensions.MessageSet
{
    /// <summary>
    /// Serialized header of a stored message set; member order fixes the layout and must not
    /// change.
    /// </summary>
    [DataContract]
    public class MessageSetHeader
    {
        [DataMember(Order = 1)]
        public string Topic { get; set; }

        [DataMember(Order = 2)]
        public string AssemblyName { get; set; }

        [DataMember(Order = 3)]
        public string DataType { get; set; }

        /// <summary>
        /// Currently, this property is added as an extended message to meet current spec of message facade.If not found the package has been saved by using old code
        /// </summary>
        [DataMember(Order = 4)]
        public string ParticipantId { get; set; }

        /// <summary>
        /// Currently, this property is added as an extended message to meet current spec of message facade.If not found the package has been saved by using old code
        /// </summary>
        [DataMember(Order = 5)]
        public string TopicGroupName { get; set; }
    }

    /// <summary>
    /// One stored message with its timestamp, a deletion flag and the raw JSON content.
    /// </summary>
    [DataContract]
    public class MessageSetPackage
    {
        [DataMember(Order = 1)]
        public System.DateTime Time { get; set; }

        [DataMember(Order = 2)]
        public bool Deleted { get; set; }

        [DataMember(Order = 3)]
        public JObject Content { get; set; }
    }
}
