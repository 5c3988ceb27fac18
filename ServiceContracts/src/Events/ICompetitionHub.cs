/*
 * Runs a competition's categories: entries for each competitor kind, draw groups, officials, start
 * lists and start orders, rules and result system codes. Several calls share one request type,
 * such as GetEntriesRequest or SaveSegmentOfficialsRequest, so changing one of those types touches
 * every method that takes it. Reads return dedicated response types, while most writes return only
 * a plain Response.
 */
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Entries;
using ServiceContracts.Events.Officials;
using ServiceContracts.Events.Segments;

namespace ServiceContracts.Events
{
    public interface ICompetitionHub
    {
        /// <summary>
        /// CalcDrawGroups, ClearDrawGroups and GetDrawGroupInfo all take a GetEntriesRequest.
        /// </summary>
        Response CalcDrawGroups(GetEntriesRequest request);

        Response ClearDrawGroups(GetEntriesRequest request);

        Response DeleteCategory(DeleteCategoryRequest request);

        GetCategoryRulesResponse GetCategoryRules(GetCategoryRulesRequest request);

        GetDrawGroupInfoResponse GetDrawGroupInfo(GetEntriesRequest request);

        GetEntriesCoupleResponse GetEntriesCouple(GetEntriesRequest request);

        GetEntriesSingleResponse GetEntriesSingle(GetEntriesRequest request);

        GetEntriesSynchronizedTeamResponse GetEntriesSynchronizedTeam(GetEntriesRequest request);

        GetEntriesTeamResponse GetEntriesTeam(GetEntriesTeamRequest request);

        GetOfficialsForCompetitionResponse GetOfficialsForCompetition(GetOfficialsForCompetitionRequest request);

        GetResultSystemCodeResponse GetResultSystemCode(GetEntriesRequest request);

        GetSegmentOfficialsResponse GetSegmentOfficials(GetSegmentOfficialsRequest request);

        GetSegmentOfficialsPlaceholderResponse GetSegmentOfficialsPlaceholder(GetSegmentOfficialsPlaceholderRequest request);

        GetStartListResponse GetStartList(GetStartListRequest request);

        /// <summary>
        /// Takes the same request as SetStartOrder and returns the same response type.
        /// </summary>
        StartOrderResponse GetStartOrderPatternDance(SetStartOrderRequest request);

        SaveCategoryResponse SaveCategory(SaveCategoryRequest request);

        Response SaveCoupleEntries(SaveEntriesRequest request);

        Response SaveEntries(SaveEntriesRequest request);

        Response SaveOfficialsForCategory(SaveSegmentOfficialsRequest request);

        Response SaveOfficialsForCompetition(SaveOfficialForCompetitionRequest request);

        Response SaveOfficialsForSegmentType(SaveSegmentOfficialsRequest request);

        Response SaveSegmentOfficials(SaveSegmentOfficialsRequest request);

        Response SaveSynchronizedTeamEntries(SaveEntriesRequest request);

        /// <summary>
        /// Team entries use their own request type, unlike the single, couple and synchronized team
        /// saves, which share SaveEntriesRequest.
        /// </summary>
        Response SaveTeamEntries(SaveEntriesTeamRequest request);

        /// <summary>
        /// Takes the segment officials request, like the three officials saves.
        /// </summary>
        Response SetNationToIsu(SaveSegmentOfficialsRequest request);

        StartOrderResponse SetStartOrder(SetStartOrderRequest request);

        Response SetStartOrderNextPatternDance(SetStartOrderNextPatternDanceRequest request);
    }
}
