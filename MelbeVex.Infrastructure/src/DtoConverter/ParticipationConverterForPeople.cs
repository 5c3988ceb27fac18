/*
 * Builds a person's participation code from their first accredited competition setting. Resolve
 * adds an individual letter, then O for an official, and AppendPairsOrIceDance then adds a couple
 * letter, so a female single who officiates and skates pairs gets "WOP".
 */
using System.Linq;
using System.Text;
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts.Athletes;

namespace MelbeVex.Infrastructure.DtoConverter
{
    public class ParticipationConverterForPeople : IValueResolver<Person, PersonDto, string>
    {
        public string Resolve(Person source, PersonDto destination, string destMember, ResolutionContext context)
        {
            var stringBuilder = new StringBuilder();
            if (source.Single != null)
            {
                // Only the first Accreditations key is used; with none, the setting is null and no
                // individual letter is added.
                var competitionSetting = source.Accreditations.Keys.FirstOrDefault();
                var entry = competitionSetting?.Competitions.SelectMany(x => x.Categories).SelectMany(x => x.Entries).FirstOrDefault(x => x.Competitor.Id == source.Single.Id);
                if (entry != null)
                {
                    // Solo ice dance gives S; any other category gives M for a man and W for every
                    // other gender.
                    switch (entry.Category.Type)
                    {
                        case Category.Types.SoloIceDance:
                            stringBuilder.Append('S');
                            break;
                        default:
                            stringBuilder.Append(entry.Competitor.Gender == EventGender.Man ? "M" : "W");
                            break;
                    }
                }
            }

            // O is added once if the person officiates at either competition or segment level.
            if (source.OfficialInCompetition.Count > 0 || source.OfficialsInSegment.Count > 0)
            {
                stringBuilder.Append('O');
            }

            AppendPairsOrIceDance(source, stringBuilder);

            return stringBuilder.ToString();
        }

        private static void AppendPairsOrIceDance(Person person, StringBuilder builder)
        {
            var competitionSetting = person.Accreditations.Keys.FirstOrDefault();
            // The person is matched as lady or man against the setting's couple accreditations,
            // and only the first matching couple is used.
            var couple = competitionSetting?.CoupleAccreditations.Keys.FirstOrDefault(x => x.Lady.Id == person.Id || x.Man.Id == person.Id);
            if (couple == null)
            {
                return;
            }

            var entry = competitionSetting.Competitions.SelectMany(x => x.Categories).SelectMany(x => x.Entries).FirstOrDefault(x => x.Competitor.Id == couple.Id);
            if (entry == null)
            {
                return;
            }

            // Categories other than pairs and ice dance add nothing.
            switch (entry.Category.Type)
            {
                case Category.Types.Pairs:
                    builder.Append('P');
                    break;
                case Category.Types.IceDance:
                    builder.Append('I');
                    break;
                default:
                    return;
            }
        }
    }
}
