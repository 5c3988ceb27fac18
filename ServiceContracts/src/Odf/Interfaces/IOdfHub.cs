/*
 * ODF hub: creates ODF data at category, competition, segment and skating-archive level, lists and
 * reads stored messages, sends messages, entry lists and start lists, sets a segment official, and
 * reads or saves connection settings and the environment state.
 */
namespace ServiceContracts.Odf.Interfaces
{
    public interface IOdfHub
    {
        Response CreateCategoryOdf(CreateCategoryOdfRequest createOdfRequest);

        CreateCompetitionOdfResponse CreateCompetitionOdf(CreateCompetitionOdfRequest createOdfRequest);

        Response CreateSegmentOdf(CreateSegmentOdfRequest createOdfRequest);

        /// <summary>
        /// Takes the same request type as CreateSegmentOdf.
        /// </summary>
        Response CreateSkatingArchiveOdf(CreateSegmentOdfRequest createOdfRequest);

        GetEnvironmentStateResponse GetEnvironmentState(GetEnvironmentStateRequest request);

        /// <summary>
        /// Reading takes a bare Request, while saving takes OdfConnectionRequest and returns the
        /// same response type.
        /// </summary>
        OdfConnectionResponse GetOdfConnectionSettings(Request request);

        OdfResponse GetOdfMessage(GetSingleOdfMessageRequest getOdfMessageRequest);

        GetOdfMessageResponse GetOdfMessages(GetOdfMessageRequest createOdfRequest);

        OdfConnectionResponse SaveOdfConnectionSettings(OdfConnectionRequest request);

        Response SendEntryList(SendEntryListRequest request);

        Response SendOdfMessage(SendOdfMessageRequest sendOdfMessageRequest);

        Response SendStartList(SendStartListRequest request);

        SetEnviromentStateResponse SetEnvironmentState(SetEnviromentStateRequest request);

        Response SetSegmentOfficial(SetOfficialRequest request);
    }
}
