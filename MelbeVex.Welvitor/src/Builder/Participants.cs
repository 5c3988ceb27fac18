/*
 * Lists the competition's persons whose accreditation main function id starts with "AA01" as
 * participant records, sorted by long television name. Each record carries the person's id as
 * text, the television names, the family name and the nation's NOC code.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.Welvitor.Builder
{
    using System.Collections;
    using System.Linq;
    using MelbeVex.Infrastructure.Common;
    using MelbeVex.Infrastructure.Common.NamesGenerators;
    using MelbeVex.Infrastructure.DomainModel.Competition;
    using Schema;
    using Interfaces;

    public class Participants : ICompetitionCreator
    {
        public ITelevisionNamesGenerator TelevisionNamesGenerator { get; set; }

        public Participants(CompetitionSetting competitionSetting)
        {
            _competitionSetting = competitionSetting;
        }

        public IList CreateMessage()
        {
            // Entries with a null accreditation or an empty main function id are dropped first, so
            // the prefix check never sees null.
            return _competitionSetting.PersonAccreditations.Where(x => !string.IsNullOrEmpty(x.Value?.MainFunctionId))
                .Where(x => x.Value.MainFunctionId.StartsWith("AA01"))
                .Select(t => GetParticipant(t.Key))
                .OrderBy(x => x.LongTvName)
                .ToList();
        }

        private WelvitorParticipantsDto GetParticipant(Person person)
        {
            var result = new WelvitorParticipantsDto
            {
                AthletId = person.Id.ToString(),
                LongTvName = TelevisionNamesGenerator.GetNameLongFrom(person),
                ShortTvName = TelevisionNamesGenerator.GetNameShortFrom(person),
                FamilyName = person.LastName,
                NocCode = person.Nation?.NocCode
            };

            return result;
        }

        private readonly CompetitionSetting _competitionSetting;
    }
}
