/*
 * Copies BaseRecords samples to and from a sequential native struct and registers its dynamic
 * type. BaseRecordsUnmanaged holds RecordTypeId and Performance as native strings bounded at 20,
 * and IsBroken and IsEqualled as bytes; it has no optional members. keysOnly is accepted but never
 * consulted, so every copy moves all four members. The plugin passes false as its second base
 * argument and declares the members with every flag false.
 */
using System;
using System.Runtime.InteropServices;
using Dds = Renlarex.Dds.Core;
using Renlarex.Serialization.Cdr;
using Renlarex.Dds.NativeInterface.TypePlugin;
using XTypes = Renlarex.Types;
using Omg.Types;

namespace DradeZa.Feed.ServiceContract
{
    namespace Implementation
    {
        /// <summary>
        /// The field order is RecordTypeId, Performance, IsBroken, IsEqualled. This is the same as
        /// member indices 0 to 3 in CreateDynamicType.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct BaseRecordsUnmanaged : INativeTopicType<BaseRecords>
        {
            private NativeString RecordTypeId;
            private NativeString Performance;
            /// <summary>
            /// The bools are stored as bytes. Writing gives 0 or 1 through Convert.ToByte, and
            /// reading gives true for any nonzero byte.
            /// </summary>
            private byte IsBroken;
            private byte IsEqualled;

            /// <summary>
            /// With no optional members, a call with optionalsOnly true releases nothing; only a
            /// full destroy frees the two strings.
            /// </summary>
            public void Destroy(bool optionalsOnly)
            {
                if (optionalsOnly)
                {
                    return;
                }

                RecordTypeId.Destroy();
                Performance.Destroy();
            }

            /// <summary>
            /// FromNative reads all four members even in keys-only mode, unlike
            /// BaseRecordUnmanaged, which stops after its ids.
            /// </summary>
            public void FromNative(BaseRecords sample, bool keysOnly = false)
            {
                sample.RecordTypeId = RecordTypeId.FromNative();
                sample.Performance = Performance.FromNative();
                sample.IsBroken = Convert.ToBoolean(IsBroken);
                sample.IsEqualled = Convert.ToBoolean(IsEqualled);
            }

            /// <summary>
            /// Both strings get capacity 20, the same bound ToNative passes and CreateDynamicType
            /// declares, and both flags start at 0.
            /// </summary>
            public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
            {
                RecordTypeId.Initialize(20, allocateMemory);
                Performance.Initialize(20, allocateMemory);
                IsBroken = 0;
                IsEqualled = 0;

            }

            /// <summary>
            /// A null RecordTypeId throws before anything is written. A null Performance throws
            /// after RecordTypeId has already been copied. The flags are written last, so they
            /// change only when both strings pass the check.
            /// </summary>
            public void ToNative(BaseRecords sample, bool keysOnly = false)
            {
                if (sample.RecordTypeId == null)
                {
                    throw new ArgumentNullException(
                        "RecordTypeId", "Non-optional string RecordTypeId cannot be null.");
                }
                RecordTypeId.ToNative(sample.RecordTypeId, 20);
                if (sample.Performance == null)
                {
                    throw new ArgumentNullException(
                        "Performance", "Non-optional string Performance cannot be null.");
                }
                Performance.ToNative(sample.Performance, 20);
                IsBroken = Convert.ToByte(sample.IsBroken);
                IsEqualled = Convert.ToByte(sample.IsEqualled);
            }
        }

        internal class BaseRecordsPlugin : InterpretedTypePlugin<BaseRecords, BaseRecordsUnmanaged>
        {
            internal BaseRecordsPlugin()
                :base(
                    "global::DradeZa.Feed.ServiceContract.BaseRecords",
                    false,
                    CreateDynamicType(false))
            {
            }

            public static XTypes.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
            {
                XTypes.Dynamic.DynamicTypeFactory factory =
                    Dds.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
                TypeSupportFactory tsFactory = Dds.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

                // Each member passes false for all three flags, in line with the struct keeping
                // every value directly and none as an optional.
                XTypes.Dynamic.StructMember[] members = new XTypes.Dynamic.StructMember[]
                {
                    new XTypes.Dynamic.StructMember(
                        "RecordTypeId",
                        factory.CreateString(20),
                        0,
                        false /*isKey*/,
                        false /*isOptional*/,
                        false /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "Performance",
                        factory.CreateString(20),
                        1,
                        false /*isKey*/,
                        false /*isOptional*/,
                        false /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "IsBroken",
                        factory.GetPrimitiveType<Boolean>(),
                        2,
                        false /*isKey*/,
                        false /*isOptional*/,
                        false /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "IsEqualled",
                        factory.GetPrimitiveType<Boolean>(),
                        3,
                        false /*isKey*/,
                        false /*isOptional*/,
                        false /*isShared*/)
		        };

                // The struct description is bound to BaseRecordsUnmanaged, the unmanaged type
                // named in the plugin's generic arguments.
                XTypes.Dynamic.DynamicType type = tsFactory.CreateTypeWithAccessInfo<BaseRecordsUnmanaged>(
                    factory.BuildStruct()
                        .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                        .WithName("DradeZa::Feed::ServiceContract::BaseRecords")
                        .AddMembers(members));
                return type;
            }
        }
    }
}
