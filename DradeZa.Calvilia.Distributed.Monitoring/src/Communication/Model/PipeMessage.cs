using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace DradeZa.Calvilia.Distributed.Monitoring.Communication.Model
{
  /// <summary>
  /// Envelope used in both directions. The element names DialogSerialNumber and DialogDirection are
  /// also matched by name in MessageUtil, so renaming them breaks the parsing of truncated
  /// messages.
  /// </summary>
  [DataContract]
  // ReSharper disable once ClassNeverInstantiated.Global (the class is instantiated by the class Serialization)
  // ReSharper disable once UnusedTypeParameter
  [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1649:File name must match first type name", Justification = "Acceptable here.")]
  internal class PipeMessage<TPayload>
  {
    [DataMember]
    public MessageDirection DialogDirection { get; set; }

    [DataMember]
    public int DialogSerialNumber { get; set; }

    [DataMember]
    public TransportStatus ReplyStatus { get; set; }

    [DataMember]
    public TPayload Payload { get; set; }

    [DataMember]
    public string ErrorMessage { get; set; }
  }
}
