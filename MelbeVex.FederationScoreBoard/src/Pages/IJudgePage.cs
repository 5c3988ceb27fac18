/*
 * Builds PageData for a person in a segment from optional competition-level and segment-level
 * official functions, using an NHibernate session passed in by the caller.
 */
using System.Threading.Tasks;
using MelbeVex.Infrastructure.DomainModel.Competition;
using NHibernate;

namespace MelbeVex.FederationScoreBoard.Pages
{
    public interface IJudgePage
    {
        Task<PageData> CreatePage(Segment segment,
            OfficialFunction? competitionOfficialFunction, SegmentOfficialFunction? function, int personId, ISession session);
    }
}
