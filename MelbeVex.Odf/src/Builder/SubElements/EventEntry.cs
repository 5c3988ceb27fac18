/*
 * Builds the list of extended data entries (code, type, position, value) that describe one
 * competitor's entry in a category for ODF messages. Each public call clears the shared list in
 * _extendedDataTypeList, and the Get* and Add* helpers append to it in a fixed order: statistics,
 * then club, then, for export messages only, music, planned elements, coaches and rhythms.
 * GetEntryInformation filters and returns extendedDataType entries. GetEntryInformationNew uses
 * result service codes as positions and returns EntryExtendedEntry copies. OdfCache,
 * ResultSystemCode and PrintNamesGenerator are set through properties and must be assigned before
 * the methods that dereference them run.
 */
using System.Globalization;
using MelbeVex.Infrastructure.DtoConverter;
using MelbeVex.Odf.Builder.Helper;

namespace MelbeVex.Odf.Builder.SubElements;

public class EventEntry
    : Interfaces.IEventEntry
{
    /// <summary>
    /// Supplies IsForExport, MessageType and DocumentCode, which decide which sections are added,
    /// which entries survive filtering and whether the category-level code is cleared.
    /// </summary>
    private readonly OdfHandling.OdfMessageParameter _odfMessageParameter;
    /// <summary>
    /// Shared accumulator for all helpers; it is replaced at the start of each public method, so
    /// entries from an earlier call never appear in a later result.
    /// </summary>
    private IList<Schema.extendedDataType> _extendedDataTypeList;

    /// <summary>
    /// Dereferenced without a null check in both statistics methods to look up SeasonBestRanks, so
    /// it must be set before any public call.
    /// </summary>
    public Infrastructure.Common.IOdfCache OdfCache { get; set; }
    /// <summary>
    /// Needed only when a competitor has a non-empty Coaches list during an export call.
    /// </summary>
    public Infrastructure.Common.NamesGenerators.IPrintNamesGenerator PrintNamesGenerator { get; set; }
    /// <summary>
    /// Used for the category code and for every segment code in GetEntryInformationNew and
    /// GetStatisticsNew; the older GetEntryInformation path never touches it.
    /// </summary>
    public Infrastructure.Common.IResultSystemCode ResultSystemCode { get; set; }

    public EventEntry(OdfHandling.OdfMessageParameter odfMessageParameter)
    {
        _odfMessageParameter = odfMessageParameter;
    }

    /// <summary>
    ///   Returns each entry info as List of Keyvalue Pairs
    /// </summary>
    public Schema.extendedDataType[] GetEntryInformation(Infrastructure.DomainModel.Athletes.Competitor competitor, Infrastructure.DomainModel.Competition.Category category)
    {
        // An order of 0 means AddWorldRank adds a RANK_WLD entry only if the world rank itself
        // produces a value.
        return GetEntryInformation(competitor, category, 0);
    }

    public Schema.extendedDataType[] GetEntryInformation(Infrastructure.DomainModel.Athletes.Competitor competitor, Infrastructure.DomainModel.Competition.Category category, int order)
    {
        _extendedDataTypeList = new List<Schema.extendedDataType>();

        // Statistics are added before the club entries, and this order carries through to the
        // returned array.
        GetStatistics(competitor, category, order);
        GetClub(competitor, category);

        // Non-export messages carry only statistics and club data; the remaining sections are
        // appended only when exporting.
        if (!_odfMessageParameter.IsForExport)
        {
            // For DT_PARTIC messages this filter drops every non-ER_EXTENDED entry, so only the
            // club data remains on this path.
            return GetExtendedData().ToArray();
        }

        GetMusic(category, competitor);
        GetPlannedElements(competitor);
        GetCoaches(competitor);
        GetRhythms(category, competitor);

        return GetExtendedData().ToArray();
    }

    /// <summary>
    ///   Returns each entry info as List of Keyvalue Pairs
    ///   Changes as of ODF 31.0.0 in ER_CALL is embedded in ODF_CALL
    /// </summary>
    /// <param name="addRscCode">Add the code for The Result Service Codes, is required for Event ODF messages (but not for Time Table)</param>
    public Schema.EntryExtendedEntry[] GetEntryInformationNew(Infrastructure.DomainModel.Athletes.Competitor competitor, Infrastructure.DomainModel.Competition.Category category, int order, bool addRscCode = false)
    {
        _extendedDataTypeList = new List<Schema.extendedDataType>();

        if (addRscCode)
        {
            // The same category code is computed again in GetStatisticsNew; here it becomes the
            // value of a leading CATEGORY/EVENT entry rather than a position.
            var resultServiceCode = ResultSystemCode.GetFrom(category, Infrastructure.Common.Level.Category, true);

            var extendedDataType = new Schema.extendedDataType
            {
                Code = "CATEGORY",
                Type = "EVENT",
                Value = resultServiceCode,
            };

            // Added first so that it precedes all statistic and club entries in the result.
            _extendedDataTypeList.Add(extendedDataType);
        }

        GetStatisticsNew(competitor, category, order);
        GetClub(competitor, category);

        // No GetExtendedData filtering happens on this path, and music, elements, coaches and
        // rhythms are never added; each entry is copied field for field into the newer schema
        // type.
        return _extendedDataTypeList.Select(extendedDataType => new Schema.EntryExtendedEntry
                                    {
                                        Code = extendedDataType.Code,
                                        Type = extendedDataType.Type,
                                        Pos = extendedDataType.Pos,
                                        Value = extendedDataType.Value,
                                    })
                                    .ToArray();
    }

    /// <summary>
    /// Pure forwarder; personal and season bests share the same formatting and skip rules in
    /// AddSeasonPersonalBest.
    /// </summary>
    private void AddPersonalBest(string type, string code, string pos, decimal inputValue)
    {
        AddSeasonPersonalBest(type, code, pos, inputValue);
    }

    private void AddSeasonBest(string type, string code, string pos, decimal inputValue)
    {
        AddSeasonPersonalBest(type, code, pos, inputValue);
    }

    /// <summary>
    ///   Add External System Code Type field for the 31.0.0+ ODF for Start Order or "Order of Merit" rankings
    /// </summary>
    /// <param name="seasonBest">SeasonBest, using this to figure out if we have a value to add or not.</param>
    private void AddSeasonBestOrder(string type, string code, string pos, decimal seasonBest, int inputValue)
    {
        // A season best of zero or less means there is no score, so no order entry is added even
        // when the cached order is set.
        if (seasonBest > 0)
        {
            _extendedDataTypeList.Add(new Schema.extendedDataType(type, code, pos, inputValue.ToOdfStatistic()));
        }
    }

    /// <summary>
    ///   Add External System Code Type field for the 31.0.0+ ODF
    /// </summary>
    private void AddSeasonBestRank(string type, string code, string pos, decimal seasonBest, int inputValue)
    {
        // Same guard as the order variant: the rank is reported only when the matching season best
        // score is positive.
        if (seasonBest > 0)
        {
            _extendedDataTypeList.Add(new Schema.extendedDataType(type, code, pos, inputValue.ToOdfStatistic()));
        }
    }

    /// <summary>
    /// Turns a score into its ODF text and appends it at the given position; scores that are absent
    /// are written as "-" rather than omitted.
    /// </summary>
    private void AddSeasonPersonalBest(string type, string code, string pos, decimal inputValue)
    {
        string odfSeasonPersonalRanking;

        // Zero is treated as "no score", so it becomes "-" instead of being formatted; for
        // example, a SeasonBestShort of 0 yields value "-" at position "2".
        if (inputValue == 0)
        {
            odfSeasonPersonalRanking = "-";
        }
        else
        {
            odfSeasonPersonalRanking = inputValue.ToOdfScore();

            // Any empty formatting result is also normalized to "-", so an added entry never
            // carries an empty value.
            if (string.IsNullOrEmpty(odfSeasonPersonalRanking))
            {
                odfSeasonPersonalRanking = "-";
            }
        }

        // An empty or null position suppresses the entry. This happens when GetStatisticsNew
        // clears the category code or a segment has no code.
        if (string.IsNullOrEmpty(pos))
        {
            return;
        }

        var extendedDataType = new Schema.extendedDataType(type, code, pos, odfSeasonPersonalRanking);

        _extendedDataTypeList.Add(extendedDataType);
    }

    private void AddWorldPoints(string type, string code, decimal inputValue)
    {
        // An empty string here means zero points or a formatting result that came back empty; in
        // either case nothing is added.
        var value = GetWorldRankWorldPoints(inputValue);
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        var extendedDataType = new Schema.extendedDataType(type, code, value);

        _extendedDataTypeList.Add(extendedDataType);
    }

    /// <summary>
    /// Adds world rank with the start order as its position. It is skipped only when the rank is
    /// empty and the order is not positive. For example, rank 0 with order 3 still adds an entry
    /// with an empty value.
    /// </summary>
    private void AddWorldRank(string type, string code, int inputValue, int order)
    {
        // The int rank is widened to decimal implicitly, so rank and points share the
        // zero-means-absent rule.
        var value = GetWorldRankWorldPoints(inputValue);
        if (string.IsNullOrEmpty(value) && order <= 0)
        {
            return;
        }

        var extendedDataType = new Schema.extendedDataType(type, code, order.ToOdfSortOrder(), value);
        _extendedDataTypeList.Add(extendedDataType);
    }

    /// <summary>
    /// Variant for the newer format, with no position; the start order is reported separately by
    /// AddWorldRankOrder.
    /// </summary>
    private void AddWorldRankNew(string type, string code, int inputValue)
    {
        var value = GetWorldRankWorldPoints(inputValue);
        if (string.IsNullOrEmpty(value))
        {
            return;
        }

        var extendedDataType = new Schema.extendedDataType(type, code, value);
        _extendedDataTypeList.Add(extendedDataType);
    }

    private void AddWorldRankOrder(string type, string code, int order)
    {
        // Orders of zero or below are treated as unset and produce no RANK_ORDER entry.
        if (order <= 0)
        {
            return;
        }

        var extendedDataType = new Schema.extendedDataType(type, code, order.ToOdfSortOrder());
        _extendedDataTypeList.Add(extendedDataType);
    }

    /// <summary>
    /// Adds up to three CLUB entries, with positions 1 for the full name, 2 for the short name and
    /// 3 for the second name.
    /// </summary>
    private void GetClub(Infrastructure.DomainModel.Athletes.Competitor competitor, Infrastructure.DomainModel.Competition.Category category)
    {
        var club = competitor.GetClub();
        var clubShort = competitor.GetClubShort();

        // Slashes and backslashes are removed only for the emptiness test; a name such as "/"
        // counts as empty, while a real name is stored with its slashes intact.
        if (!string.IsNullOrEmpty(club.Replace("/", "")
                                     .Replace("\\", "")))
        {
            _extendedDataTypeList.Add(new Schema.extendedDataType("ER_EXTENDED", "CLUB", "1", club));
        }

        if (!string.IsNullOrEmpty(clubShort.Replace("/", "")
                                           .Replace("\\", "")))
        {
            _extendedDataTypeList.Add(new Schema.extendedDataType("ER_EXTENDED", "CLUB", "2", clubShort));
        }

        // When the additional language is English, the second club name at position 3 is left out.
        if (category.ParentEvent.CompetitionSetting.AdditionalLanguage == Infrastructure.DomainModel.Competition.AdditionalLanguage.English)
        {
            return;
        }

        var club2 = competitor.GetClub2();
        if (!string.IsNullOrEmpty(club2.Replace("/", "")
                                       .Replace("\\", "")))
        {
            _extendedDataTypeList.Add(new Schema.extendedDataType("ER_EXTENDED", "CLUB", "3", club2));
        }
    }

    /// <summary>
    /// Joins short coach names with ", " and then appends the free-text CoachesString. For example,
    /// coaches A and B with CoachesString "C" give "A, B, C".
    /// </summary>
    private void GetCoaches(Infrastructure.DomainModel.Athletes.Competitor participatingCompetitor)
    {
        var coachNames = string.Empty;
        if (participatingCompetitor.Coaches is { Count: > 0 })
        {
            var isFirst = true;
            foreach (var coach in participatingCompetitor.Coaches)
            {
                if (isFirst)
                {
                    coachNames = PrintNamesGenerator.GetNameShortFrom(coach);
                    isFirst    = false;
                }
                else
                {
                    coachNames += ", " + PrintNamesGenerator.GetNameShortFrom(coach);
                }
            }
        }

        // If CoachesString is null, the lifted comparison null <= 0 is false, so control does not
        // return here. The final IsNullOrEmpty check then prevents adding a null value.
        if (coachNames.Length <= 0 &&
            participatingCompetitor.CoachesString?.Length <= 0)
        {
            return;
        }

        if (coachNames.Length <= 0)
        {
            // With no structured coaches, the free text is used alone, and it may be null here.
            coachNames = participatingCompetitor.CoachesString;
        }
        else if (coachNames.Length > 0 &&
                 participatingCompetitor.CoachesString?.Length > 0)
        {
            coachNames += ", " + participatingCompetitor.CoachesString;
        }

        if (!string.IsNullOrEmpty(coachNames))
        {
            _extendedDataTypeList.Add(new Schema.extendedDataType("ER_EXTENDED", "COACH", coachNames));
        }
    }

    /// <summary>
    /// For participant messages, keeps only ER_EXTENDED entries; for any other message type, the
    /// list is returned unchanged.
    /// </summary>
    private IEnumerable<Schema.extendedDataType> GetExtendedData()
    {
        if (_odfMessageParameter.MessageType != Schema.documentTypeType.DT_PARTIC &&
            _odfMessageParameter.MessageType != Schema.documentTypeType.DT_PARTIC_TEAMS)
        {
            return _extendedDataTypeList;
        }

        // Iterating from the end keeps indices valid for the items not yet visited while entries
        // are removed.
        for (var i = _extendedDataTypeList.Count - 1; i >= 0; i--)
        {
            var extendedDataType = _extendedDataTypeList[i];

            if (!string.Equals(extendedDataType.Type, "ER_EXTENDED"))
            {
                _extendedDataTypeList.Remove(extendedDataType);
            }
        }

        return _extendedDataTypeList;
    }

    private void GetMusic(Infrastructure.DomainModel.Competition.Category category, Infrastructure.DomainModel.Athletes.Competitor competitor)
    {
        // The music group is derived from the category type and selects which short and free music
        // records belong to this competitor.
        var musicGroup = category.Type.GetMusicGroupFromCategoryType();
        var competitorShortMusic = competitor?.GetShortMusic(musicGroup);
        var competitorFreeMusic = competitor?.GetFreeMusic(musicGroup);

        if (!string.IsNullOrEmpty(competitorShortMusic?.Title))
        {
            // Short program music goes to position 2 and free music to position 1, matching the
            // short and free positions used for statistics.
            _extendedDataTypeList.Add(new Schema.extendedDataType("ER_EXTENDED", "MUSIC", "2", competitorShortMusic.Title));
        }

        if (!string.IsNullOrEmpty(competitorFreeMusic?.Title))
        {
            _extendedDataTypeList.Add(new Schema.extendedDataType("ER_EXTENDED", "MUSIC", "1", competitorFreeMusic.Title));
        }
    }

    private void GetPlannedElements(Infrastructure.DomainModel.Athletes.Competitor competitor)
    {
        // Entries are numbered from 1 within each list. Short elements are all added before free
        // elements.
        var plannedElementsShort = competitor.PlannedElementsShort;
        for (var element = 0; element < plannedElementsShort.Count; element++)
        {
            var plannedElementShort = plannedElementsShort[element];
            // An element entry is added for every list slot, even a null one, so the value can be
            // null while positions stay consecutive.
            _extendedDataTypeList.Add(new Schema.extendedDataType("ER_EXTENDED", "ELEMENT_CODE_SHORT", (element + 1).ToString(), plannedElementShort?.UnitName));

            var plannedTransitionShort = plannedElementShort?.Transition;
            // A transition is added only when present, sharing its element's position so the two
            // can be paired.
            if (!string.IsNullOrEmpty(plannedTransitionShort))
            {
                _extendedDataTypeList.Add(new Schema.extendedDataType("ER_EXTENDED", "TRANSITION_CODE_SHORT", (element + 1).ToString(), plannedTransitionShort));
            }
        }


        var plannedElementsFree = competitor.PlannedElementsFree;
        for (var element = 0; element < plannedElementsFree.Count; element++)
        {
            var plannedElementFree = plannedElementsFree[element];
            _extendedDataTypeList.Add(new Schema.extendedDataType("ER_EXTENDED", "ELEMENT_CODE_FREE", (element + 1).ToString(), plannedElementFree?.UnitName));

            var plannedTransitionFree = plannedElementFree?.Transition;
            if (!string.IsNullOrEmpty(plannedTransitionFree))
            {
                _extendedDataTypeList.Add(new Schema.extendedDataType("ER_EXTENDED", "TRANSITION_CODE_FREE", (element + 1).ToString(), plannedTransitionFree));
            }
        }
    }

    private void GetRhythms(Infrastructure.DomainModel.Competition.Category category, Infrastructure.DomainModel.Athletes.Competitor competitor)
    {
        var musicGroup = category.Type.GetMusicGroupFromCategoryType();
        var competitorShortMusic = competitor?.GetShortMusic(musicGroup);
        var competitorFreeMusic = competitor?.GetFreeMusic(musicGroup);

        if (competitorShortMusic?.Rhythms != null)
        {
            var rhythmCounter = 1;
            // Each rhythm gives a TYPE entry and a MUSICAL entry under the same 1-based counter.
            // The invariant culture keeps the digits independent of the thread culture.
            foreach (var shortRhythm in competitorShortMusic.Rhythms)
            {
                _extendedDataTypeList.Add(new Schema.extendedDataType("ER_EXTENDED", "RHYTHM_TYPE_SHORT", rhythmCounter.ToString(CultureInfo.InvariantCulture), shortRhythm.RhythmType.ToString()));
                _extendedDataTypeList.Add(new Schema.extendedDataType("ER_EXTENDED", "RHYTHM_MUSICAL_SHORT", rhythmCounter.ToString(CultureInfo.InvariantCulture), shortRhythm.Musical));
                rhythmCounter++;
            }
        }

        if (competitorFreeMusic?.Rhythms != null)
        {
            var rhythmCounter = 1;
            foreach (var freeRhythm in competitorFreeMusic.Rhythms)
            {
                _extendedDataTypeList.Add(new Schema.extendedDataType("ER_EXTENDED", "RHYTHM_TYPE_FREE", rhythmCounter.ToString(CultureInfo.InvariantCulture), freeRhythm.RhythmType.ToString()));
                _extendedDataTypeList.Add(new Schema.extendedDataType("ER_EXTENDED", "RHYTHM_MUSICAL_FREE", rhythmCounter.ToString(CultureInfo.InvariantCulture), freeRhythm.Musical));
                rhythmCounter++;
            }
        }
    }

    private void GetStatistics(Infrastructure.DomainModel.Athletes.Competitor competitor, Infrastructure.DomainModel.Competition.Category category, int order)
    {
        // A missing Statistic is replaced by a default instance, so the Add* calls still run and
        // write "-" or skip according to their zero rules.
        var statistic = competitor.Statistic ?? new Infrastructure.DomainModel.Athletes.Statistic();

        // Fixed positions here are "0" for total, "2" for short and "1" for free.
        AddSeasonBest("ENTRY", "SB", "0", statistic.SeasonBestTotal);
        AddSeasonBest("ENTRY", "SB", "2", statistic.SeasonBestShort);
        AddSeasonBest("ENTRY", "SB", "1", statistic.SeasonBestFree);

        AddPersonalBest("ENTRY", "PB", "0", statistic.PersonalBestTotal);
        AddPersonalBest("ENTRY", "PB", "2", statistic.PersonalBestShort);
        AddPersonalBest("ENTRY", "PB", "1", statistic.PersonalBestFree);

        AddWorldRank("ENTRY", "RANK_WLD", statistic.GetWorldRank(category.Level), order);
        AddWorldPoints("ENTRY", "RANK_PTS", statistic.GetWorldRankPoints(category.Level));

        // Takes the first cached record matching the competitor id. Without a match, the rank,
        // order and ENTRY_ORDER entries are all omitted.
        var seasonBest = OdfCache.SeasonBestRanks?
                                 .FirstOrDefault(x => x.CompetitorId == competitor.Id);
        if (seasonBest == null)
        {
            return;
        }

        AddSeasonBestRank("ENTRY", "SB_RANK", "0", statistic.SeasonBestTotal, seasonBest.SeasonBestRankTotal);
        AddSeasonBestRank("ENTRY", "SB_RANK", "1", statistic.SeasonBestFree, seasonBest.SeasonBestRankFree);
        AddSeasonBestRank("ENTRY", "SB_RANK", "2", statistic.SeasonBestShort, seasonBest.SeasonBestRankShort);

        AddSeasonBestOrder("ENTRY", "SB_ORDER", "0", statistic.SeasonBestTotal, seasonBest.SeasonBestOrderTotal);
        AddSeasonBestOrder("ENTRY", "SB_ORDER", "1", statistic.SeasonBestFree, seasonBest.SeasonBestOrderFree);
        AddSeasonBestOrder("ENTRY", "SB_ORDER", "2", statistic.SeasonBestShort, seasonBest.SeasonBestOrderShort);

        // Added order of merit  for 31.0.0 ODF, which is really a replica of the Start Order data
        _extendedDataTypeList.Add(new Schema.extendedDataType("ER_EXTENDED", "ENTRY_ORDER", "0", seasonBest.EntryOrder.ToOdfStatistic()));
    }

    /// <summary>
    /// ODF 31.0.0 gets taken from Statistic + an embedded Schema.odfMessageType documentType ODF_CALL
    /// </summary>
    private void GetStatisticsNew(Infrastructure.DomainModel.Athletes.Competitor competitor, Infrastructure.DomainModel.Competition.Category category, int order)
    {
        // get the main, category-level Result Service Code, in a Result Service Code-format
        var categoryResultServiceCode = ResultSystemCode.GetFrom(category, Infrastructure.Common.Level.Category, true);

        // When the category code equals the document code, it is cleared. AddSeasonBest and
        // AddPersonalBest then skip their category-level entries because their position is empty.
        if (string.Equals(categoryResultServiceCode, _odfMessageParameter.DocumentCode))
        {
            categoryResultServiceCode = null;
        }

        // Unlike GetStatistics, this tolerates a null competitor here and in the cache lookup
        // below.
        var statistic = competitor?.Statistic ?? new Infrastructure.DomainModel.Athletes.Statistic();

        // get the segments in the Event/Category, as we will use it in-loop as well as outside it to add data to it
        var listOfCategorySegments = category.Segments.Reverse().ToList();

        // Category-level value first, followed by one entry per segment whose code is used as the
        // position.
        AddSeasonBest("IFPOINTS", "SB", categoryResultServiceCode, statistic.SeasonBestTotal);

        // If Solo or Team, get the Season Best per segment, it is taken from the Season Best of the category / event
        foreach (var segment in listOfCategorySegments)
        {
            // Only segments that are free or short contribute; any other segment kind is skipped
            // in all three loops.
            var segmentResultServiceCode = ResultSystemCode.GetFrom(segment, false);

            if (segment.IsFreeSegment())
            {
                AddSeasonBest("IFPOINTS", "SB", segmentResultServiceCode, statistic.SeasonBestFree);
            }
            else if (segment.IsShortSegment())
            {
                AddSeasonBest("IFPOINTS", "SB", segmentResultServiceCode, statistic.SeasonBestShort);
            }
        }

        // Personal best for Category
        AddPersonalBest("IFPOINTS", "PB", categoryResultServiceCode, statistic.PersonalBestTotal);
        // If Solo or Team, generate Personal best per segment
        foreach (var segment in listOfCategorySegments)
        {
            var segmentResultServiceCode = ResultSystemCode.GetFrom(segment, false);

            if (segment.IsFreeSegment())
            {
                AddPersonalBest("IFPOINTS", "PB", segmentResultServiceCode, statistic.PersonalBestFree);
            }
            else if (segment.IsShortSegment())
            {
                AddPersonalBest("IFPOINTS", "PB", segmentResultServiceCode, statistic.PersonalBestShort);
            }
        }

        // Points and world rank carry no position; the start order goes into a separate RANK_ORDER
        // entry.
        AddWorldPoints("IFPOINTS", "RANK_PTS", statistic.GetWorldRankPoints(category.Level));
        AddWorldRankNew("IFRANK", "RANK_WLD", statistic.GetWorldRank(category.Level));
        AddWorldRankOrder("IFRANK", "RANK_ORDER", order);

        var seasonBest = OdfCache.SeasonBestRanks?
                                 .FirstOrDefault(x => x.CompetitorId == competitor?.Id);

        if (seasonBest == null)
        {
            return;
        }

        // Season Best - For Category Level
        AddSeasonBestRank("IFRANK", "SB", categoryResultServiceCode, statistic.SeasonBestTotal, seasonBest.SeasonBestRankTotal);

        // If Solo or Team, get the Season Best per segment, it is taken from the Season Best of the category / event
        foreach (var segment in listOfCategorySegments)
        {
            var segmentResultServiceCode = ResultSystemCode.GetFrom(segment, false);

            if (segment.IsFreeSegment())
            {
                AddSeasonBestRank("IFRANK", "SB", segmentResultServiceCode, statistic.SeasonBestFree, seasonBest.SeasonBestRankFree);
            }
            else if (segment.IsShortSegment())
            {
                AddSeasonBestRank("IFRANK", "SB", segmentResultServiceCode, statistic.SeasonBestShort, seasonBest.SeasonBestRankShort);
            }
        }

        // Season best Order of Merit

        // For Category level
        AddSeasonBestOrder("IFRANK", "SB_ORDER", categoryResultServiceCode, statistic.SeasonBestTotal, seasonBest.SeasonBestOrderTotal);

        // For Each Segment level
        foreach (var segment in listOfCategorySegments)
        {
            var segmentResultServiceCode = ResultSystemCode.GetFrom(segment, false);

            if (segment.IsFreeSegment())
            {
                AddSeasonBestOrder("IFRANK", "SB_ORDER", segmentResultServiceCode, statistic.SeasonBestFree, seasonBest.SeasonBestOrderFree);
            }
            else if (segment.IsShortSegment())
            {
                AddSeasonBestOrder("IFRANK", "SB_ORDER", segmentResultServiceCode, statistic.SeasonBestShort, seasonBest.SeasonBestOrderShort);
            }
        }
    }

    /// <summary>
    /// Returns an empty string for zero or for an empty formatting result; otherwise it returns the
    /// ODF points text. Callers treat empty as "absent".
    /// </summary>
    private static string GetWorldRankWorldPoints(decimal inputValue)
    {
        string value;

        if (inputValue == 0)
        {
            value = string.Empty;
        }
        else
        {
            value = inputValue.ToOdfPoints();

            if (string.IsNullOrEmpty(value))
            {
                value = string.Empty;
            }
        }

        return value;
    }
}
