/*
 * Exposes competition-level operations to clients over a SignalR hub: computing draw groups,
 * reading and saving categories, entries, officials and start lists. Almost every method passes
 * its request straight to an injected helper and returns that helper's response unchanged. Four
 * save-entries methods catch the withdrawn-entry exception and turn it into an error response with
 * a fixed message. Two methods also publish an event through the Prism event aggregator once their
 * helper returns: one for saved segment officials and one for a new start order.
 */
using Prism.Events;
using System.Linq;
using AutoMapper;
using MelbeVex.CompetitionManagement.Services.Category;
using MelbeVex.CompetitionManagement.Services.Competition;
using MelbeVex.CompetitionManagement.Services.Segment;
using MelbeVex.CompetitionManagement.Settings;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.Common.Parameter;
using MelbeVex.Infrastructure.Common.Validator;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Event.Connections;
using MelbeVex.Infrastructure.Event.Results;
using MelbeVex.Infrastructure.Exception;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Entries;
using ServiceContracts.Events.Officials;
using ServiceContracts.Events.Segments;
using ServiceContracts.Validator;
using Microsoft.AspNetCore.SignalR;
using MelbeVex.Infrastructure.DomainModel.Parameters;
using ServiceContracts.Setup;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.Event.Segments;

namespace MelbeVex.CompetitionManagement;

/// <summary>
/// Called from the Clients. It implements the contracts interface ICompetitionHub
/// </summary>
[AuthorizeClients(Clients = AuthorizeClientsAttribute.FULL_ACCESS)]
public class CompetitionHub : Hub, ICompetitionHub
{
    // This needs to match the wording coded into the frontend.
    private const string ENTRY_WITHDRAWN_SAVE_ERROR_MESSAGE = "Entry withdrawn cannot be set.\nCompetitor already assigned to a start list in at least one event!\n\nPlease undo the entry status change";
    
    #region IoC properties and methods

    /// <summary>
    /// The helpers are set by property injection rather than through a constructor; every hub
    /// method calls its helper without checking it for null, so each property must be assigned
    /// before the hub handles a request.
    /// </summary>
    public IAddCompetitorToCategoryHelper AddCompetitorsToCategoryHelper { get; set; }
    public DeleteCategoryHelper DeleteCategoryHelper { get; set; }
    public IDrawGroupCalcHelper DrawGroupCalcHelper { get; set; }
    public IEntryHelper EntryHelper { get; set; }
    public IEventAggregator EventAggregator { get; set; }
    public GetOfficialsForCompetitionHelper GetOfficialsForCompetitionHelper { get; set; }
    public IOfficialHelper OfficialHelper { get; set; }
    public IResultSystemCode ResultSystemCode { get; set; }
    public SaveCategoryHelper SaveCategoryHelper { get; set; }
    public SaveOfficialForCompetitionHelper SaveOfficialForCompetitionHelper { get; set; }
    public IStartListHelper StartListHelper { get; set; }
    #endregion

    /// <summary>
    /// Calculating and clearing draw groups both take the same entries request as the entry getters
    /// and hand it to the same draw-group helper.
    /// </summary>
    public Response CalcDrawGroups(GetEntriesRequest request)
    {
        return DrawGroupCalcHelper.CalcDrawGroups(request);
    }

    public Response ClearDrawGroups(GetEntriesRequest request)
    {
        return DrawGroupCalcHelper.ClearDrawGroups(request);
    }

    public Response DeleteCategory(DeleteCategoryRequest request)
    {
        return DeleteCategoryHelper.DeleteCategory(request);
    }

    public GetCategoryRulesResponse GetCategoryRules(GetCategoryRulesRequest request)
    {
        return SaveCategoryHelper.GetCategoryRules(request);
    }

    public GetDrawGroupInfoResponse GetDrawGroupInfo(GetEntriesRequest request)
    {
        return DrawGroupCalcHelper.GetDrawGroupInfo(request);
    }

    /// <summary>
    /// There is one getter per competitor kind (couple, single, synchronized team, team), each
    /// forwarding to the entry helper; only the team getter takes its own request type.
    /// </summary>
    public GetEntriesCoupleResponse GetEntriesCouple(GetEntriesRequest request)
    {
        return EntryHelper.GetEntriesCouple(request);
    }

    public GetEntriesSingleResponse GetEntriesSingle(GetEntriesRequest request)
    {
        return EntryHelper.GetEntriesSingle(request);
    }

    public GetEntriesSynchronizedTeamResponse GetEntriesSynchronizedTeam(GetEntriesRequest request)
    {
        return EntryHelper.GetEntriesSynchronizedTeam(request);
    }

    public GetEntriesTeamResponse GetEntriesTeam(GetEntriesTeamRequest request)
    {
        return EntryHelper.GetEntriesTeam(request);
    }

    public GetOfficialsForCompetitionResponse GetOfficialsForCompetition(GetOfficialsForCompetitionRequest request)
    {
        return GetOfficialsForCompetitionHelper.GetOfficialForCompetitionList(request);
    }
    
    public GetResultSystemCodeResponse GetResultSystemCode(GetEntriesRequest request)
    {
        return SaveCategoryHelper.GetResultSystemCode(request);
    }

    public GetSegmentOfficialsResponse GetSegmentOfficials(GetSegmentOfficialsRequest request)
    {
        return OfficialHelper.GetSegmentOfficials(request);
    }

