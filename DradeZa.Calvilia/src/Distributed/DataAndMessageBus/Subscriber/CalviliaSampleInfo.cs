using System;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Core;
using Omg.Dds.Subscription;
using Omg.Dds.Core;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
	/// <summary>
	/// 	The SampleInfo is information that accompanies each sample that is 'read' or 'taken'.
	/// </summary>
	public class CalviliaSampleInfo
	{
		/// <summary>
		///  The sample received
		/// </summary>
		public object Sample { get; internal set; }

		/// <summary>
		///  Source of the sample
		/// </summary>
		[System.CLSCompliant(false)]
		public AnyDataReader DataReader { get; internal set; }

		/// <summary>
		///  Whether the sample contains data or not
		/// </summary>
		public bool IsValidData { get; internal set; }

		/// <summary>
		///  Identifies the instance associated with this sample.
		/// </summary>
		[System.CLSCompliant(false)]
		public Renlarex.Dds.Core.InstanceHandle InstanceHandle { get; internal set; }
		/// <summary>
		///  Identifies the DataWriter that modified the instance associated with this sample.
		/// </summary>
		[System.CLSCompliant(false)]
		public Renlarex.Dds.Core.InstanceHandle PublicationHandle { get; internal set; }

		/// <summary>
		///  The timestamp of the sample
		/// </summary>
		[System.CLSCompliant(false)]
		public Omg.Dds.Core.Time SourceTimestamp { get; internal set; }

		/// <summary>
		///  The time the sample was accessed by the data reader
		/// </summary>
		[System.CLSCompliant(false)]
		public Omg.Dds.Core.Time ReceptionTimestamp { get; internal set; }

		/// <summary>
		///  Virtual GUID of the publication that produced this sample
		/// </summary>
		[System.CLSCompliant(false)]
		public Renlarex.Dds.Core.Guid OriginalPublicationVirtualGuid { get; internal set; }

		/// <summary>
		///  Virtual sequence number of the publication that produced this sample
		/// </summary>
		[System.CLSCompliant(false)]
		public long OriginalPublicationVirtualSequenceNumber { get; internal set; }

		/// <summary>
		///  Virtual GUID of the associated publication that produced this sample
		/// </summary>
		[System.CLSCompliant(false)]
		public Renlarex.Dds.Core.Guid RelatedOriginalPublicationVirtualGuid { get; internal set; }

		/// <summary>
		///  Virtual sequence number of the associated publication that produced this sample
		/// </summary>
		[System.CLSCompliant(false)]
		public long RelatedOriginalPublicationVirtualSequenceNumber { get; internal set; }

		/// <summary>
		///  The state of the instance when this sample was generated
		/// </summary>
		[System.CLSCompliant(false)]
		public Omg.Dds.Subscription.InstanceState InstanceState { get; internal set; }

		/// <summary>
		///  Info value depending on the InstanceState
		/// </summary>
		public int Flag { get; internal set; }

		/// <summary>
		///  Whether it is the first sample of a series of samples published as a coherent set
		/// </summary>
		public bool IsFirstCoherentSetSample { get; internal set; }

		/// <summary>
		///  Whether it is the last sample of a series of samples published as a coherent set
		/// </summary>
		public bool IsLastCoherentSetSample { get; internal set; }

		/// <summary>
		///  Info on the coherent set published, if any
		/// </summary>
		[System.CLSCompliant(false)]
		public Renlarex.Dds.Core.CoherentSetInfo CoherentSetInfo { get; }
	}
}
