/*
 * Defines the appendable dynamic struct type for Record, with 18 members (ids 0 to 17), and pairs
 * it with RecordUnmanaged in an interpreted type plugin. Nested struct and sequence element types
 * come from their own support singletons, all built from the factory chosen by isPublic. The
 * constructor uses the non-public factory.
 */
using Omg.DataDistributionService.Foundation;
using Omg.DataDistributionService.Topic;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using Omg.Types;

namespace DradeZa.Feed.ServiceContract.Implementation
{
	internal class RecordPlugin : InterpretedTypePlugin<Record, RecordUnmanaged>
	{
		
		internal RecordPlugin()
			: base("global::DradeZa.Feed.ServiceContract.Record", true, CreateDynamicType(false))
		{
		}

		
		public static DynamicType CreateDynamicType(bool isPublic = true)
		{
			var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
			var tsf = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
			// RecordId is the single key member. ParticipantId, EstablishedDate, Competition,
			// Place, NotEstablishedDescription and BrokenTournamentNodeId carry the last flag, and
			// these are exactly the members RecordUnmanaged reads and writes as optionals. The
			// string bounds (60, 80, 20, 40, 10) are the same lengths RecordUnmanaged gives its
			// native strings. Modifier here is a nested record-information struct, not a string as
			// in RaceInfo.
			return tsf.CreateTypeWithAccessInfo<RecordUnmanaged>(factory.BuildStruct()
				.WithExtensibility(ExtensibilityKind.Appendable)
				.WithName("DradeZa::Feed::ServiceContract::Record")
				.AddMembers(
					new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
					new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
					new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false),
					new StructMember("RecordId", factory.CreateString(60), 3, false, true, false),
					new StructMember("TournamentNodeId", factory.CreateString(80), 4, false, false, false),
					new StructMember("RecordTypeId", factory.CreateString(20), 5, false, false, false),
					new StructMember("ParticipantId", factory.CreateString(40), 6, false, false, true),
					new StructMember("RelatedParticipants", tsf.CreateSequenceWithAccessInfo(factory, BaseActorSupport.Instance.GetDynamicTypeInternal(isPublic),(uint)int.MaxValue), 7, false, false, false),
					new StructMember("Order", factory.GetPrimitiveType<int>(), 8, false, false, false),
					new StructMember("Performance", factory.CreateString(20), 9, false, false, false),
					new StructMember("EstablishedDate", BaseDateTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 10, false, false, true),
					new StructMember("Competition", factory.CreateString(80), 11, false, false, true),
					new StructMember("Place", BasePlaceSupport.Instance.GetDynamicTypeInternal(isPublic), 12, false, false, true),
					new StructMember("SportId", factory.CreateString(10), 13, false, false, false),
					new StructMember("Modifier", BaseRecordInformationSupport.Instance.GetDynamicTypeInternal(isPublic), 14, false, false, false),
					new StructMember("NotEstablishedDescription", factory.CreateString(80), 15, false, false, true),
					new StructMember("BrokenTournamentNodeId", factory.CreateString(80), 16, false, false, true),
					new StructMember("Details", tsf.CreateSequenceWithAccessInfo(factory, BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic),(uint)int.MaxValue), 17, false, false, false)));
		}
	}
}
