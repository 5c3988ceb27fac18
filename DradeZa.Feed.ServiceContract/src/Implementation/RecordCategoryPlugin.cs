/*
 * Builds the appendable dynamic struct type for RecordCategory and registers
 * RecordCategoryUnmanaged as its native layout through an interpreted type plugin. The nested
 * Source, StfTime and TimeCode types come from their support singletons, built with the same
 * isPublic choice.
 */
using Omg.DataDistributionService.Foundation;
using Omg.DataDistributionService.Topic;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using Omg.Types;

namespace DradeZa.Feed.ServiceContract.Implementation
{
	internal class RecordCategoryPlugin : InterpretedTypePlugin<RecordCategory, RecordCategoryUnmanaged>
	{
		
		internal RecordCategoryPlugin()
			: base("global::DradeZa.Feed.ServiceContract.RecordCategory", true, CreateDynamicType(false))
		{
		}

		
		public static DynamicType CreateDynamicType(bool isPublic = true)
		{
			var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
			var tsf = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
			// RecordCategoryId (id 3) is the only member flagged as key, matching the one field
			// that RecordCategoryUnmanaged copies under keysOnly. The string bounds 40 and 80
			// match that struct. Appended members would take id 6 onward.
			return tsf.CreateTypeWithAccessInfo<RecordCategoryUnmanaged>(factory.BuildStruct()
				.WithExtensibility(ExtensibilityKind.Appendable)
				.WithName("DradeZa::Feed::ServiceContract::RecordCategory")
				.AddMembers(
					new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
					new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
					new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false),
					new StructMember("RecordCategoryId", factory.CreateString(40), 3, false, true, false),
					new StructMember("Name", factory.CreateString(80), 4, false, false, false),
					new StructMember("Order", factory.GetPrimitiveType<int>(), 5, false, false, false)));
		}
	}
}
