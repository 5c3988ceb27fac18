namespace Renlarex.Dds.NativeInterface.Generated
{
    using System;
    using System.Runtime.InteropServices;
    using global::Renlarex.Dds.NativeInterface.Helpers;

    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal struct REDAFastBufferPoolGrowthProperty
    {
        internal Int32 initial;

        internal Int32 maximal;

        internal Int32 increment;

        [DllImport("nddscore", EntryPoint = "REDAFastBufferPoolGrowthProperty_add", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void add(ref REDAFastBufferPoolGrowthProperty answer, in REDAFastBufferPoolGrowthProperty left, in REDAFastBufferPoolGrowthProperty right);

        [DllImport("nddscore", EntryPoint = "REDAFastBufferPoolGrowthProperty_compare", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int compare(ref REDAFastBufferPoolGrowthProperty l, ref REDAFastBufferPoolGrowthProperty r);

    }

    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal enum RENLAREXCdrPrimitiveType : int
    {
        RENLAREX_CDR_CHAR_TYPE,

        RENLAREX_CDR_WCHAR_TYPE,

        RENLAREX_CDR_OCTET_TYPE,

        RENLAREX_CDR_SHORT_TYPE,

        RENLAREX_CDR_UNSIGNED_SHORT_TYPE,

        RENLAREX_CDR_LONG_TYPE,

        RENLAREX_CDR_UNSIGNED_LONG_TYPE,

        RENLAREX_CDR_LONG_LONG_TYPE,

        RENLAREX_CDR_UNSIGNED_LONG_LONG_TYPE,

        RENLAREX_CDR_FLOAT_TYPE,

        RENLAREX_CDR_DOUBLE_TYPE,

        RENLAREX_CDR_LONG_DOUBLE_TYPE,

        RENLAREX_CDR_BOOLEAN_TYPE,

        RENLAREX_CDR_ENUM_TYPE,

    }

    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal struct RENLAREXClock
    {
        internal IntPtr getTime;

        internal IntPtr getResolution;

        internal IntPtr getRequiredCallPeriod;

        internal IntPtr reset;

    }

    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal struct RENLAREXEncapsulationInfo
    {
        internal UInt16 encapsulationId;

        internal RENLAREXBool getLazy;

        internal RENLAREXBool returnImmediate;

        internal RENLAREXBool useZeroCopy;

    }

    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal enum RENLAREXSyslogLevel : int
    {
        RENLAREX_SYSLOG_LEVEL_EMERGENCY,

        RENLAREX_SYSLOG_LEVEL_ALERT,

        RENLAREX_SYSLOG_LEVEL_CRITICAL,

        RENLAREX_SYSLOG_LEVEL_ERROR,

        RENLAREX_SYSLOG_LEVEL_WARNING,

        RENLAREX_SYSLOG_LEVEL_NOTICE,

        RENLAREX_SYSLOG_LEVEL_INFORMATIONAL,

        RENLAREX_SYSLOG_LEVEL_DEBUG,

    }

    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal struct RTIXCdrInterpreterProgramsGenProperty
    {
        internal RTIXCdrBoolean generateV1Encapsulation;

        internal RTIXCdrBoolean generateV2Encapsulation;

        internal RTIXCdrBoolean generateLittleEndian;

        internal RTIXCdrBoolean generateBigEndian;

        internal RTIXCdrBoolean generateWithAllFields;

        internal RTIXCdrBoolean generateWithOnlyKeyFields;

        internal RTIXCdrBoolean resolveAlias;

        internal RTIXCdrBoolean optimizeEnum;

        internal RTIXCdrBoolean inlineStruct;

        internal RTIXCdrBoolean inlineSequence;

        internal RTIXCdrBoolean forceDependentPrograms;

        internal RTIXCdrBoolean disableMustUnderstandOnSentinel;

        internal RTIXCdrBoolean serializeSentinelOnBase;

        internal System.UInt16 externalReferenceSize;

        internal System.IntPtr getExternalRefPointerFcn;

        internal System.UInt32 unboundedSize;

        [DllImport("nddscore", EntryPoint = "RTIXCdrInterpreterProgramsGenProperty_compare", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int compare(in RTIXCdrInterpreterProgramsGenProperty left, in RTIXCdrInterpreterProgramsGenProperty right);

        [DllImport("nddscore", EntryPoint = "RTIXCdrInterpreterProgramsGenProperty_toTypePluginProperty", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void toTypePluginProperty(in RTIXCdrInterpreterProgramsGenProperty self, IntPtr tpProperty);

    }

    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal struct RTIXCdrSampleAssignabilityProperty
    {
        internal RTIXCdrBoolean acceptUnknownEnumValue;

        internal char acceptUnknownUnionDiscriminator;

        [DllImport("nddscore", EntryPoint = "RTIXCdrSampleAssignabilityProperty_setFromGlobalComplianceMask", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void setFromGlobalComplianceMask(IntPtr property);

    }

    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal struct RTIXCdrTypePlugin
    {
        internal System.IntPtr serializeFnc;

        internal System.IntPtr serializeKeyFnc;

        internal System.IntPtr deserializeFnc;

        internal System.IntPtr deserializeKeyFnc;

        internal System.IntPtr skipFnc;

        internal System.IntPtr getSerSampleSizeFnc;

        internal System.IntPtr getSerSampleMaxSizeFnc;

        internal System.IntPtr getSerKeyMaxSizeFnc;

        internal System.IntPtr getSerSampleMinSizeFnc;

        internal System.IntPtr serializedSampleToKeyFnc;

        internal System.IntPtr initializeSampleFnc;

        internal System.IntPtr initializeSampleWParamsFnc;

        internal System.IntPtr finalizeSampleFnc;

        internal System.IntPtr finalizeSampleWParamsFnc;

        internal System.IntPtr typePluginParam;

    }

    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal struct RTIXCdrTypePluginProgramContext
    {
        internal IntPtr programData;

        internal IntPtr endpointPluginData;

        internal IntPtr endpointPluginQos;

        internal RTIXCdrBoolean logAllErrorsButExpectedSpaceErrors;

        internal RTIXCdrBoolean expectedSpaceError;

        internal IntPtr program;

        internal IntPtr typeCode;

        internal UInt16 encapsulationId;

        internal RTIXCdrBoolean onlyKey;

        internal Int32 overflow;

        internal IntPtr xcdrStream;

        internal RTIXCdrBoolean inBaseClass;

        internal RTIXCdrBoolean useXcdr1ExtendedId;

        internal IntPtr annotations;

        internal IntPtr parentVisitedNode;

    }

    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal struct RENLAREX_MonitoringResourceHandle
    {
        internal IntPtr resource;

        internal UInt32 concurrencyIndex;

        internal UInt64 libraryEpoch;

        [DllImport("nddsc", EntryPoint = "RENLAREX_MonitoringResourceHandle_is_nil", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DDS_Boolean is_nil(RENLAREX_MonitoringResourceHandle self);

    }
}
