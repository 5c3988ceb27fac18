/*
 * Defines the data contract for a metric request or reply carried as a pipe payload: the
 * operation, its configuration, a value as text, a result and error text.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration;

namespace DradeZa.Calvilia.Distributed.Monitoring.Communication.Model
{
  [DataContract]
  // ReSharper disable once ClassNeverInstantiated.Global (the class is instantiated by the class Serialization)
  // ReSharper disable once InconsistentNaming
  [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1649:File name must match first type name", Justification = "Acceptable here.")]
  [KnownType(typeof(CounterConfiguration))]
  [KnownType(typeof(GaugeConfiguration))]
  [KnownType(typeof(StringInfoConfiguration))]
  [KnownType(typeof(HistogramConfiguration))]
  [KnownType(typeof(SummaryConfiguration))]
  internal class MetricMessage
  {
    [DataMember]
    public string Value { get; set; }

    /// <summary>
    /// The member is declared as the base MetricConfiguration; the KnownType attributes on the
    /// class let DataContractSerializer write and read the five listed subclasses through it.
    /// </summary>
    [DataMember]
    public MetricConfiguration MetricConfiguration { get; set; }

    [DataMember]
    public MetricOperation Operation { get; set; }

    [DataMember]
    public MetricLoggingResult Result { get; set; }

    /// <summary>
    /// Set only when the operation did not succeed, judging by its pairing with Result.
    /// </summary>
    [DataMember]
    public string Error { get; set; }
  }
}
