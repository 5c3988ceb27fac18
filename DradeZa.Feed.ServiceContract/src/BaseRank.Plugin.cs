/*
 * Copies BaseRank samples to and from a sequential native struct and registers its dynamic type.
 * BaseRankUnmanaged stores Rank as a native string bounded at 10 and RankOrder as an int. IsEqual
 * and IsPhoto are booleans held in NativeUnmanagedOptional fields. None of the copy methods cuts
 * its work short: FromNative and ToNative move all four members whatever keysOnly says. The plugin
 * passes false as its second base argument.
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
        [StructLayout(LayoutKind.Sequential)]
        public struct BaseRankUnmanaged : INativeTopicType<BaseRank>
        {
            private NativeString Rank;
            private int RankOrder;
            /// <summary>
            /// The two optional flags are handed to ToNative&lt;bool&gt; exactly as the sample
            /// holds them, and FromNative assigns back whatever FromNative&lt;bool&gt; returns, so
            /// an absent value goes through without any check here.
            /// </summary>
            private NativeUnmanagedOptional IsEqual;
            private NativeUnmanagedOptional IsPhoto;

            /// <summary>
            /// The optionals are destroyed first and receive optionalsOnly themselves. The early
            /// return then leaves Rank allocated when only the optional members are being released.
            /// </summary>
            public void Destroy(bool optionalsOnly)
            {
                IsEqual.Destroy(optionalsOnly);
                IsPhoto.Destroy(optionalsOnly);
                if (optionalsOnly)
                {
                    return;
                }

                Rank.Destroy();
            }

            public void FromNative(BaseRank sample, bool keysOnly = false)
            {
                sample.Rank = Rank.FromNative();
                sample.RankOrder = RankOrder;
                sample.IsEqual = IsEqual.FromNative<System.Boolean>();
                sample.IsPhoto = IsPhoto.FromNative<System.Boolean>();
            }

            /// <summary>
            /// Only Rank gets a capacity, 10, and RankOrder is set to zero; the two optional fields
            /// are not touched.
            /// </summary>
            public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
            {
                Rank.Initialize(10, allocateMemory);
                RankOrder = 0;

            }

            /// <summary>
            /// Rank is the only member checked for null, and it throws before any field is written.
            /// keysOnly is never read, so even a keys-only copy writes RankOrder and both flags.
            /// </summary>
            public void ToNative(BaseRank sample, bool keysOnly = false)
            {
                if (sample.Rank == null)
                {
                    throw new ArgumentNullException(
                        "Rank", "Non-optional string Rank cannot be null.");
                }
                Rank.ToNative(sample.Rank, 10);
                RankOrder = sample.RankOrder;
                IsEqual.ToNative<System.Boolean>(sample.IsEqual);
                IsPhoto.ToNative<System.Boolean>(sample.IsPhoto);
            }
        }

        internal class BaseRankPlugin : InterpretedTypePlugin<BaseRank, BaseRankUnmanaged>
        {
            internal BaseRankPlugin()
                :base(
                    "global::DradeZa.Feed.ServiceContract.BaseRank",
                    false,
                    CreateDynamicType(false))
            {
            }

            public static XTypes.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
            {
                XTypes.Dynamic.DynamicTypeFactory factory =
                    Dds.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
                // The member list below declares Rank with bound 10 and RankOrder as int at
                // indices 0 and 1, followed by the two Boolean flags; the index order equals the
                // field order of BaseRankUnmanaged.
                TypeSupportFactory tsFactory = Dds.ServiceEnvironment.Instance.Internal.TypeSupportFactory;

                // StructMember takes its flags as isExternal, isKey, isOptional, in that order, so
                // IsEqual and IsPhoto are declared optional, which matches their optional storage in
                // BaseRankUnmanaged.
                XTypes.Dynamic.StructMember[] members = new XTypes.Dynamic.StructMember[]
                {
                    new XTypes.Dynamic.StructMember(
                        "Rank",
                        factory.CreateString(10),
                        0,
                        false /*isKey*/,
                        false /*isOptional*/,
                        false /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "RankOrder",
                        factory.GetPrimitiveType<int>(),
                        1,
                        false /*isKey*/,
                        false /*isOptional*/,
                        false /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "IsEqual",
                        factory.GetPrimitiveType<Boolean>(),
                        2,
                        false /*isKey*/,
                        false /*isOptional*/,
                        true /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "IsPhoto",
                        factory.GetPrimitiveType<Boolean>(),
                        3,
                        false /*isKey*/,
                        false /*isOptional*/,
                        true /*isShared*/)
		        };

                // The appendable struct is bound to BaseRankUnmanaged, the same type the plugin
                // names in its generic arguments.
                XTypes.Dynamic.DynamicType type = tsFactory.CreateTypeWithAccessInfo<BaseRankUnmanaged>(
                    factory.BuildStruct()
                        .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                        .WithName("DradeZa::Feed::ServiceContract::BaseRank")
                        .AddMembers(members));
                return type;
            }
        }
    }
}
