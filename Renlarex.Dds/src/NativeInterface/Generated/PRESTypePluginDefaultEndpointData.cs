namespace Renlarex.Dds.NativeInterface.Generated
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.InteropServices;
    using Renlarex.Dds.NativeInterface.Helpers;

    [GeneratedCodeAttribute("connextdds", "7.3.0.8")]
    internal struct PRESTypePluginDefaultEndpointData
    {  internal IntPtr _pool ;
      internal RENLAREXCdrStream _md5Stream;
      internal IntPtr _sample ;
      internal uint _maxSizeSerializedKeyV1 ;
      internal uint _maxSizeSerializedKeyV2 ;
      internal uint _maxSizeSerializedSample ;
      internal uint _baseAlignment ;
      internal IntPtr _participantData ;
      internal RTIXCdrSampleAssignabilityProperty _assignabilityProperty;
      internal IntPtr userData ;
      internal IntPtr _dotnetPluginData ;
      internal IntPtr _metpPluginData ;
      internal IntPtr _plainHelperSample ;
      internal RENLAREXBool _forceMD5KeyHash ;
      internal RENLAREXBool _compressionEnabled ;
      internal IntPtr typePlugin ;
      internal RTIXCdrTypePluginProgramContext programContext;
      internal IntPtr _fstSampleDataPool ;
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_new",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr @new(
            IntPtr participantData,
            in PRESTypePluginEndpointInfo endpointInfo,
            IntPtr createSampleFnc,
            IntPtr deleteSampleFnc,
            IntPtr createKeyFnc,
                  IntPtr deleteKeyFnc);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_newWithNotification",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr newWithNotification(
            IntPtr participantData,
            in PRESTypePluginEndpointInfo endpointInfo,
            IntPtr createSampleFnc,
            IntPtr createSampleParam,
            IntPtr deleteSampleFnc,
            IntPtr deleteSampleParam,
                        IntPtr createKeyFnc,
            IntPtr createKeyParam,
            IntPtr deleteKeyFnc,
                        IntPtr deleteKeyParam);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_delete",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        void delete(
            IntPtr endpointData);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_getSample",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr getSample(
            IntPtr endpointData,
            IntPtr handle);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_returnSample",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        void returnSample(
            IntPtr endpointData,
            IntPtr sample,
            IntPtr handle);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_getFlatSample",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr getFlatSample(
            IntPtr endpointData);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_returnFlatSample",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        void returnFlatSample(
            IntPtr endpointData,
            IntPtr sample);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_createSample",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr createSample(
            IntPtr endpointData);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_deleteSample",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        void deleteSample(
            IntPtr endpointData,
            IntPtr sample);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_getKey",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr getKey(
            IntPtr endpointData,
            IntPtr handle);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_returnKey",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        void returnKey(
            IntPtr endpointData,
            IntPtr key,
            IntPtr handle);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_createKey",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr createKey(
            IntPtr endpointData);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_deleteKey",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        void deleteKey(
            IntPtr endpointData,
            IntPtr key);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_getEncapsulationPoolThreshold",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        int getEncapsulationPoolThreshold(
            IntPtr endpointData,
            ushort encapsulationId);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_getBuffer",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        RENLAREXBool getBuffer(
            IntPtr endpoint_plugin_data,
            IntPtr buffer,
            ushort encapsulationId,
            IntPtr user_data);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_getPreallocatedBuffer",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        RENLAREXBool getPreallocatedBuffer(
            IntPtr endpoint_plugin_data,
            IntPtr buffer,
            ushort encapsulationId);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_returnBuffer",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        void returnBuffer(
            IntPtr endpoint_plugin_data,
            IntPtr buffer,
                        ushort encapsulationId);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_returnPreallocatedBuffer",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        void returnPreallocatedBuffer(
            IntPtr endpointData,
            IntPtr buffer,
            ushort encapsulationId);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_createMD5Stream",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        RENLAREXBool createMD5Stream(
            IntPtr endpointData,
            uint serializedKeyMaxSizeV1,
            uint serializedKeyMaxSizeV2);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_createMD5StreamWithInfo",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        RENLAREXBool createMD5StreamWithInfo(
            IntPtr endpointData,
            in PRESTypePluginEndpointInfo endpointInfo,
            uint serializedKeyMaxSizeV1,
            uint serializedKeyMaxSizeV2);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_getMD5Stream",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr getMD5Stream(
            IntPtr endpointData);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_getMaxSizeSerializedKey",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        uint getMaxSizeSerializedKey(
            IntPtr endpointData,
            RENLAREXBool v2);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_getMaxSizeSerializedSample",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        uint getMaxSizeSerializedSample(
            IntPtr endpointData);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_getTempSample",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr getTempSample(
            IntPtr endpointData);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_setBaseAlignment",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        void setBaseAlignment(
            IntPtr endpointData,
            uint alignment);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_getAlignment",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        uint getAlignment(
            IntPtr endpointData,
            int currentSize);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_createWriterPool",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        RENLAREXBool createWriterPool(
            IntPtr endpointPluginData,
            in PRESTypePluginEndpointInfo endpointInfo,
            IntPtr getSerializedSampleMaxSizeFnc,
            IntPtr getSerializedSampleMaxSizeFncArg,
                        IntPtr getSerializedSampleSizeFnc,
            IntPtr getSerializedSampleSizeFncArg);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_getPrograms",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr getPrograms(
            IntPtr endpointData);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_setPrograms",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        void setPrograms(
            IntPtr endpointData,
            IntPtr programs);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_isCompressionEnabled",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        RENLAREXBool isCompressionEnabled(
            IntPtr endpointData);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_getWriterLoanedSample",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        IntPtr getWriterLoanedSample(
            IntPtr endpointData,
            in REDAFastBufferPoolGrowthProperty sampleAllocation);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_returnWriterLoanedSample",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        void returnWriterLoanedSample(
            IntPtr endpointData,
            IntPtr sample);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_returnWriterLoanedSampleFromCookie",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        void returnWriterLoanedSampleFromCookie(
            IntPtr endpointData,
            IntPtr cookie);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_validateWriterLoanedSample",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        RENLAREXBool validateWriterLoanedSample(
            IntPtr endpointData,
            IntPtr sample,
            RENLAREXBool isDiscard);
        
        [DllImport("nddscore", EntryPoint = "PRESTypePluginDefaultEndpointData_setWriterLoanedSampleSerializedState",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        void setWriterLoanedSampleSerializedState(
            IntPtr endpointData,
            IntPtr sample);
        
    }
}
