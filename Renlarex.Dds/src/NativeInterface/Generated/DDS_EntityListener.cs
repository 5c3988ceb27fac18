namespace Renlarex.Dds.NativeInterface.Generated
{
	using System;
	using System.CodeDom.Compiler;


	[GeneratedCode("connextdds", "7.3.0.8")]
	internal struct DDS_EntityListener
	{
		internal IntPtr on_before_enable;
		internal IntPtr on_after_enable;

	}
}