    public GetSegmentOfficialsPlaceholderResponse GetSegmentOfficialsPlaceholder(GetSegmentOfficialsPlaceholderRequest request)
    {
        return OfficialHelper.GetSegmentOfficialsPlaceholder(request);
    }

    public GetStartListResponse GetStartList(GetStartListRequest request)
    {
        return StartListHelper.GetStartList(request);
    }

    public StartOrderResponse GetStartOrderPatternDance(SetStartOrderRequest request)
    {
        return StartListHelper.GetStartOrderPatternDance(request);
    }
    
    public SaveCategoryResponse SaveCategory(SaveCategoryRequest request)
    {
        return SaveCategoryHelper.SaveCategory(request);
    }

    /// <summary>
    /// Couples go through the generic competitor path with the Couple type argument; synchronized
    /// teams use the same path with SynchronizedTeam.
    /// </summary>
    public Response SaveCoupleEntries(SaveEntriesRequest request)
    {
        try
        {
            return AddCompetitorsToCategoryHelper.AddCompetitorToCategory<Couple>(request);
        }
        catch (EntryWithdrawnCanNotBeSetException ex)
        {
            // Only EntryWithdrawnCanNotBeSetException is turned into an error response here; the
            // exception detail is dropped in favour of the fixed message, and any other exception
            // still propagates to the caller.
            return new Response { HasErrors = true, ErrorMessage = ENTRY_WITHDRAWN_SAVE_ERROR_MESSAGE };
        }
    }

    public Response SaveEntries(SaveEntriesRequest request)
    {
        try
        {
            // Single persons use a separate non-generic helper method rather than the generic
            // competitor path.
            return AddCompetitorsToCategoryHelper.AddPersonToCategory(request);
        }
        catch (EntryWithdrawnCanNotBeSetException ex)
        {
            return new Response { HasErrors = true, ErrorMessage = ENTRY_WITHDRAWN_SAVE_ERROR_MESSAGE };
        }
    }

    public Response SaveOfficialsForCategory(SaveSegmentOfficialsRequest request)
    {
        return OfficialHelper.SetOfficialsPerCategory(request);
    }

    public Response SaveOfficialsForCompetition(SaveOfficialForCompetitionRequest request)
    {
        return SaveOfficialForCompetitionHelper.SetOfficialsForCompetition(request);
    }

    public Response SaveOfficialsForSegmentType(SaveSegmentOfficialsRequest request)
    {
        return OfficialHelper.SetOfficialsPerSegmentType(request);
    }

    public Response SaveSegmentOfficials(SaveSegmentOfficialsRequest request)
    {
        // The helper saves first and the event is published afterwards, so an exception from the
        // helper prevents the event; if the helper returns a response instead, the event goes out
        // whatever that response holds.
        var response = OfficialHelper.SetSegmentOfficials(request);

        // Subscribers are told which segment changed and that the change concerns judge
        // information, so they can refresh that segment only.
        EventAggregator.GetEvent<SegmentInformationChanged>().Publish(new SegmentInformation {SegmentId = request.SegmentId, SegmentChange = SegmentChangeType.JudgeInformationChanged});

        return response;
    }

    public Response SaveSynchronizedTeamEntries(SaveEntriesRequest request)
    {
        try
        {
            return AddCompetitorsToCategoryHelper.AddCompetitorToCategory<SynchronizedTeam>(request);
        }
        catch (EntryWithdrawnCanNotBeSetException ex)
        {
            return new Response { HasErrors = true, ErrorMessage = ENTRY_WITHDRAWN_SAVE_ERROR_MESSAGE };
        }
    }

    public Response SaveTeamEntries(SaveEntriesTeamRequest request)
    {
        try
        {
            // A team save applies the team request to all categories in one helper call, unlike
            // the per-category requests of the other save-entries methods.
            return AddCompetitorsToCategoryHelper.AddTeamToAllCategories(request);
        }
        catch (EntryWithdrawnCanNotBeSetException ex)
        {
            return new Response { HasErrors = true, ErrorMessage = ENTRY_WITHDRAWN_SAVE_ERROR_MESSAGE };
        }
    }

    public Response SetNationToIsu(SaveSegmentOfficialsRequest request)
    {
        return OfficialHelper.SetNationToIsu(request);
    }

    /// <summary>
    /// Generates the start order for the segment new
    /// The first entry in list of entry order will be the first start number in start list
    /// For this segment the use of SetSegmentEntryIds of the backend will be deactivated
    /// </summary>
    /// <param name="request"></param>
    public StartOrderResponse SetStartOrder(SetStartOrderRequest request)
    {
        var retValue = StartListHelper.SetStartOrder(request);

        // The start-list event is raised after the helper returns, so it is skipped when the
        // helper throws but still sent with whatever response the helper returned.
        PublishStartNumberChanged(request);

        return retValue;
    }

    public Response SetStartOrderNextPatternDance(SetStartOrderNextPatternDanceRequest request)
    {
        // Unlike SetStartOrder, setting the next pattern dance order publishes no start-list
        // event.
        return StartListHelper.SetStartOrderNextPatternDance(request);
    }

    private void PublishStartNumberChanged(SetStartOrderRequest request)
    {
        // A start-order change is reported through the results channel as
        // ResultType.StartListChanged for the request's segment, not through the
        // segment-information event used for officials.
        EventAggregator.GetEvent<ResultChanged>().Publish(new ResultInformation { SegmentId = request.SegmentId, Result = ResultType.StartListChanged });
    }
}
