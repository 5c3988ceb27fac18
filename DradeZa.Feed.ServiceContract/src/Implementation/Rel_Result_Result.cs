/*
 * Converts a Rel_Result_Result sample between its managed form and a sequential native struct, and
 * builds the matching dynamic type for the plugin. Besides the three nested structs and two ID
 * strings, this type carries an Int32 Order. Order is copied by value and is never part of the
 * keys-only path. Both ResultId and ParentResultId are bounded at 100 in Initialize, ToNative and
 * CreateDynamicType, and these values must stay equal.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.Core;
using System.Runtime.InteropServices;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    /// <summary>
    /// The field order matches member indices 0 to 5, and Order is last at index 5. Keep this
    /// struct and the member array in step when adding fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct Rel_Result_ResultUnmanaged : INativeTopicType<Rel_Result_Result>
    {
        private BaseSourceUnmanaged Source;

        private StfTimeUnmanaged StfTime;

        private QuamemexTimeCodeUnmanaged TimeCode;

        private NativeString ResultId;

        private NativeString ParentResultId;

        private Int32 Order;

        /// <summary>
        /// Order is a plain integer with nothing to release, so only the nested structs and the two
        /// strings are handled. The strings are skipped when optionalsOnly is true.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }
            ResultId.Destroy();
            ParentResultId.Destroy();
        }

        /// <summary>
        /// A keysOnly read sets only the two IDs. Order, like the nested structs, is copied back
        /// only on a full read.
        /// </summary>
        public void FromNative(Rel_Result_Result sample, bool keysOnly = false)
        {
            sample.ResultId = ResultId.FromNative();
            sample.ParentResultId = ParentResultId.FromNative();
            if (keysOnly)
            {
                return;
            }
            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            sample.Order = Order;
        }

        /// <summary>
        /// Both strings get the bound 100 whatever allocatePointers is, and Order is reset to 0.
        /// allocatePointers only affects the nested structs.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            ResultId.Initialize(100, allocateMemory);
            ParentResultId.Initialize(100, allocateMemory);
            Order = 0;
        }

        /// <summary>
        /// The two IDs are validated and written first because a keys-only write needs only them.
        /// For example, ResultId "r1" with a null ParentResultId throws after "r1" has already been
        /// written. Order is copied only on a full write.
        /// </summary>
        public void ToNative(Rel_Result_Result sample, bool keysOnly = false)
        {
            if (sample.ResultId == null)
            {
                throw new ArgumentNullException("ResultId", "Non-optional string ResultId cannot be null.");
            }
            ResultId.ToNative(sample.ResultId, 100);
            if (sample.ParentResultId == null)
            {
                throw new ArgumentNullException("ParentResultId", "Non-optional string ParentResultId cannot be null.");
            }
            ParentResultId.ToNative(sample.ParentResultId, 100);
            if (keysOnly)
            {
                return;
            }
            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            Order = sample.Order;
        }
    }

    #region Rel_Result_ResultPlugin

    internal class Rel_Result_ResultPlugin : InterpretedTypePlugin<Rel_Result_Result, Rel_Result_ResultUnmanaged>
    {
        internal Rel_Result_ResultPlugin() : base("global::DradeZa.Feed.ServiceContract.Rel_Result_Result", true, CreateDynamicType(false))
        { }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var tsFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Order uses the primitive int type with the fifth argument false. Only the two ID
            // strings have it set to true.
            var membersRel_Result_Result = new[]
                {
                    new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false)
                    , new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false)
                    , new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false)
                    , new StructMember("ResultId", factory.CreateString(100), 3, false, true, false)
                    , new StructMember("ParentResultId", factory.CreateString(100), 4, false, true, false)
                    , new StructMember("Order", factory.GetPrimitiveType<int>(), 5, false, false, false)
                };
            // Appendable extensibility lets members be added only after index 5.
            DynamicType localTypeSupport = tsFactory.CreateTypeWithAccessInfo<Rel_Result_ResultUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::Rel_Result_Result")
                .AddMembers(membersRel_Result_Result));
            return localTypeSupport;
        }
    }

    #endregion
}
