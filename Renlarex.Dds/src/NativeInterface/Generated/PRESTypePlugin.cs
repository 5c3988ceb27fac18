namespace Renlarex.Dds.NativeInterface.Generated
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.InteropServices;
    using Renlarex.Dds.NativeInterface.Helpers;

    [GeneratedCodeAttribute("connextdds", "7.3.0.8")]
    internal struct PRESTypePlugin
    {  internal IntPtr onParticipantAttached ;
      internal IntPtr onParticipantDetached ;
      internal IntPtr onEndpointAttached ;
      internal IntPtr onEndpointDetached ;
      internal IntPtr copySampleFnc ;
      internal IntPtr createSampleFnc ;
      internal IntPtr destroySampleFnc ;
      internal IntPtr finalizeOptionalMembersFnc ;
      internal IntPtr instanceToKeyHashFnc ;
      internal IntPtr serializedSampleToKeyHashFnc ;
      internal IntPtr serializeFnc ;
      internal IntPtr deserializeFnc ;
      internal IntPtr getSampleFnc ;
      internal IntPtr returnSampleFnc ;
      internal IntPtr getSampleCdrBufferFnc ;
      internal IntPtr getSerializedSampleMaxSizeFnc ;
      internal IntPtr getSerializedSampleMinSizeFnc ;
      internal IntPtr getSerializedSampleSizeFnc ;
      internal IntPtr getDeserializedSampleMaxSizeFnc ;
      internal IntPtr getKeyKindFnc ;
      internal IntPtr getKeyFnc ;
      internal IntPtr returnKeyFnc ;
      internal IntPtr getSerializedKeyMaxSizeFnc ;
      internal IntPtr instanceToKeyFnc ;
      internal IntPtr keyToInstanceFnc ;
      internal IntPtr serializeKeyFnc ;
      internal IntPtr deserializeKeyFnc ;
      internal IntPtr deserializeKeySampleFnc ;
      internal IntPtr serializedKeyToKeyHashFnc ;
      internal IntPtr typeCode ;
      internal IntPtr alternateTypeCode ;
      internal IntPtr _userBuffer;
      internal PRESTypePluginLanguageKind languageKind ;
      internal PRESTypePluginVersion version ;
      internal IntPtr getBuffer ;
      internal IntPtr getBufferWithParams ;
      internal IntPtr returnBuffer ;
      internal IntPtr returnBufferWithParams ;
      internal IntPtr getWriterLoanedSampleFnc ;
      internal IntPtr returnWriterLoanedSampleFnc ;
      internal IntPtr returnWriterLoanedSampleFromCookieFnc ;
      internal IntPtr validateWriterLoanedSampleFnc ;
      internal IntPtr setWriterLoanedSampleSerializedStateFnc ;
      internal IntPtr endpointTypeName ;
      internal IntPtr typeCodeName ;
      internal IntPtr reserved;
      internal RENLAREXBool isMetpType ;
      
        [DllImport("nddscore", EntryPoint = "PRESTypePlugin_getCdrPoolThresholdFromProperty",
                   CallingConvention = CallingConvention.Cdecl)]
        internal static extern
        int getCdrPoolThresholdFromProperty(
            in PRESTypePluginAttributeList attributeList,
            
            PRESTypePluginEndpointKind endpointKind);
    
      [DllImport("nddscore", EntryPoint = "PRESTypePlugin_getUserData",
                 CallingConvention = CallingConvention.Cdecl)]
      internal static extern
      IntPtr getUserData(
          in PRESTypePlugin self);
      
      [DllImport("nddscore", EntryPoint = "PRESTypePlugin_setUserData",
                 CallingConvention = CallingConvention.Cdecl)]
      internal static extern
      void setUserData(
          ref PRESTypePlugin self,
          IntPtr userData);
      
      [DllImport("nddscore", EntryPoint = "PRESTypePlugin_getEndpointTypeName",
                 CallingConvention = CallingConvention.Cdecl)]
      internal static extern
      IntPtr getEndpointTypeName(
          in PRESTypePlugin self);
      
      [DllImport("nddscore", EntryPoint = "PRESTypePlugin_copy",
                 CallingConvention = CallingConvention.Cdecl)]
      internal static extern
      void copy(
          ref PRESTypePlugin dst, in PRESTypePlugin src);
      
      [DllImport("nddscore", EntryPoint = "PRESTypePlugin_getParameterHeaderMaxSizeSerialized",
                 CallingConvention = CallingConvention.Cdecl)]
      internal static extern
      uint getParameterHeaderMaxSizeSerialized(uint size);
      
      [DllImport("nddscore", EntryPoint = "PRESTypePlugin_interpretedSerialize",
                 CallingConvention = CallingConvention.Cdecl)]
      internal static extern
      RENLAREXBool interpretedSerialize(
          IntPtr endpointData, IntPtr sample, IntPtr stream, RENLAREXBool serializeEncapsulation, ushort encapsulationId, RENLAREXBool serializeSample, IntPtr endpointPluginQos);
      
      [DllImport("nddscore", EntryPoint = "PRESTypePlugin_interpretedSerializeKey",
                 CallingConvention = CallingConvention.Cdecl)]
      internal static extern
      RENLAREXBool interpretedSerializeKey(
          IntPtr endpointData, IntPtr sample, IntPtr stream, RENLAREXBool serializeEncapsulation, ushort encapsulationId, RENLAREXBool serializeKey, IntPtr endpointPluginQos);
      
      [DllImport("nddscore", EntryPoint = "PRESTypePlugin_interpretedDeserialize",
                 CallingConvention = CallingConvention.Cdecl)]
      internal static extern
      RENLAREXBool interpretedDeserialize(
          IntPtr endpointData, IntPtr sample, IntPtr stream, RENLAREXBool deserializeEncapsulation, RENLAREXBool deserializeSample, IntPtr endpointPluginQos);
      
      [DllImport("nddscore", EntryPoint = "PRESTypePlugin_interpretedDeserializeWithAlloc",
                 CallingConvention = CallingConvention.Cdecl)]
      internal static extern
      RENLAREXBool interpretedDeserializeWithAlloc(
          IntPtr endpointData, IntPtr sample, ref RENLAREXBool dropSample, IntPtr stream, RENLAREXBool deserializeEncapsulation, RENLAREXBool deserializeSample, IntPtr endpointPluginQos);
      
      [DllImport("nddscore", EntryPoint = "PRESTypePlugin_interpretedDeserializeKey",
                 CallingConvention = CallingConvention.Cdecl)]
      internal static extern
      RENLAREXBool interpretedDeserializeKey(
          IntPtr endpointData, IntPtr sample, IntPtr stream, RENLAREXBool deserializeEncapsulation, RENLAREXBool deserializeKey, IntPtr endpointPluginQos);
      
      [DllImport("nddscore", EntryPoint = "PRESTypePlugin_interpretedSkip",
                 CallingConvention = CallingConvention.Cdecl)]
      internal static extern
      RENLAREXBool interpretedSkip(
          IntPtr endpointData, IntPtr stream, RENLAREXBool skipEncapsulation, RENLAREXBool skipSample, IntPtr endpointPluginQos);
      
      [DllImport("nddscore", EntryPoint = "PRESTypePlugin_interpretedGetSerializedSampleMaxSize",
                 CallingConvention = CallingConvention.Cdecl)]
      internal static extern
      uint interpretedGetSerializedSampleMaxSize(
          IntPtr endpointData, ref RENLAREXBool overflow, RENLAREXBool includeEncapsulation, ushort encapsulationId, uint current_alignment);
      
      [DllImport("nddscore", EntryPoint = "PRESTypePlugin_interpretedGetSerializedKeyMaxSize",
                 CallingConvention = CallingConvention.Cdecl)]
      internal static extern
      uint interpretedGetSerializedKeyMaxSize(
          IntPtr endpointData, ref RENLAREXBool overflow, RENLAREXBool includeEncapsulation, ushort encapsulationId, uint currentAlignment);
      
      [DllImport("nddscore", EntryPoint = "PRESTypePlugin_interpretedGetSerializedSampleMinSize",
                 CallingConvention = CallingConvention.Cdecl)]
      internal static extern
      uint interpretedGetSerializedSampleMinSize(
          IntPtr endpointData, RENLAREXBool includeEncapsulation, ushort encapsulationId, uint current_alignment);
      
      [DllImport("nddscore", EntryPoint = "PRESTypePlugin_interpretedGetSerializedSampleSize",
                 CallingConvention = CallingConvention.Cdecl)]
      internal static extern
      uint interpretedGetSerializedSampleSize(
          IntPtr endpointData, RENLAREXBool includeEncapsulation, ushort encapsulationId, uint currentAlignment, IntPtr sample);
      
      [DllImport("nddscore", EntryPoint = "PRESTypePlugin_interpretedSerializedSampleToKey",
                 CallingConvention = CallingConvention.Cdecl)]
      internal static extern
      RENLAREXBool interpretedSerializedSampleToKey(
          IntPtr endpointData, IntPtr sample, IntPtr stream, RENLAREXBool deserializeEncapsulation, RENLAREXBool deserializeKey, IntPtr endpointPluginQos);
      
      [DllImport("nddscore", EntryPoint = "PRESTypePlugin_interpretedSerializeKeyForKeyhash",
                 CallingConvention = CallingConvention.Cdecl)]
      internal static extern
      RENLAREXBool interpretedSerializeKeyForKeyhash(
          IntPtr endpointData, IntPtr sample, IntPtr stream, ushort encapsulationId, IntPtr endpointPluginQos);
      
      [DllImport("nddscore", EntryPoint = "PRESTypePlugin_interpretedInstanceToKeyHash",
                 CallingConvention = CallingConvention.Cdecl)]
      internal static extern
      RENLAREXBool interpretedInstanceToKeyHash(
          IntPtr endpointData, IntPtr keyhash, IntPtr instance, ushort encapsulationId);
      
      [DllImport("nddscore", EntryPoint = "PRESTypePlugin_interpretedGetSerializedKeyMaxSizeForKeyhash",
                 CallingConvention = CallingConvention.Cdecl)]
      internal static extern
      uint interpretedGetSerializedKeyMaxSizeForKeyhash(
          IntPtr endpointData, ref RENLAREXBool overflow, ushort encapsulationId, uint currentAlignment);
      
    }
}
