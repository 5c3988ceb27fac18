/*
 * Resolves the competitor Id for a start-list competitor DTO, from a competitor result through its
 * entry or from an entry directly.
 */
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Events.Segments;
using System;

namespace MelbeVex.Infrastructure.DtoConverter
{
    class IdConverter<T> : IValueResolver<T, StartListCompetitorDto, int>
    {
        public int Resolve(T source, StartListCompetitorDto destination, int destMember, ResolutionContext context)
        {
            if (source is CompetitorResult result)
            {
                return result.Entry.Competitor.Id;
            }

            if (source is Entry entry)
            {
                return entry.Competitor.Id;
            }

            // Any other source type throws ArgumentException carrying the type name; a null source
            // fails at GetType instead.
            throw new ArgumentException(source.GetType().Name);
        }
    }
}
