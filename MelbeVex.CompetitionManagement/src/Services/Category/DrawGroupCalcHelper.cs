/*
 * Runs, clears and summarises the draw groups of one category's entries. CalcDrawGroups hands the
 * loaded category to a calculator from DrawGroupCalcFactory, then saves it. ClearDrawGroups resets
 * every entry's draw fields. GetDrawGroupInfo counts entries per draw group without writing
 * anything.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts.Events.Entries;

namespace MelbeVex.CompetitionManagement.Services.Category;

public class DrawGroupCalcHelper : IDrawGroupCalcHelper
{
    public IDrawGroupCalcFactory DrawGroupCalcFactory { get; set; }

    public ISessionManager SessionManager { get; set; }

    public ServiceContracts.Response CalcDrawGroups(GetEntriesRequest request)
    {
        using (var session = SessionManager.GetSession())
        {
            using (var tx = session.BeginTransaction())
            {
                var category = session.Load<MelbeVex.Infrastructure.DomainModel.Competition.Category>(request.CategoryId);

                // A calculator is created for each call and handed back to the factory's Dispose
                // once the calculation is done.
                var drawGroupCalc = DrawGroupCalcFactory.Create();
                drawGroupCalc.CalculateDrawGroups(category);
                DrawGroupCalcFactory.Dispose(drawGroupCalc);

                session.Save(category);
                tx.Commit();
            }
        }

        return new ServiceContracts.Response();
    }

    public ServiceContracts.Response ClearDrawGroups(GetEntriesRequest request)
    {
        using (var session = SessionManager.GetSession())
        {
            using (var tx = session.BeginTransaction())
            {
                var category = session.Load<MelbeVex.Infrastructure.DomainModel.Competition.Category>(request.CategoryId);

                // Every entry in the category is reset, whatever its status or group.
                foreach (var entry in category.Entries)
                {
                    entry.DrawGroup = DrawGroup.None;
                    entry.DrawGroupNumber = 0;
                    entry.DrawSubGroup = Part.None;
                }

                session.Save(category);
                tx.Commit();
            }
        }

        return new ServiceContracts.Response();
    }

    public GetDrawGroupInfoResponse GetDrawGroupInfo(GetEntriesRequest request)
    {
        var response = new GetDrawGroupInfoResponse();

        // An id of 0 returns the response with its default counts, without opening a session.
        if (request.CategoryId == 0)
        {
            return response;
        }

        using (var session = SessionManager.GetSession())
        {
            using (var tx = session.BeginTransaction())
            {
                var category = session.Load<MelbeVex.Infrastructure.DomainModel.Competition.Category>(request.CategoryId);

                response.LastGroupToSkate = category.Entries.Count(entry => entry.DrawGroup == DrawGroup.LaterGroup);
                response.SecondLastGroupToSkate = category.Entries.Count(entry => entry.DrawGroup == DrawGroup.SecondLaterGroup);
                response.RemainingSkaters = category.Entries.Count(entry => entry.DrawGroup == DrawGroup.LaterGroupRemaining);
                // EarlierPart counts both earlier groups, so it equals SkatersRanked plus
                // SkatersNotRanked; with 3 ranked and 2 unranked entries it is 5.
                response.EarlierPart = category.Entries.Count(entry => entry.DrawGroup == DrawGroup.EarlierGroupRanked || entry.DrawGroup == DrawGroup.EarlierGroupNotRanked);

                response.SkatersRanked = category.Entries.Count(entry => entry.DrawGroup == DrawGroup.EarlierGroupRanked);
                response.SkatersNotRanked = category.Entries.Count(entry => entry.DrawGroup == DrawGroup.EarlierGroupNotRanked);

                // Only reads happen here, so the transaction is rolled back instead of committed.
                tx.Rollback();
            }
        }

        return response;
    }
}
