/*
 * Copies BaseRecordInformation samples, which are seven booleans that may each be absent, to and
 * from a sequential native struct, and registers the matching dynamic type. Every field of
 * BaseRecordInformationUnmanaged is a NativeUnmanagedOptional, so ToNative and FromNative pass
 * each flag through ToNative<bool> and FromNative<bool>. Neither method checks for null or looks
 * at keysOnly. Destroy forwards optionalsOnly to every field, and Initialize does nothing, so the
 * fields keep the struct's default values. The plugin passes false as its second base argument and
 * declares seven Boolean members at indices 0 to 6, in the same order as the fields.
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
        /// The field order runs IsShared, IsEstablished, IsEqualled, IsUnconfirmed, IsHistorical,
        /// IsCurrent, IsReinstated, matching member indices 0 to 6. Adding or moving a field
        /// without the same change in CreateDynamicType would give the native layout and the
        /// declared type different orders.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct BaseRecordInformationUnmanaged : INativeTopicType<BaseRecordInformation>
        {
            private NativeUnmanagedOptional IsShared;
            private NativeUnmanagedOptional IsEstablished;
            private NativeUnmanagedOptional IsEqualled;
            private NativeUnmanagedOptional IsUnconfirmed;
            private NativeUnmanagedOptional IsHistorical;
            private NativeUnmanagedOptional IsCurrent;
            private NativeUnmanagedOptional IsReinstated;

            /// <summary>
            /// All seven members are optionals, so the same seven calls run whether optionalsOnly
            /// is true or false. No non-optional storage is left to release afterwards, so this
            /// method has no early return.
            /// </summary>
            public void Destroy(bool optionalsOnly)
            {
                IsShared.Destroy(optionalsOnly);
                IsEstablished.Destroy(optionalsOnly);
                IsEqualled.Destroy(optionalsOnly);
                IsUnconfirmed.Destroy(optionalsOnly);
                IsHistorical.Destroy(optionalsOnly);
                IsCurrent.Destroy(optionalsOnly);
                IsReinstated.Destroy(optionalsOnly);
            }

            /// <summary>
            /// keysOnly is not consulted. All seven flags are read in declaration order, and each
            /// one takes exactly what FromNative&lt;bool&gt; returns for its field.
            /// </summary>
            public void FromNative(BaseRecordInformation sample, bool keysOnly = false)
            {
                sample.IsShared = IsShared.FromNative<System.Boolean>();
                sample.IsEstablished = IsEstablished.FromNative<System.Boolean>();
                sample.IsEqualled = IsEqualled.FromNative<System.Boolean>();
                sample.IsUnconfirmed = IsUnconfirmed.FromNative<System.Boolean>();
                sample.IsHistorical = IsHistorical.FromNative<System.Boolean>();
                sample.IsCurrent = IsCurrent.FromNative<System.Boolean>();
                sample.IsReinstated = IsReinstated.FromNative<System.Boolean>();
            }

            /// <summary>
            /// The body is empty. No strings or sequences need a capacity here, and the seven
            /// optional fields stay at their default values until ToNative writes them.
            /// </summary>
            public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
            {
            }

            /// <summary>
            /// Each managed flag is passed through as it stands, whether present or absent. No null
            /// check is made here, unlike the string members in the other structs.
            /// </summary>
            public void ToNative(BaseRecordInformation sample, bool keysOnly = false)
            {
                IsShared.ToNative<System.Boolean>(sample.IsShared);
                IsEstablished.ToNative<System.Boolean>(sample.IsEstablished);
                IsEqualled.ToNative<System.Boolean>(sample.IsEqualled);
                IsUnconfirmed.ToNative<System.Boolean>(sample.IsUnconfirmed);
                IsHistorical.ToNative<System.Boolean>(sample.IsHistorical);
                IsCurrent.ToNative<System.Boolean>(sample.IsCurrent);
                IsReinstated.ToNative<System.Boolean>(sample.IsReinstated);
            }
        }

        internal class BaseRecordInformationPlugin : InterpretedTypePlugin<BaseRecordInformation, BaseRecordInformationUnmanaged>
        {
            internal BaseRecordInformationPlugin()
                :base(
                    "global::DradeZa.Feed.ServiceContract.BaseRecordInformation",
                    false,
                    CreateDynamicType(false))
            {
            }

            public static XTypes.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
            {
                XTypes.Dynamic.DynamicTypeFactory factory =
                    Dds.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
                TypeSupportFactory tsFactory = Dds.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

                // Every member is a Boolean with the last flag set. BaseRank and BaseRecord set
                // the same flag for their bools held in NativeUnmanagedOptional. BaseRally and
                // BaseRecords store their bools as bytes and leave it false.
                XTypes.Dynamic.StructMember[] members = new XTypes.Dynamic.StructMember[]
                {
                    new XTypes.Dynamic.StructMember(
                        "IsShared",
                        factory.GetPrimitiveType<Boolean>(),
                        0,
                        false /*isKey*/,
                        false /*isOptional*/,
                        true /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "IsEstablished",
                        factory.GetPrimitiveType<Boolean>(),
                        1,
                        false /*isKey*/,
                        false /*isOptional*/,
                        true /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "IsEqualled",
                        factory.GetPrimitiveType<Boolean>(),
                        2,
                        false /*isKey*/,
                        false /*isOptional*/,
                        true /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "IsUnconfirmed",
                        factory.GetPrimitiveType<Boolean>(),
                        3,
                        false /*isKey*/,
                        false /*isOptional*/,
                        true /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "IsHistorical",
                        factory.GetPrimitiveType<Boolean>(),
                        4,
                        false /*isKey*/,
                        false /*isOptional*/,
                        true /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "IsCurrent",
                        factory.GetPrimitiveType<Boolean>(),
                        5,
                        false /*isKey*/,
                        false /*isOptional*/,
                        true /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "IsReinstated",
                        factory.GetPrimitiveType<Boolean>(),
                        6,
                        false /*isKey*/,
                        false /*isOptional*/,
                        true /*isShared*/)
		        };

                // The appendable struct is bound to BaseRecordInformationUnmanaged, whose seven
                // optional fields follow the member order above.
                XTypes.Dynamic.DynamicType type = tsFactory.CreateTypeWithAccessInfo<BaseRecordInformationUnmanaged>(
                    factory.BuildStruct()
                        .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                        .WithName("DradeZa::Feed::ServiceContract::BaseRecordInformation")
                        .AddMembers(members));
                return type;
            }
        }
    }
}
