/*
 * Gives the team name for a start-list competitor taken from a CompetitorResult or an Entry. It
 * returns null for any competitor that is not a Team and throws for other source types.
 */
using System;
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Events.Segments;

namespace MelbeVex.Infrastructure.DtoConverter
{
  internal class DisplayedNameConverterTeam<T> : IValueResolver<T, StartListCompetitorDto, string>
  {
    public string Resolve(T source, StartListCompetitorDto destination, string destMember, ResolutionContext context)
    {
      Competitor competitor;
      switch (source)
      {
        case CompetitorResult competitorResult:
          competitor = competitorResult.Entry.Competitor;
          break;
        case Entry entry:
          competitor = entry.Competitor;
          break;
        default:
          throw new ArgumentException(source.GetType().Name);
      }

      // Competitors that are not teams get no team name, so the field stays null for them.
      return competitor is Team ? competitor.GetName() : null;
    }
  }
}
