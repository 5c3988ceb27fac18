/*
 * Copies BaseRally samples to and from a sequential native struct and registers the matching
 * dynamic type. BaseRallyUnmanaged holds three bounded native strings and two booleans stored as
 * single bytes. Initialize sets the string capacities to 5, 5 and 3 and zeroes the flags; ToNative
 * copies a managed sample in, FromNative copies it back out, and Destroy releases the strings. In
 * keys-only mode both copy directions stop after Number and Line. BaseRallyPlugin passes true as
 * its second base argument, as BaseRecordPlugin does; these are the two shown structs that stop
 * early in keys-only mode.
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
        /// Sequential layout keeps the fields in declaration order: Number, Line, Win, IsLast,
        /// IsExtra. This is the same order as member indices 0 to 4 in CreateDynamicType.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct BaseRallyUnmanaged : INativeTopicType<BaseRally>
        {
            private NativeString Number;
            private NativeString Line;
            private NativeString Win;
            /// <summary>
            /// Booleans are kept as bytes. ToNative stores Convert.ToByte of the bool, which gives
            /// 1 for true and 0 for false. FromNative uses Convert.ToBoolean, which turns any
            /// nonzero byte into true.
            /// </summary>
            private byte IsLast;
            private byte IsExtra;

            /// <summary>
            /// The struct has no optional members, so a call with optionalsOnly true releases
            /// nothing; a full destroy frees all three strings.
            /// </summary>
            public void Destroy(bool optionalsOnly)
            {
                if (optionalsOnly)
                {
                    return;
                }

                Number.Destroy();
                Line.Destroy();
                Win.Destroy();
            }

            public void FromNative(BaseRally sample, bool keysOnly = false)
            {
                sample.Number = Number.FromNative();
                sample.Line = Line.FromNative();
                // In keys-only mode only the key members Number and Line are read.
                if (keysOnly)
                {
                    return;
                }
                sample.Win = Win.FromNative();
                sample.IsLast = Convert.ToBoolean(IsLast);
                sample.IsExtra = Convert.ToBoolean(IsExtra);
            }

            /// <summary>
            /// The capacities of 5, 5 and 3 equal the bounds that ToNative passes and the bounds
            /// declared in CreateDynamicType, so a change to one of them should be made in all
            /// three places.
            /// </summary>
            public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
            {
                Number.Initialize(5, allocateMemory);
                Line.Initialize(5, allocateMemory);
                Win.Initialize(3, allocateMemory);
                IsLast = 0;
                IsExtra = 0;

            }

            /// <summary>
            /// Each string is checked for null just before it is written. For example, a null Win
            /// throws only after Number and Line have already been copied into this struct. In
            /// keys-only mode Win and both flags keep whatever values they held before.
            /// </summary>
            public void ToNative(BaseRally sample, bool keysOnly = false)
            {
                if (sample.Number == null)
                {
                    throw new ArgumentNullException(
                        "Number", "Non-optional string Number cannot be null.");
                }
                Number.ToNative(sample.Number, 5);
                if (sample.Line == null)
                {
                    throw new ArgumentNullException(
                        "Line", "Non-optional string Line cannot be null.");
                }
                Line.ToNative(sample.Line, 5);

                if (keysOnly)
                {
                    return;
                }
                if (sample.Win == null)
                {
                    throw new ArgumentNullException(
                        "Win", "Non-optional string Win cannot be null.");
                }
                Win.ToNative(sample.Win, 3);
                IsLast = Convert.ToByte(sample.IsLast);
                IsExtra = Convert.ToByte(sample.IsExtra);
            }
        }

        /// <summary>
        /// The constructor supplies the managed type name, true, and the dynamic type built with
        /// isPublic false.
        /// </summary>
        internal class BaseRallyPlugin : InterpretedTypePlugin<BaseRally, BaseRallyUnmanaged>
        {
            internal BaseRallyPlugin()
                :base(
                    "global::DradeZa.Feed.ServiceContract.BaseRally",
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
                // Number and Line are declared as non-optional keys; ToNative rejects them when null.
                XTypes.Dynamic.StructMember[] members = new XTypes.Dynamic.StructMember[]
                {
                    new XTypes.Dynamic.StructMember(
                        "Number",
                        factory.CreateString(5),
                        0,
                        false /*isKey*/,
                        true /*isOptional*/,
                        false /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "Line",
                        factory.CreateString(5),
                        1,
                        false /*isKey*/,
                        true /*isOptional*/,
                        false /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "Win",
                        factory.CreateString(3),
                        2,
                        false /*isKey*/,
                        false /*isOptional*/,
                        false /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "IsLast",
                        factory.GetPrimitiveType<Boolean>(),
                        3,
                        false /*isKey*/,
                        false /*isOptional*/,
                        false /*isShared*/),
                    new XTypes.Dynamic.StructMember(
                        "IsExtra",
                        factory.GetPrimitiveType<Boolean>(),
                        4,
                        false /*isKey*/,
                        false /*isOptional*/,
                        false /*isShared*/)
		        };

                // The built struct is tied to BaseRallyUnmanaged, whose field order follows the
                // member indices given above.
                XTypes.Dynamic.DynamicType type = tsFactory.CreateTypeWithAccessInfo<BaseRallyUnmanaged>(
                    factory.BuildStruct()
                        .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                        .WithName("DradeZa::Feed::ServiceContract::BaseRally")
                        .AddMembers(members));
                return type;
            }
        }
    }
}
