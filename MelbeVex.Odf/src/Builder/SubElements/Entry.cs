/*
 * Builds the ODF entries list for a category, one EntriesEntry per person behind each
 * non-withdrawn entry. Competitors are ordered by world rank, nation sort code and name, and that
 * order sets the position passed to the entry-information builder. The built entries are then
 * re-sorted by nation, gender and sort name, and numbered from 1 through SortOrder. Season-best
 * ranks for the competitors are calculated first and stored on the shared OdfCache as a side
 * effect.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Entries
{
    public class Entry : IEntry
    {
        public IEventEntry EventEntry { get; set; }

        public IGenderShortNames GenderNames { get; set; }

        public IOdfCache OdfCache { get; set; }
        public ISeasonBestRankingCalcFactory SeasonBestRankingCalcFactory { get; set; }
        public IList<EntriesEntry> CreateEntriesFor(Category category)
        {
            List<EntriesEntry> result = [];

            // Withdrawn entries are left out of both the season-best calculation and the entries
            // list.
            List<MelbeVex.Infrastructure.DomainModel.Competition.Entry> entries = category.Entries.Where(x => x.Status != EntryStatus.EntryWithdrawn).ToList();

            ISeasonBestRankingCalc calc = SeasonBestRankingCalcFactory.Create();
            List<Competitor> competitors = entries.Select(entry => entry.Competitor).ToList();
            // The ranks are stored on the cache rather than returned, and the calculator goes back
            // to the factory for disposal.
            OdfCache.SeasonBestRanks = calc.Calculate(competitors);
            SeasonBestRankingCalcFactory.Dispose(calc);

            // A competitor may stand for more than one person, so each person becomes a separate
            // entry, in competitor order.
            IEnumerable<Person> sortedPeople = GetSortedList(competitors, category.Level).SelectMany(competitor => competitor.GetAllPeople());

            // Entry information and status are only filled for Men and Ladies categories.
            List<EntriesEntry> entriesEntries = GetSortedList(GetEntries(category, sortedPeople, entries,
                category.Type == Category.Types.Men || category.Type == Category.Types.Ladies)).ToList();
            // SortOrder follows the nation/gender/name order, e.g. 1, 2, 3. It can differ from the
            // rank-based position used for entry information.
            int sortOrder = 1;
            foreach (EntriesEntry entriesEntry in entriesEntries)
            {
                entriesEntry.SortOrder = sortOrder++;
            }

            result.AddRange(entriesEntries);

            return result;

        }

        private IEnumerable<EntrySort> GetEntries(Category category, IEnumerable<Person> sortedPeople, IList<MelbeVex.Infrastructure.DomainModel.Competition.Entry> entries, bool withEntryInformation = true)
        {
            List<EntrySort> result = new List<EntrySort>();

            CompetitionEvent competitionEvent = category.ParentEvent;
            // 1-based position of each person in the world-rank order, passed to
            // GetEntryInformationNew.
            int pos = 1;
            foreach (Person person in sortedPeople)
            {
                Accreditation accreditation = person.GetAccreditation(competitionEvent.CompetitionSetting);
                EntriesEntry entriesEntry = new EntriesEntry
                {
                    Code = accreditation?.AccreditationId,
                    Organisation = person.Nation?.NocCode,
                    Type = competitorTypeType.A,
                    Bib = null,
                    Composition = new compositionResultsType()
                    {
                        Athlete = new[]
                     {
                         new athleteResultsType
                         {
                             Description = new athleteDescriptionType
                             {
                                 GivenName = person.FirstName,
                                 FamilyName = person.LastName,
                                 Gender = GenderNames.GetPersonGender(person.Gender),

                                 IFId = !string.IsNullOrEmpty(person.FederationId) ? person.FederationId : null,
                                 Organisation = person.Nation?.NocCode,
                             },
                             Code = accreditation?.AccreditationId,
                             Order = "1",
                             // Totals and Result not used, cause not part of the EntriesEntry
                             Bib = null,
                             ExtendedEntry = withEntryInformation ? EventEntry.GetEntryInformationNew(person.Single, category, pos, false) : null
                         }
                    }
                    }
                };

                if (withEntryInformation)
                {
                    // The matching entry is found by comparing its competitor with person.Single.
                    // A status is written only when HasIrm is true, using the description of its
                    // Status.
                    MelbeVex.Infrastructure.DomainModel.Competition.Entry entry = entries.FirstOrDefault(entry1 => Equals(entry1.Competitor, person.Single));
                    if (entry != null)
                    {
                        entriesEntry.EntryStatus = entry.HasIrm() ? EnumUtils.Description(entry.Status) : null;
                    }
                }

                EntrySort entrySort = new EntrySort
                {
                    EntriesEntry = entriesEntry,
                    Gender = person.Gender,
                    NocSortCode = person.Nation?.SortCode,
                    SortName = person.GetSortName()
                };

                result.Add(entrySort);

                pos++;
            }

            return result;
        }

        private static IEnumerable<EntriesEntry> GetSortedList(IEnumerable<EntrySort> entries)
        {
            // Sorts by nation sort code, then gender, then sort name; null NocSortCode values come
            // first under the default string comparer.
            return entries.OrderBy(sort => sort.NocSortCode).ThenBy(sort => sort.Gender).ThenBy(sort => sort.SortName).Select(sort => sort.EntriesEntry).ToList();
        }

        private static IOrderedEnumerable<Competitor> GetSortedList(IEnumerable<Competitor> competitors, Category.Levels categoryLevel)
        {
            // Competitors without a positive world rank for the level (zero, negative or no
            // Statistic) get int.MaxValue and go last. E.g. ranks 5, 0, none and 2 give the order
            // 2, 5, then the two unranked ones by NOC sort code and name.
            return competitors.OrderBy(competitor => competitor?.Statistic?.GetWorldRank(categoryLevel) > 0
                    ? competitor.Statistic.GetWorldRank(categoryLevel)
                    : int.MaxValue)
                .ThenBy(competitor => competitor.GetNocSortCode())
                .ThenBy(competitor => competitor.GetName());
        }
    }

    /// <summary>
    /// Carries an entry together with the nation, gender and name keys read from its person, for
    /// the re-sort in GetSortedList.
    /// </summary>
    internal class EntrySort
    {
        public EntriesEntry EntriesEntry { get; set; }

        public Gender Gender { get; set; }

        public string NocSortCode { get; set; }

        public string SortName { get; set; }
    }
}
