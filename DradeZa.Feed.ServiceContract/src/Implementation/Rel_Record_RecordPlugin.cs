/*
 * Builds the dynamic type used to register Rel_Record_Record through its InterpretedTypePlugin
 * base. The type has three nested members, Source, StfTime and TimeCode, followed by RecordId and
 * ParentRecordId, which are both strings bounded at 60. Only the two ID strings are created with
 * the fifth StructMember argument set to true.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    #region Rel_Record_RecordPlugin

    internal class Rel_Record_RecordPlugin : InterpretedTypePlugin<Rel_Record_Record, Rel_Record_RecordUnmanaged>
    {
        /// <summary>
        /// The constructor builds the type with isPublic=false, so the internal factory and the
        /// internal nested types are used.
        /// </summary>
        internal Rel_Record_RecordPlugin() : base("global::DradeZa.Feed.ServiceContract.Rel_Record_Record", true, CreateDynamicType(false))
        { }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var tsFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            var membersRel_Record_Record = new[]
                {
                    new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false)
                    , new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false)
                    , new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false)
                    , new StructMember("RecordId", factory.CreateString(60), 3, false, true, false)
                    , new StructMember("ParentRecordId", factory.CreateString(60), 4, false, true, false)
                };
            // The generic argument ties this description to Rel_Record_RecordUnmanaged, whose
            // field order must follow indices 0 to 4. Appendable means any new member must come
            // after index 4.
            DynamicType localTypeSupport = tsFactory.CreateTypeWithAccessInfo<Rel_Record_RecordUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::Rel_Record_Record")
                .AddMembers(membersRel_Record_Record));
            return localTypeSupport;
        }
    }

    #endregion
}
