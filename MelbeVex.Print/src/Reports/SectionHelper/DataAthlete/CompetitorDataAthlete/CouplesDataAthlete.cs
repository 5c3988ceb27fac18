/*
 * Builds one report row for a couple entered in a category. The constructor stores the couple and
 * the category. CreateFor then reads the partners, music, world ranking statistics and coaches,
 * and uses the injected name generators to format them. It finishes by setting Event through the
 * base class. Both generator properties must be assigned before CreateFor is called, because it
 * dereferences them without a null check.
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
    /// Prints a pair as one row. The lady fills the primary date-of-birth, club and nation fields,
    /// and the man fills the "2" fields.
    /// </summary>
    public class CouplesDataAthlete : CompetitorDataAthlete, ICompetitorDataAthlete
    {
        /// <summary>
        /// The category feeds three inputs into CreateFor: ParentEvent for the multi-sport check,
        /// Type for the music group, and Level for the world rank and points.
        /// </summary>
        private readonly Category _category;
        private readonly Couple _couple;
        
        public IPrintCoachesNamesGenerator CoachNamesGenerator { get; set; }
        
        public IPrintNamesGenerator PrintNames { get; set; }

        /// <summary>
        /// Both references are stored unchecked. CreateFor reads _couple.Id and
        /// _category.ParentEvent directly, so neither may be null.
        /// </summary>
        public CouplesDataAthlete(Couple competitor, Category category)
        {
            _couple = competitor;
            _category = category;
        }

        public override dataAthlete CreateFor()
        {
            var cpt = _category.ParentEvent;
            // The music group derived from the category type decides which short and free program
            // music titles are printed.
            var musicgroup = _category.Type.GetMusicGroupFromCategoryType();
            
            // In a multi-sport competition, LastName holds the lady's long generated name and
            // FirstName the man's. Otherwise each field holds that partner's last and first name
            // joined by a space, which is a lone space if the partner is missing. The ?. chain on
            // Statistic leaves rank and points null when the couple has no statistic.
            // ConcatCoaches receives the generated coach names first and the cleaned free-text
            // string second.
            var dataAthlete = new dataAthlete
                {
                    Name = PrintNames.GetNameLongFrom(_couple),
                    LastName = cpt.CompetitionSetting.IsMultiSportCompetition() ? PrintNames.GetNameLongFrom(_couple.Lady) : _couple.Lady?.LastName + " " + _couple.Lady?.FirstName,
                    FirstName = cpt.CompetitionSetting.IsMultiSportCompetition() ? PrintNames.GetNameLongFrom(_couple.Man)  : _couple.Man?.LastName + " " + _couple.Man?.FirstName,
                    ID = _couple.Id.ToString(),
                    DoB = GetDateOfBirth(_couple.Lady),
                    DoB2 = GetDateOfBirth(_couple.Man),               
                    Club = _couple.Lady?.Club?.Name,
                    ClubShort = _couple.Lady?.Club?.ShortName,  
                    Club2 = _couple.Man?.Club?.Name,
                    Club2Short = _couple.Man?.Club?.ShortName,
                    NOC = _couple.Lady?.Nation?.NocCode,
                    Nation = _couple.Lady?.Nation?.LongName,
                    NOC_Sort = _couple.GetNocSortCode(),
                    Music = RemoveIllegalCharacters(_couple.GetShortMusic(musicgroup)?.Title),
                    Music_f = RemoveIllegalCharacters(_couple.GetFreeMusic(musicgroup)?.Title),
                    ISU_Rank = _couple.Statistic?.GetWorldRank(_category.Level).ToPrintRank(),
                    ISU_Points = _couple.Statistic?.GetWorldRankPoints(_category.Level).ToPrintRankPoints(),
                    Coach = ConcatCoaches(CoachNamesGenerator.GetNameLongFrom(_couple), RemoveIllegalCharacters(_couple.CoachesString))
                };
            dataAthlete.Event = GetEvent(_couple);
            return dataAthlete;
        }
    }
}
