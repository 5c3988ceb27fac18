/*
 * Declares the per-discipline element group builders, each taking a segment and returning a list
 * of element group DTOs. It also declares the junior and senior pattern dance lookups, which
 * return a list of codes for a season.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Competition;
using DradeZa.FigureSkating.Scoring.ServiceContracts;

namespace MelbeVex.ScoringInterface.Helpers
{
    public interface IElementGroupCreator
    {
        IList<ElementGroupDto> GetElementGroupsIceDance(Segment segment);

        IList<ElementGroupDto> GetElementGroupsPairs(Segment segment);

        IList<ElementGroupDto> GetElementGroupsPatternDance(Segment segment);

        IList<ElementGroupDto> GetElementGroupsSingles(Segment segment);

        IList<ElementGroupDto> GetElementGroupsSoloIceDance(Segment segment);

        IList<ElementGroupDto> GetElementGroupsSynchronizedSkating(Segment segment);

        IList<string> GetJuniorPatternDanceFor(Season season);

        IList<string> GetSeniorPatternDanceFor(Season season);
    }
}
