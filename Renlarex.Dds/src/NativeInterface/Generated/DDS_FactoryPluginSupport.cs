namespace Renlarex.Dds.NativeInterface.Generated
{
	using System;
	using System.CodeDom.Compiler;

	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_FactoryPluginSupport
	{
		internal IntPtr createParticipant;
		internal IntPtr deleteParticipant;
		internal IntPtr createPublisher;
		internal IntPtr getImplicitPublisher;
		internal IntPtr createSubscriber;
		internal IntPtr getImplicitSubscriber;
		internal IntPtr createTopic;
		internal IntPtr createContentFilteredTopic;
		internal IntPtr createWriter;
		internal IntPtr createReader;
		internal IntPtr createDynamicDataProxyTypeSupport;
		internal IntPtr createUserProxyTypeSupport;
	}

}
