namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
	/// <summary>
	/// This enum is deprecated. It is mapped to a customer-specific expression between 0 and 100.  
	/// See 'QoS.History.depth' in the servicequality configuration root in XML. 
	/// A value '0' will be mapped to a value of '100' (a value of '0' is not allowed by the TOM shared configuration toolset)
	/// A value of less than '33' will be mapped to '33'.
	/// A value of more than '66' will be mapped to '66'. 
	///</summary>
	public enum FlowController
	{
		/// <summary>
		/// Members have implicit values 0, 1 and 2 in declaration order; reordering changes
		/// persisted or mapped values.
		/// </summary>
		FastFlow,
		MediumFlow,
		SlowFlow,
		OnlyData,
	}
}
