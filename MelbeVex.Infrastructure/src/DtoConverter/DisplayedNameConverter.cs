/*
 * Resolves the name shown for a start-list competitor from a CompetitorResult or an Entry. It asks
 * the entry's competitor which participant takes part in a given segment and returns that
 * participant's name, or null if there is none.
 */
using System;
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Events.Segments;

namespace MelbeVex.Infrastructure.DtoConverter
{
  internal class DisplayedNameConverter<T> : IValueResolver<T, StartListCompetitorDto, string>
  {
    public string Resolve(T source, StartListCompetitorDto destination, string destMember, ResolutionContext context)
    {
      switch (source)
      {
        // A result carries its own segment and competitor, so no context items are needed here.
        case CompetitorResult competitorResult:
        {
          Competitor competitor = competitorResult.Entry.Competitor;
          return competitor.GetParticipatingCompetitor(competitorResult.ParentSegment, competitorResult.Competitor)?.GetName();
        }
        case Entry entry:
        {
          // An Entry has no segment, so the caller must pass "CurrentSegment" and "Competitor" in
          // the mapping context items. If either key is missing, the name is null.
          if (!context.Items.ContainsKey("CurrentSegment"))
            return null;
          if (!context.Items.ContainsKey("Competitor"))
            return null;
          // The as casts give null when an item holds another type.
          var segment = context.Items["CurrentSegment"] as Segment;
          Competitor competitor = context.Items["Competitor"] as Competitor;
          return entry.Competitor.GetParticipatingCompetitor(segment, competitor)?.GetName();
        }
      }
      // Any other source type throws, with that type's name as the message.
      throw new ArgumentException(source.GetType().Name);
    }
  }
}
