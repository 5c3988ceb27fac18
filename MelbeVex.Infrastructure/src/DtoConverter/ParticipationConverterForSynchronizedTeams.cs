/*
 * Builds a synchronized team's participation code: S when any of its category entries is in
 * synchronized skating, otherwise an empty string.
 */
using System.Linq;
using System.Text;
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts.Athletes.SynchronizedTeams;

namespace MelbeVex.Infrastructure.DtoConverter
{
    public class ParticipationConverterForSynchronizedTeams : IValueResolver<SynchronizedTeam, SynchronizedTeamDto, string>
    {
        public string Resolve(SynchronizedTeam source, SynchronizedTeamDto destination, string destMember, ResolutionContext context)
        {
            var stringBuilder = new StringBuilder();

            // S is appended only once, however many matching entries there are.
            if (source.EntriesInCategories.Any(entry => entry.Category.Type == Category.Types.SynchronizedSkating))
            {
                stringBuilder.Append("S");
            }

            return stringBuilder.ToString();
        }
    }
}
