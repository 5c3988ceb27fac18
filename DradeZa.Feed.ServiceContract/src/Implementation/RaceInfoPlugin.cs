/*
 * Describes the RaceInfo sample as an appendable dynamic struct type and ties it to
 * RaceInfoUnmanaged through an interpreted type plugin, so managed RaceInfo objects can be
 * converted to and from their native layout. CreateDynamicType builds the member list and takes
 * each nested struct type from that type's support singleton. The constructor registers the result
 * under the managed type name.
 */
using Omg.DataDistributionService.Foundation;
using Omg.DataDistributionService.Topic;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using Omg.Types;

namespace DradeZa.Feed.ServiceContract.Implementation
{
	internal class RaceInfoPlugin : InterpretedTypePlugin<RaceInfo, RaceInfoUnmanaged>
	{
		
		/// <summary>
		/// The plugin uses the non-public type factory. CreateDynamicType(false) is evaluated once,
		/// when the base constructor runs.
		/// </summary>
		internal RaceInfoPlugin()
			: base("global::DradeZa.Feed.ServiceContract.RaceInfo", true, CreateDynamicType(false))
		{
		}

		
		/// <summary>
		/// isPublic picks the type factory and is passed to every nested support, so the whole type
		/// tree comes from the same kind of factory.
		/// </summary>
		public static DynamicType CreateDynamicType(bool isPublic = true)
		{
			var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
			var tsf = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
			// Member ids 0 to 13 follow the field order of RaceInfoUnmanaged, and the string
			// bounds (80, 40, 20, 10) match the lengths used there. The second-to-last flag marks
			// the four members that the unmanaged side copies under keysOnly. The last flag marks
			// Modifier and Intermediates, which it handles as optionals. Sequences are bounded by
			// (uint)int.MaxValue, which is 2147483647 elements. Because the type is appendable,
			// new members go at the end with id 14.
			return tsf.CreateTypeWithAccessInfo<RaceInfoUnmanaged>(factory.BuildStruct()
				.WithExtensibility(ExtensibilityKind.Appendable)
				.WithName("DradeZa::Feed::ServiceContract::RaceInfo")
				.AddMembers(
					new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
					new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
					new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false),
					new StructMember("TournamentNodeId", factory.CreateString(80), 3, false, true, false),
					new StructMember("ParticipantId", factory.CreateString(40), 4, false, true, false),
					new StructMember("TypeId", factory.CreateString(20), 5, false, true, false),
					new StructMember("ItemId", factory.GetPrimitiveType<int>(), 6, false, true, false),
					new StructMember("Modifier", factory.CreateString(10), 7, false, false, true),
					new StructMember("Status", RaceInfoStatusKindSupport.Instance.GetDynamicTypeInternal(isPublic), 8, false, false, false),
					new StructMember("Clock", BaseRunningTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 9, false, false, false),
					new StructMember("Periods", tsf.CreateSequenceWithAccessInfo(factory, BasePeriodSupport.Instance.GetDynamicTypeInternal(isPublic),(uint)int.MaxValue), 10, false, false, false),
					new StructMember("Intermediates", tsf.CreateSequenceWithAccessInfo(factory, BaseIntermediateSupport.Instance.GetDynamicTypeInternal(isPublic),(uint)int.MaxValue), 11, false, false, true),
					new StructMember("Records", tsf.CreateSequenceWithAccessInfo(factory, BaseRecordsSupport.Instance.GetDynamicTypeInternal(isPublic),(uint)int.MaxValue), 12, false, false, false),
					new StructMember("Details", tsf.CreateSequenceWithAccessInfo(factory, BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic),(uint)int.MaxValue), 13, false, false, false)));
		}
	}
}
