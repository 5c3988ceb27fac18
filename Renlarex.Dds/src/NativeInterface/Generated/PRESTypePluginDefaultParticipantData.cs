namespace Renlarex.Dds.NativeInterface.Generated
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.InteropServices;
    using Renlarex.Dds.NativeInterface.Helpers;

    [GeneratedCodeAttribute("connextdds", "7.3.0.8")]
    internal struct PRESTypePluginDefaultParticipantData
    {  internal IntPtr _pool ;
      internal int _writerBufferDynamicMaxSize ;
      internal int _writerBufferDynamicCurrSize ;
      internal int _batchingEnabled ;
      internal RENLAREXBool _odbcWriterHistory ;
      internal int _odbcInitCacheSize ;
      internal IntPtr userData ;
      internal IntPtr _dotnetPluginData ;
      internal IntPtr _metpPluginData ;
      internal RTIXCdrSampleAssignabilityProperty _assignabilityProperty;
      internal IntPtr _participant ;
      internal IntPtr programs ;
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultParticipantData_new",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr @new(
            in PRESTypePluginParticipantInfo participantInfo);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultParticipantData_delete",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        void delete(
            IntPtr participantData);
        
    }
}
