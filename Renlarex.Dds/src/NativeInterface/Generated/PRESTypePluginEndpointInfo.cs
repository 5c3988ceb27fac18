namespace Renlarex.Dds.NativeInterface.Generated
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.InteropServices;
    using Renlarex.Dds.NativeInterface.Helpers;

    [GeneratedCodeAttribute("connextdds", "7.3.0.8")]
    internal struct PRESTypePluginEndpointInfo
    {  internal PRESTypePluginEndpointKind endpointKind ;
      internal PRESInstanceHandle endpointHandle ;
      internal int initialSamples ;
      internal int maxSamples ;
      internal RENLAREXBool isKeyed ;
      internal int initialInstances ;
      internal int maxInstances ;
      internal RENLAREXBool batchEnabled ;
      internal int maxSamplesPerBatch ;
      internal int maxDataBytesPerBatch ;
      internal int initialBatches ;
      internal int maxBatches ;
      internal RENLAREXBool requireMD5KeyHash ;
      internal PRESTypePluginAttributeList endpointProperties ;
      internal IntPtr pluginData ;
      internal int encapsulationCount ;
      internal IntPtr encapsulations ;
      internal IntPtr typePlugin ;
      internal IntPtr reserved ;
      internal RENLAREXBool usesFstSampleDataPool ;
      internal RENLAREXBool isPayloadProtected ;
      internal IntPtr compressionPlugin ;
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginEndpointInfo_getMaxSamples",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        int getMaxSamples(
            in PRESTypePluginEndpointInfo endpointInfo);
        
    }
}
