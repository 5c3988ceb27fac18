/*
 * Resolves the nation code shown for a start-list competitor. It asks the entry's competitor which
 * participating competitor applies in a segment and reads that competitor's NOC code. A competitor
 * result supplies the segment and competitor itself, while an entry takes them from the mapping
 * context items.
 */
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Events.Segments;
using System;
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.Infrastructure.DtoConverter
{
    class NocConverter<T> : IValueResolver<T, StartListCompetitorDto, string>
    {
        public string Resolve(T source, StartListCompetitorDto destination, string destMember, ResolutionContext context)
        {
            if (source is CompetitorResult result)
            {
                var competitor = result.Entry.Competitor;
                // If no participating competitor or code is found, this branch returns an empty
                // string, whereas the entry branch returns null.
                return competitor.GetParticipatingCompetitor(result.ParentSegment, result.Competitor)?.GetNocCode() ?? string.Empty;
            }

            if (source is Entry entry)
            {
                // The caller of Map must supply both context keys, or the result is null; a value
                // of the wrong type becomes null through the as casts.
                if (!context.Items.ContainsKey("CurrentSegment"))
                {
                    return null;
                }
                if (!context.Items.ContainsKey("Competitor"))
                {
                    return null;
                }
                var currentSegment = context.Items["CurrentSegment"] as Segment;
                var competitor = context.Items["Competitor"] as Competitor;
                return entry.Competitor.GetParticipatingCompetitor(currentSegment, competitor)?.GetNocCode();
            }

            throw new ArgumentException(source.GetType().Name);
        }
    }
}
