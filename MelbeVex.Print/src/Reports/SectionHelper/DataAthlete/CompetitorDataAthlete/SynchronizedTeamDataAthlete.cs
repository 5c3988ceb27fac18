/*
 * Builds the single report row for a synchronized team entered in a category. The constructor
 * stores the team and the category, and CreateFor combines them with the injected name generators.
 * The category supplies the music group and the ranking level, and the team supplies identity,
 * club, nation, music, ranking and coaches. Both generator properties must be assigned before
 * CreateFor runs.
 */
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DtoConverter;
using MelbeVex.Print.Extensions;
using MelbeVex.Print.ReportDocument;
using System;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete
{
    /// <summary>
    /// A synchronized team prints as a single row with no member details. Its long name fills both
    /// Name and LastName.
    /// </summary>
    public class SynchronizedTeamDataAthlete : CompetitorDataAthlete, ICompetitorDataAthlete
    {
        /// <summary>
        /// The category supplies the music group through Type and the ranking level through Level.
        /// Unlike the couple row, no competition setting is read.
        /// </summary>
        private readonly Category _category;
        private readonly SynchronizedTeam _synchronizedTeam;
        
        public IPrintCoachesNamesGenerator CoachNamesGenerator { get; set; }
        
        public IPrintNamesGenerator PrintNames { get; set; }

        public SynchronizedTeamDataAthlete(SynchronizedTeam competitor, Category category)
        {
            _synchronizedTeam = competitor;
            _category = category;
        }

        public override dataAthlete CreateFor()
        {
            // The generated long name is computed once and written to both Name and LastName,
            // while FirstName stays unset.
            var competitorName = PrintNames.GetNameLongFrom(_synchronizedTeam);
            var musicgroup = _category.Type.GetMusicGroupFromCategoryType();
            // Nation, NOC and NOC_Sort come from the team's own methods rather than from any
            // member. ConcatCoaches receives the generated coach names first, then the free-text
            // CoachesString as stored, without RemoveIllegalCharacters.
            var dataAthlete = new dataAthlete
                {
                    ID = _synchronizedTeam.Id.ToString(),
                    Club = _synchronizedTeam.Club?.Name,
                    ClubShort = _synchronizedTeam.Club?.ShortName,
                    Nation = _synchronizedTeam.GetNation(),
                    NOC = _synchronizedTeam.GetNocCode(),
                    NOC_Sort = _synchronizedTeam.GetNocSortCode(),
                    LastName = competitorName,
                    Name = competitorName,
                    Music = RemoveIllegalCharacters(_synchronizedTeam.GetShortMusic(musicgroup)?.Title),
                    Music_f = RemoveIllegalCharacters(_synchronizedTeam.GetFreeMusic(musicgroup)?.Title),
                    ISU_Rank = _synchronizedTeam.Statistic?.GetWorldRank(_category.Level).ToPrintRank(),
                    ISU_Points = _synchronizedTeam.Statistic?.GetWorldRankPoints(_category.Level).ToPrintRankPoints(),
                    Coach = ConcatCoaches(CoachNamesGenerator.GetNameLongFrom(_synchronizedTeam),_synchronizedTeam.CoachesString)
                };
            // Event is the first category the team is entered in, or empty if there is none.
            dataAthlete.Event = GetEvent(_synchronizedTeam);
            return dataAthlete;
        }
    }
}
