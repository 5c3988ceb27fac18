/*
 * Builds the print row for a single competitor in a given category. The person's base row comes
 * from DataAthleteForPerson, and then the competitor's own id, first and last name, short and free
 * music titles, world rank data for the category level and the merged coach text are laid over it.
 * Both injected properties must be set before CreateFor runs.
 */
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DtoConverter;
using MelbeVex.Print.Extensions;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.AthletesForCompetitor;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete
{
    public class SingleDataAthlete : CompetitorDataAthlete, ICompetitorDataAthlete
    {
        private readonly Category _category;
        private readonly Single _single;

        public IPrintCoachesNamesGenerator CoachNamesGenerator { get; set; }

        public IDataAthleteForPerson DataAthleteForPerson { get; set; }

        public SingleDataAthlete(Single competitor, Category category)
        {
            _single = competitor;
            _category = category;
        }

        public override dataAthlete CreateFor()
        {
            // The category type picks the music group that both the short and the free music are
            // looked up in.
            var musicgroup = _category.Type.GetMusicGroupFromCategoryType();
            var dataAthlete = DataAthleteForPerson.CreateDataAthleteFrom(_single.Person);
            // The id written by the person mapping is replaced here with the competitor's id.
            dataAthlete.ID = _single.Id.ToString();
            dataAthlete.FirstName = _single.Person.FirstName;
            dataAthlete.LastName = _single.Person.LastName;
            dataAthlete.Music = RemoveIllegalCharacters(_single.GetShortMusic(musicgroup)?.Title);
            dataAthlete.Music_f = RemoveIllegalCharacters(_single.GetFreeMusic(musicgroup)?.Title);
            dataAthlete.ISU_Rank = _single.Statistic?.GetWorldRank(_category.Level).ToPrintRank();
            dataAthlete.ISU_Points = _single.Statistic?.GetWorldRankPoints(_category.Level).ToPrintRankPoints();
            dataAthlete.Coach = ConcatCoaches(RemoveIllegalCharacters(_single.CoachesString), CoachNamesGenerator.GetNameLongFrom(_single));
            return dataAthlete;
        }
    }
}
