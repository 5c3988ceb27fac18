/*
 * Builds the appendable dynamic struct for RecordType and binds it to RecordTypeUnmanaged through
 * an interpreted type plugin. Its layout matches RecordCategory's, except that the key is
 * RecordTypeId, bounded to 20 characters.
 */
using Omg.DataDistributionService.Foundation;
using Omg.DataDistributionService.Topic;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using Omg.Types;

namespace DradeZa.Feed.ServiceContract.Implementation
{
	internal class RecordTypePlugin : InterpretedTypePlugin<RecordType, RecordTypeUnmanaged>
	{
		
		internal RecordTypePlugin()
			: base("global::DradeZa.Feed.ServiceContract.RecordType", true, CreateDynamicType(false))
		{
		}

		
		public static DynamicType CreateDynamicType(bool isPublic = true)
		{
			var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
			var tsf = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
			// Only RecordTypeId (id 3) is flagged as key, matching what RecordTypeUnmanaged copies
			// under keysOnly. Name's bound of 80 matches the capacity used in Initialize and
			// ToNative.
			return tsf.CreateTypeWithAccessInfo<RecordTypeUnmanaged>(factory.BuildStruct()
				.WithExtensibility(ExtensibilityKind.Appendable)
				.WithName("DradeZa::Feed::ServiceContract::RecordType")
				.AddMembers(
					new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
					new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
					new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false),
					new StructMember("RecordTypeId", factory.CreateString(20), 3, false, true, false),
					new StructMember("Name", factory.CreateString(80), 4, false, false, false),
					new StructMember("Order", factory.GetPrimitiveType<int>(), 5, false, false, false)));
		}
	}
}
