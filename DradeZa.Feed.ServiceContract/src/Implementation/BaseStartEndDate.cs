/*
 * Converts a start and finish date pair between the managed BaseStartEndDate and its unmanaged
 * layout, and describes that layout to the middleware as a dynamic struct type. The unmanaged
 * struct holds Start inline as a BaseDateTimeUnmanaged and holds Finish as an optional slot.
 * Destroy, FromNative, Initialize and ToNative each forward to those two fields. The plugin
 * registers the type under a fixed name, using the description that CreateDynamicType builds.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.NativeInterface.TypePlugin.TypeInfo;
using Renlarex.Types.Dynamic;
namespace DradeZa.Feed.ServiceContract.Implementation
{
    public struct BaseStartEndDateUnmanaged : INativeTopicType <BaseStartEndDate>
    {
        BaseDateTimeUnmanaged Start;
        /// <summary>
        /// Finish goes through NativeManagedOptional rather than an inline struct, which matches
        /// the true last argument given to the Finish member in CreateDynamicType.
        /// </summary>
        NativeManagedOptional Finish;
    
        public void Destroy(bool optionalsOnly)
        {
    
            Start.Destroy(optionalsOnly);
            Finish.Destroy<BaseDateTime, BaseDateTimeUnmanaged >(optionalsOnly);

        }
        
        public void FromNative(BaseStartEndDate sample, bool keysOnly = false)
        {

            Start.FromNative(sample.Start, false);
            // The optional returns its value through an out variable, which is then stored on the
            // sample; Start, by contrast, is read into the existing sample.Start.
            Finish.FromNative< BaseDateTime, BaseDateTimeUnmanaged >(out BaseDateTime finish);
            sample.Finish = finish;

        }
        
        
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {

            // Only Start is prepared here; the optional Finish slot is left for ToNative to fill.
            Start.Initialize(allocatePointers, allocateMemory);

        }
        
        public void ToNative(BaseStartEndDate sample, bool keysOnly = false)
        {
            Start.ToNative(sample.Start, false);
            Finish.ToNative< BaseDateTime, BaseDateTimeUnmanaged >(sample.Finish);

        }
    }

    internal class BaseStartEndDatePlugin : InterpretedTypePlugin<BaseStartEndDate, BaseStartEndDateUnmanaged>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        internal BaseStartEndDatePlugin() : base("global::DradeZa.Feed.ServiceContract.BaseStartEndDate", false, CreateDynamicType(false))
        {
        }
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory supportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            StructMember[] members = new StructMember[]
            {
                new StructMember("Start", BaseDateTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
                new StructMember("Finish", BaseDateTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, true)
            };

            DynamicType type = supportFactory.CreateTypeWithAccessInfo<BaseStartEndDateUnmanaged>(
                typeFactory.BuildStruct()
                         .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                         .WithName("DradeZa::Feed::ServiceContract::BaseStartEndDate")
                         .AddMembers(members));
            return type;
        }
    }
}
