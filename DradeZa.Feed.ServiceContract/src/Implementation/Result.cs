/*
 * Marshals Result samples between the managed class and an unmanaged struct and describes its ten
 * members to the DDS layer. ResultId, bounded at 100, is the only member handled before the
 * keysOnly early return and the only one whose fifth CreateDynamicType argument is true. Besides
 * nested structs and two strings, Result holds three sequences, Results, Periods and Details,
 * whose elements are converted through their own unmanaged types via generic NativeSeq calls.
 * Initialize sets bounds and defaults, and ToNative and FromNative copy data each way. Destroy
 * releases the nested data and the sequences, plus the strings on a full destroy.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{
#pragma warning disable 0649, 0169
    public struct ResultUnmanaged : global::Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DradeZa.Feed.ServiceContract.Result>
    {
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString ResultId;
        private global::DradeZa.Feed.ServiceContract.ResultTypeKind Type;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeString TypeModifier;
        private BaseXOfYUnmanaged Status;
        /// <summary>
        /// Each sequence pairs a managed element type with its unmanaged counterpart in every
        /// generic call: BaseCompleteResult for Results, BasePeriod for Periods and BaseExtension
        /// for Details.
        /// </summary>
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq Results;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq Periods;
        private global::Renlarex.Dds.NativeInterface.TypePlugin.NativeSeq Details;

        /// <summary>
        /// The nested structs and all three sequences are destroyed with the caller's flag before
        /// the early return, so an optionalsOnly destroy still reaches their contents. ResultId and
        /// TypeModifier are freed only on a full destroy.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            Status.Destroy(optionalsOnly);
            Results.Destroy<BaseCompleteResult, BaseCompleteResultUnmanaged>(optionalsOnly);
            Periods.Destroy<BasePeriod, BasePeriodUnmanaged>(optionalsOnly);
            Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }
            ResultId.Destroy();
            TypeModifier.Destroy();
        }

        public void FromNative(global::DradeZa.Feed.ServiceContract.Result sample, bool keysOnly = false)
        {
            // ResultId is read first so that a keys-only read still yields the key. Everything
            // below goes into the existing sample, with its Status and sequence members passed in
            // to be filled.
            sample.ResultId = ResultId.FromNative();
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            sample.Type = Type;
            sample.TypeModifier = TypeModifier.FromNative();
            Status.FromNative(sample.Status, keysOnly);
            // The sequences are always given false for keysOnly. This line is reached only when
            // keysOnly is false, so the value matches the caller's.
            Results.FromNative<BaseCompleteResult, BaseCompleteResultUnmanaged>(sample.Results, false);
            Periods.FromNative<BasePeriod, BasePeriodUnmanaged>(sample.Periods, false);
            Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            // ResultId uses 100 and TypeModifier uses 20, the same bounds as their CreateString
            // calls and the ToNative calls.
            ResultId.Initialize(100, allocateMemory);
            Type = global::DradeZa.Feed.ServiceContract.ResultTypeKind.UNDEFINED;
            TypeModifier.Initialize(20, allocateMemory);
            Status.Initialize(allocatePointers, allocateMemory);
            // The upper limit int.MaxValue equals the 2147483647 bound passed to
            // CreateSequenceWithAccessInfo, so both sides agree on the maximum length.
            Results.Initialize<BaseCompleteResult, BaseCompleteResultUnmanaged>(0, int.MaxValue, allocateMemory);
            Periods.Initialize<BasePeriod, BasePeriodUnmanaged>(0, int.MaxValue, allocateMemory);
            Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(0, int.MaxValue, allocateMemory);
        }

        public void ToNative(global::DradeZa.Feed.ServiceContract.Result sample, bool keysOnly = false)
        {
            // A null ResultId throws even on a keys-only write, before any other member is
            // touched.
            if (sample.ResultId == null)
            {
                throw new global::System.ArgumentNullException("ResultId", "Non-optional string ResultId cannot be null.");
            }
            ResultId.ToNative(sample.ResultId, 100);
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            Type = sample.Type;
            // TypeModifier is checked only on a full write, so a keys-only write accepts a sample
            // whose TypeModifier is null. On a full write, a null here throws after Source,
            // StfTime, TimeCode and Type are already in the native struct.
            if (sample.TypeModifier == null)
            {
                throw new global::System.ArgumentNullException("TypeModifier", "Non-optional string TypeModifier cannot be null.");
            }
            TypeModifier.ToNative(sample.TypeModifier, 20);
            Status.ToNative(sample.Status, keysOnly);
            Results.ToNative<BaseCompleteResult, BaseCompleteResultUnmanaged>(sample.Results, false);
            Periods.ToNative<BasePeriod, BasePeriodUnmanaged>(sample.Periods, false);
            Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }
    }

    internal class ResultPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DradeZa.Feed.ServiceContract.Result, ResultUnmanaged>
    {
        internal ResultPlugin()
            : base("global::DradeZa.Feed.ServiceContract.Result", true, CreateDynamicType(false))
        {
        }

#region Create Dynamic Type

        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory factory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory TypeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // The six plain members come first. Members 7 to 9 wrap each element type's
            // description in a sequence created by TypeSupportFactory rather than by the type
            // factory, and they keep the struct's field order. TypeModifier passes false as the
            // fifth argument, unlike ResultId, which matches its handling after the keysOnly
            // return.
            global::Renlarex.Types.Dynamic.StructMember[] Members = {
            new global::Renlarex.Types.Dynamic.StructMember("Source", (BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic)), 0, false, false, false)  , // 0
            new global::Renlarex.Types.Dynamic.StructMember("StfTime", (StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic)), 1, false, false, false)  , // 1
            new global::Renlarex.Types.Dynamic.StructMember("TimeCode", (QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic)), 2, false, false, false)  , // 2
            new global::Renlarex.Types.Dynamic.StructMember("ResultId", (factory).CreateString(100), 3, false, true, false)  , // 3
            new global::Renlarex.Types.Dynamic.StructMember("Type", (ResultTypeKindSupport.Instance.GetDynamicTypeInternal(isPublic)), 4, false, false, false)  , // 4
            new global::Renlarex.Types.Dynamic.StructMember("TypeModifier", (factory).CreateString(20), 5, false, false, false)  , // 5
            new global::Renlarex.Types.Dynamic.StructMember("Status", (BaseXOfYSupport.Instance.GetDynamicTypeInternal(isPublic)), 6, false, false, false)  , // 6
            new global::Renlarex.Types.Dynamic.StructMember("Results", ((TypeSupportFactory).CreateSequenceWithAccessInfo(factory, (BaseCompleteResultSupport.Instance.GetDynamicTypeInternal(isPublic)), 2147483647)), 7, false, false, false)  , // 7
            new global::Renlarex.Types.Dynamic.StructMember("Periods", ((TypeSupportFactory).CreateSequenceWithAccessInfo(factory, (BasePeriodSupport.Instance.GetDynamicTypeInternal(isPublic)), 2147483647)), 8, false, false, false)  , // 8
            new global::Renlarex.Types.Dynamic.StructMember("Details", ((TypeSupportFactory).CreateSequenceWithAccessInfo(factory, (BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic)), 2147483647)), 9, false, false, false)  // 9
            };

            global::Renlarex.Types.Dynamic.DynamicType dynamic_type = TypeSupportFactory.CreateTypeWithAccessInfo<ResultUnmanaged>(
                (factory).BuildStruct()
                .WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DradeZa::Feed::ServiceContract::Result")
                .AddMembers(Members));
            return dynamic_type;
        }

#endregion // Create Dynamic Type

    }
#pragma warning restore 0649, 0169
}
