/*
 * Copies BaseRecord samples to and from a sequential native struct and registers its dynamic type.
 * BaseRecordUnmanaged holds RecordTypeId and RecordCategoryId as strings bounded at 20 and 40,
 * IsEqualled as an optional bool, and Order as an int. The two ids are copied on every call. In
 * keys-only mode FromNative and ToNative stop right after the ids, leaving IsEqualled and Order
 * untouched. BaseRecordPlugin passes true as its second base argument. BaseResultUnmanaged stores
 * its RecordIndicators as a sequence of this struct.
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
        /// The field order is RecordTypeId, RecordCategoryId, IsEqualled, Order. This is the same
        /// as member indices 0 to 3 declared in CreateDynamicType.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct BaseRecordUnmanaged : INativeTopicType<BaseRecord>
        {
            private NativeString RecordTypeId;
            private NativeString RecordCategoryId;
            private NativeUnmanagedOptional IsEqualled;
            private int Order;

            /// <summary>
            /// IsEqualled is released with optionalsOnly passed through. The two id strings are
            /// destroyed only on a full destroy, when optionalsOnly is false.
            /// </summary>
            public void Destroy(bool optionalsOnly)
            {
                IsEqualled.Destroy(optionalsOnly);
                if (optionalsOnly)
                {
                    return;
                }

                RecordTypeId.Destroy();
                RecordCategoryId.Destroy();
            }

            /// <summary>
            /// Both ids are read before the keysOnly check, so a keys-only read still gives a
            /// sample with both ids set.
            /// </summary>
            public void FromNative(BaseRecord sample, bool keysOnly = false)
            {
                sample.RecordTypeId = RecordTypeId.FromNative();
                sample.RecordCategoryId = RecordCategoryId.FromNative();
                if (keysOnly)
                {
                    return;
                }
                sample.IsEqualled = IsEqualled.FromNative<System.Boolean>();
                sample.Order = Order;
            }

            /// <summary>
            /// The capacities 20 and 40 equal the bounds used by ToNative and by CreateDynamicType.
            /// IsEqualled is left at its default value.
            /// </summary>
            public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
            {
                RecordTypeId.Initialize(20, allocateMemory);
                RecordCategoryId.Initialize(40, allocateMemory);
                Order = 0;

            }

            /// <summary>
            /// The ids are checked one at a time. A null RecordTypeId throws before anything is
            /// written. A null RecordCategoryId throws after RecordTypeId has already been copied
            /// into this struct.
            /// </summary>
            public void ToNative(BaseRecord sample, bool keysOnly = false)
            {
                if (sample.RecordTypeId == null)
                {
                    throw new ArgumentNullException(
                        "RecordTypeId", "Non-optional string RecordTypeId cannot be null.");
                }
                RecordTypeId.ToNative(sample.RecordTypeId, 20);
                if (sample.RecordCategoryId == null)
                {
                    throw new ArgumentNullException(
                        "RecordCategoryId", "Non-optional string RecordCategoryId cannot be null.");
                }
                RecordCategoryId.ToNative(sample.RecordCategoryId, 40);

                // Beyond this point only non-key data is written, so a keys-only write keeps the
                // previous IsEqualled and Order.
                if (keysOnly)
                {
                    return;
                }
                IsEqualled.ToNative<System.Boolean>(sample.IsEqualled);
                Order = sample.Order;
            }
        }

        /// <summary>
        /// The constructor supplies the managed type name, true, and a dynamic type built with
        /// isPublic false.
        /// </summary>
        internal class BaseRecordPlugin : InterpretedTypePlugin<BaseRecord, BaseRecordUnmanaged>
        {
            internal BaseRecordPlugin()
                :base(
                    "global::DradeZa.Feed.ServiceContract.BaseRecord",
                    true,
                    CreateDynamicType(false))
            {
            }

            public static XTypes.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
            {
                XTypes.Dynamic.DynamicTypeFactory factory =
                    Dds.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
                TypeSupportFactory tsFactory = Dds.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

                // StructMember takes its flags as isExternal, isKey, isOptional, in that order, so
                // both ids are declared as non-optional keys and IsEqualled as optional; ToNative
                // throws when either id is null.
                XTypes.Dynamic.StructMember[] members = new XTypes.Dynamic.StructMember[]
                {
                    new XTypes.Dynamic.StructMember(
                        "RecordTypeId",
                        factory.CreateString(20),
                        0,
                        false /*isKey*/,
                        true /*isOptional*/,
                        false /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "RecordCategoryId",
                        factory.CreateString(40),
                        1,
                        false /*isKey*/,
                        true /*isOptional*/,
                        false /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "IsEqualled",
                        factory.GetPrimitiveType<Boolean>(),
                        2,
                        false /*isKey*/,
                        false /*isOptional*/,
                        true /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "Order",
                        factory.GetPrimitiveType<int>(),
                        3,
                        false /*isKey*/,
                        false /*isOptional*/,
                        false /*isShared*/)
		        };

                // The description is bound to BaseRecordUnmanaged, which is also the element type
                // that BaseResultUnmanaged uses for its RecordIndicators sequence.
                XTypes.Dynamic.DynamicType type = tsFactory.CreateTypeWithAccessInfo<BaseRecordUnmanaged>(
                    factory.BuildStruct()
                        .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                        .WithName("DradeZa::Feed::ServiceContract::BaseRecord")
                        .AddMembers(members));
                return type;
            }
        }
    }
}
