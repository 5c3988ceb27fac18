/*
 * Converts per-participant statistic records between the managed BaseStat and BaseStatUnmanaged,
 * and publishes the matching dynamic type. ParticipantId and AlternateKey are required strings
 * that are handled first, and the keysOnly paths stop right after them. Five optional BaseStatItem
 * slots, an IsRanked flag and a Details sequence follow. Destroy, Initialize, ToNative and
 * FromNative all walk the same field set. The string bounds of 40 and 20 appear both in the
 * unmanaged code and in CreateDynamicType, so they must be changed together.
 */
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.NativeInterface.TypePlugin.TypeInfo;
using Renlarex.Types.Dynamic;
namespace DradeZa.Feed.ServiceContract.Implementation
{
    public struct BaseStatUnmanaged : INativeTopicType <BaseStat>
    {
        NativeString ParticipantId;
        NativeString AlternateKey;
        /// <summary>
        /// Stat through Percentage share the BaseStatItem type and are each optional, so each one
        /// can be absent independently of the others.
        /// </summary>
        NativeManagedOptional Stat;
        NativeManagedOptional Attempt;
        NativeManagedOptional Plus;
        NativeManagedOptional Minus;
        NativeManagedOptional Percentage;
        /// <summary>
        /// The boolean is stored as one byte: 0 for false and 1 for true.
        /// </summary>
        byte IsRanked;
        NativeSeq Details;
    
        /// <summary>
        /// The optional items and the Details sequence are released in both modes; the two required
        /// strings are released only when optionalsOnly is false.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Stat.Destroy<BaseStatItem, BaseStatItemUnmanaged >(optionalsOnly);
            Attempt.Destroy<BaseStatItem, BaseStatItemUnmanaged >(optionalsOnly);
            Plus.Destroy<BaseStatItem, BaseStatItemUnmanaged >(optionalsOnly);
            Minus.Destroy<BaseStatItem, BaseStatItemUnmanaged >(optionalsOnly);
            Percentage.Destroy<BaseStatItem, BaseStatItemUnmanaged >(optionalsOnly);
            Details.Destroy<BaseExtension, BaseExtensionUnmanaged >(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }

            ParticipantId.Destroy();
            AlternateKey.Destroy();

        }
        
        public void FromNative(BaseStat sample, bool keysOnly = false)
        {

            sample.ParticipantId = ParticipantId.FromNative();
            sample.AlternateKey = AlternateKey.FromNative();
            // A keys-only read fills just the two identifying strings and leaves every other
            // property of sample untouched.
            if (keysOnly)
            {
                return;
            }

            Stat.FromNative< BaseStatItem, BaseStatItemUnmanaged >(out BaseStatItem stat);
            sample.Stat = stat;
            Attempt.FromNative< BaseStatItem, BaseStatItemUnmanaged >(out BaseStatItem attempt);
            sample.Attempt = attempt;
            Plus.FromNative< BaseStatItem, BaseStatItemUnmanaged >(out BaseStatItem plus);
            sample.Plus = plus;
            Minus.FromNative< BaseStatItem, BaseStatItemUnmanaged >(out BaseStatItem minus);
            sample.Minus = minus;
            Percentage.FromNative< BaseStatItem, BaseStatItemUnmanaged >(out BaseStatItem percentage);
            sample.Percentage = percentage;
            // Convert.ToBoolean maps any nonzero byte to true, so 2 gives true and 0 gives false.
            sample.IsRanked = Convert.ToBoolean(IsRanked);
            Details.FromNative< BaseExtension, BaseExtensionUnmanaged >(sample.Details, false);

        }
        
        
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {

            ParticipantId.Initialize(40, allocateMemory);
            AlternateKey.Initialize(20, allocateMemory);
            // This gives a known empty state: IsRanked is false and Details is empty, with an
            // initial length of 0 and a bound of Int32.MaxValue. The optional slots are not
            // touched.
            IsRanked = 0;
            Details.Initialize< BaseExtension, BaseExtensionUnmanaged >(0, Int32.MaxValue, allocateMemory);

        }
        
        public void ToNative(BaseStat sample, bool keysOnly = false)
        {
            // Each null check runs just before its own field is written. Because ParticipantId is
            // copied before AlternateKey is checked, a null AlternateKey throws after
            // ParticipantId has already been written.
            if (sample.ParticipantId == null)
            {
                throw new ArgumentNullException("ParticipantId", "Non-optional string ParticipantId cannot be null.");
            }

            // This 40 must match CreateString(40) in CreateDynamicType and Initialize(40) above.
            ParticipantId.ToNative(sample.ParticipantId, 40);
            if (sample.AlternateKey == null)
            {
                throw new ArgumentNullException("AlternateKey", "Non-optional string AlternateKey cannot be null.");
            }

            AlternateKey.ToNative(sample.AlternateKey, 20);
            if (keysOnly)
            {
                return;
            }

            Stat.ToNative< BaseStatItem, BaseStatItemUnmanaged >(sample.Stat);
            Attempt.ToNative< BaseStatItem, BaseStatItemUnmanaged >(sample.Attempt);
            Plus.ToNative< BaseStatItem, BaseStatItemUnmanaged >(sample.Plus);
            Minus.ToNative< BaseStatItem, BaseStatItemUnmanaged >(sample.Minus);
            Percentage.ToNative< BaseStatItem, BaseStatItemUnmanaged >(sample.Percentage);
            // Convert.ToByte turns true into 1 and false into 0.
            IsRanked = Convert.ToByte(sample.IsRanked);
            Details.ToNative< BaseExtension, BaseExtensionUnmanaged >(sample.Details, false);

        }
    }

    internal class BaseStatPlugin : InterpretedTypePlugin<BaseStat, BaseStatUnmanaged>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        internal BaseStatPlugin() : base("global::DradeZa.Feed.ServiceContract.BaseStat", true, CreateDynamicType(false))
        {
        }
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory supportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            StructMember[] members = new StructMember[]
            {
                new StructMember("ParticipantId", typeFactory.CreateString(40), 0, false, true, false),
                new StructMember("AlternateKey", typeFactory.CreateString(20), 1, false, true, false),
                new StructMember("Stat", BaseStatItemSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, true),
                new StructMember("Attempt", BaseStatItemSupport.Instance.GetDynamicTypeInternal(isPublic), 3, false, false, true),
                new StructMember("Plus", BaseStatItemSupport.Instance.GetDynamicTypeInternal(isPublic), 4, false, false, true),
                new StructMember("Minus", BaseStatItemSupport.Instance.GetDynamicTypeInternal(isPublic), 5, false, false, true),
                new StructMember("Percentage", BaseStatItemSupport.Instance.GetDynamicTypeInternal(isPublic), 6, false, false, true),
                new StructMember("IsRanked", typeFactory.GetPrimitiveType<System.Boolean>(), 7, false, false, false),
                new StructMember("Details", supportFactory.CreateSequenceWithAccessInfo(typeFactory, BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), Int32.MaxValue), 8, false, false, false)
            };

            DynamicType type = supportFactory.CreateTypeWithAccessInfo<BaseStatUnmanaged>(
                typeFactory.BuildStruct()
                         .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                         .WithName("DradeZa::Feed::ServiceContract::BaseStat")
                         .AddMembers(members));
            return type;
        }
    }
}
