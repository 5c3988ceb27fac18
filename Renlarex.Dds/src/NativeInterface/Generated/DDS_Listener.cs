namespace Renlarex.Dds.NativeInterface.Generated
{
	using System;
	using System.CodeDom.Compiler;


	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_Listener
	{
		internal IntPtr listener_data;
	}
}
