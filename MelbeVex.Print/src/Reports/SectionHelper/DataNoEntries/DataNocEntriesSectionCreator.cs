/*
 * Builds the nations-entered table: a header row, one row per nation with per-category entry
 * counts, then a totals row and a row counting nations. Counts are kept as strings in the row
 * objects and parsed back when incremented or summed. The header takes category names from the
 * event's own categories, while entries are collected from every competition in the competition
 * setting. Entries with no nation are logged and skipped, and team-event entries only mark the
 * nation's team flag.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataNoEntries
{
    [OrisCode(PrintTable.NationsEntered)]
    public class DataNocEntriesSectionCreator : IDataNocEntriesSectionCreator
    {
        private readonly CompetitionEvent _competitionEvent;

        public ILoggingWrapper Logger { get; set; }

        public IPrintNamesGenerator PrintNamesGenerator { get; set; }

        public DataNocEntriesSectionCreator(CompetitionEvent competitionEvent)
        {
            _competitionEvent = competitionEvent;
        }

        /// <summary>
        /// The category and segment overloads walk up to the owning event, and all state comes from
        /// that event.
        /// </summary>
        public DataNocEntriesSectionCreator(Category category)
        {
            _competitionEvent = category.ParentEvent;
        }

        public DataNocEntriesSectionCreator(Segment segment)
        {
            _competitionEvent = segment.ParentCategory.ParentEvent;
        }

        public IList<dataNoEntries> CreateDataNocEntries()
        {
            var resultList = new List<dataNoEntries>();
            var listToAdd = new List<dataNoEntries>();
            var categories = _competitionEvent.Categories;

            var competitionSetting = _competitionEvent.CompetitionSetting;

            var teamCompetition = competitionSetting.GetTeamCompetition();
            // Header row: NOC is empty and each count column holds the category name for that
            // type, or is empty if the event has no such category.
            var dataNocOverview = new dataNoEntries
            {
                NOC = string.Empty,
                NoLadies = GetCategoryName(Category.Types.Ladies, categories),
                NoMen = GetCategoryName(Category.Types.Men, categories),
                NoPairs = GetCategoryName(Category.Types.Pairs, categories),
                NoDance = GetCategoryName(Category.Types.IceDance, categories),
                NoSys = GetCategoryName(Category.Types.Singles, categories),
                TeamFlag = teamCompetition?.Name
            };

            resultList.Add(dataNocOverview);

            // Sorting by nation sort code before grouping makes the nation rows appear in that
            // order, since each row is created at its nation's first entry.
            var entries = competitionSetting.Competitions.SelectMany(x => x.Categories).SelectMany(x => x.Entries).Where(entry => entry.Status != EntryStatus.OutDueToRankingGroup).OrderBy(x => x.Competitor.GetNocSortCode());
            foreach (var entry in entries)
            {
                var noc = entry.Competitor.GetNocCode();
                // Without a nation code the entry has no row to land in, so it is reported by long
                // name and left out of all counts.
                if (noc == null)
                {
                    Logger.Error($"{PrintNamesGenerator.GetNameLongFrom(entry.Competitor)} does not have a valid nation.");
                    continue;
                }
                // Rows are matched on NOC code; a new row starts with only NOC and nation set, so
                // its count columns stay null until incremented.
                var entryExists = listToAdd.FirstOrDefault(x => x.NOC.Equals(noc));
                if (entryExists == null)
                {
                    entryExists = CreateDataNoEntry(entry);
                    listToAdd.Add(entryExists);
                }

                // Entries of team competitions are not counted per category; they only set the
                // team flag to x.
                var isTeamEntry = entry.Category.ParentEvent.IsTeamCompetition;
                if (listToAdd.Contains(entryExists) && !isTeamEntry)
                {
                    ChangeDataNoEntry(entryExists, entry);
                }
                if (isTeamEntry)
                {
                    entryExists.TeamFlag = "x";
                }
            }
            resultList.AddRange(listToAdd);
            // Totals are computed from the nation rows only; including the header would add its
            // non-null name columns to the nation counts.
            resultList.AddRange(AddBottomRows(listToAdd));
            return resultList;
        }

        private static IEnumerable<dataNoEntries> AddBottomRows(ICollection<dataNoEntries> resultList)
        {
            var bottomResult = new List<dataNoEntries>();
            var entriesSum = GetEntriesSumRow(resultList);
            var entriesCount = GetEntriesCountRow(resultList);

            bottomResult.Add(entriesSum);
            bottomResult.Add(entriesCount);
            return bottomResult;
        }

        /// <summary>
        /// Parses a count cell; null, empty or non-numeric text counts as 0.
        /// </summary>
        private static int AthleteCount(string value)
        {
            if (!int.TryParse(value, out var result))
            {
                result = default;
            }
            return result;
        }

        /// <summary>
        /// Category types other than the five listed change nothing.
        /// </summary>
        private static void ChangeDataNoEntry(dataNoEntries dataNoEntry, Entry entry)
        {
            switch (entry.Category.Type)
            {
                case Category.Types.Ladies:
                    dataNoEntry.NoLadies = TypeNocCount(dataNoEntry.NoLadies);
                    break;
                case Category.Types.Men:
                    dataNoEntry.NoMen = TypeNocCount(dataNoEntry.NoMen);
                    break;
                case Category.Types.Pairs:
                    dataNoEntry.NoPairs = TypeNocCount(dataNoEntry.NoPairs);
                    break;
                case Category.Types.IceDance:
                    dataNoEntry.NoDance = TypeNocCount(dataNoEntry.NoDance);
                    break;
                case Category.Types.Singles:
                    dataNoEntry.NoSys = TypeNocCount(dataNoEntry.NoSys);
                    break;
            }
        }

        private static dataNoEntries CreateDataNoEntry(Entry entry)
        {
            return new dataNoEntries
            {
                NOC = entry.Competitor.GetNocCode(),
                Nation = entry.Competitor.GetNation()
            };
        }

        private static string GetCategoryName(Category.Types categoryType, IEnumerable<Category> categories)
        {
            var category = categories.FirstOrDefault(category => category.Type == categoryType);
            if (category == null)
            {
                return string.Empty;
            }
            return category.Name;
        }

        /// <summary>
        /// Counts nation rows with a non-null value per column, i.e. nations with at least one
        /// entry of that type; for example, rows with Ladies "2" and null give "1".
        /// </summary>
        private static dataNoEntries GetEntriesCountRow(ICollection<dataNoEntries> resultList)
        {
            return new dataNoEntries
            {
                Nation = "Total NOCs",
                NoLadies = resultList.Count(x => x.NoLadies != null).ToString(),
                NoMen = resultList.Count(x => x.NoMen != null).ToString(),
                NoPairs = resultList.Count(x => x.NoPairs != null).ToString(),
                NoDance = resultList.Count(x => x.NoDance != null).ToString(),
                NoSys = resultList.Count(x => x.NoSys != null).ToString(),
                TeamFlag = resultList.Count(x => x.TeamFlag != null).ToString()
            };
        }

        /// <summary>
        /// Adds the parsed counts per column, for example Ladies "2" and "1" give "3"; the team
        /// column counts flagged nations rather than summing.
        /// </summary>
        private static dataNoEntries GetEntriesSumRow(ICollection<dataNoEntries> resultList)
        {
            return new dataNoEntries
            {
                Nation = "Total entries",
                NoLadies = resultList.Sum(x => AthleteCount(x.NoLadies)).ToString(),
                NoMen = resultList.Sum(x => AthleteCount(x.NoMen)).ToString(),
                NoPairs = resultList.Sum(x => AthleteCount(x.NoPairs)).ToString(),
                NoDance = resultList.Sum(x => AthleteCount(x.NoDance)).ToString(),
                NoSys = resultList.Sum(x => AthleteCount(x.NoSys)).ToString(),
                TeamFlag = resultList.Count(x => x.TeamFlag != null).ToString()
            };
        }

        /// <summary>
        /// Increments a count cell: null becomes "1", and "2" becomes "3".
        /// </summary>
        private static string TypeNocCount(string value)
        {
            return (AthleteCount(value) + 1).ToString();
        }
    }
}
