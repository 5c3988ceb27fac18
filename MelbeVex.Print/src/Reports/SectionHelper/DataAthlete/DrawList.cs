/*
 * Builds the draw list rows for a segment. Every non-withdrawn entry of the category becomes a
 * print athlete with group and part texts. The rows are then sorted, given start-number ranges,
 * and numbered in order. When any entry is in the Master draw group, ranges are keyed on group
 * number and part, and otherwise on the draw group alone. The open-draw flag is read from the
 * event at the start of CreateAthletes and is then used by the sort key, so it must be set before
 * sorting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete;

[OrisCode(PrintTable.DRAW_LIST)]
public class DrawList : IDataAthleteSectionCreator
{
    /// <summary>
    /// Both must be set before CreateAthletes is called, and Mapper turns a DrawGroup into its
    /// Part.
    /// </summary>
    public ICompetitorDataAthleteFactory? Factory { get; set; }
    public IMapper? Mapper { get; set; }

    private readonly Segment _segment;
    private bool _isOpenDraw;

    public DrawList(Segment segment)
    {
        _segment = segment;
    }

    public IList<ReportDocument.dataAthlete> CreateAthletes()
    {
        var sortDataAthletes = new List<SortDataAthlete>();
        var category = _segment.ParentCategory;
        var parentEvent = category!.ParentEvent;
        _isOpenDraw = parentEvent!.IsOpenDraw;
        // Withdrawn entries are left out of both the rows and the range counts.
        foreach (var entry in category.Entries.Where(entry => entry.Status != EntryStatus.EntryWithdrawn))
        {
            var competitorDataAthlete = Factory!.CreateFor(entry.Competitor!, category!);
            var dataAthlete = competitorDataAthlete.CreateFor();
            Factory.Dispose(competitorDataAthlete);
            dataAthlete.Event = _segment.Name;
            // Master marks a team entry. Its Group shows the subgroup and its Part shows the draw
            // group plus its number, while other entries show the draw group and the Part mapped
            // from it.
            var isTeamCategory = entry.DrawGroup == DrawGroup.Master;
            dataAthlete.Group = isTeamCategory ? entry.DrawSubGroup.GetDescription(category.Type) : entry.DrawGroup.GetDescription(category.Type);
            dataAthlete.Part = isTeamCategory ? entry.DrawGroup.GetDescription(category.Type) + " " + entry.DrawGroupNumber.ToString() : GetPart(entry.DrawGroup).GetDescription(category.Type);
            sortDataAthletes.Add(new SortDataAthlete
            {
                DataAthlete = dataAthlete,
                DrawGroup = entry.DrawGroup,
                DrawGroupNumber = entry.DrawGroupNumber,
                Part = isTeamCategory ? entry.DrawSubGroup : GetPart(entry.DrawGroup),
            });
            // In an open draw the ISU rank is not printed.
            if (_isOpenDraw)
            {
                dataAthlete.ISU_Rank = string.Empty;
            }
        }

        var startingOrderRanges = sortDataAthletes.Any(x => x.DrawGroup == DrawGroup.Master)
            ? CalculateStartingOrderNumberRanges2223(sortDataAthletes)
            : CalculateStartingOrderNumberRanges(sortDataAthletes);

        var ctr = 1;
        var eventName = string.Empty;
        var result = new List<ReportDocument.dataAthlete>();
        // Every row here has Event set to the segment name, so the counter runs 1, 2, 3 through
        // the sorted list. It restarts only when Event changes.
        foreach (var athlete in startingOrderRanges)
        {
            if (athlete.DataAthlete!.Event != eventName)
            {
                ctr = 1;
            }

            athlete.DataAthlete.Rank = ctr.ToString();
            eventName = athlete.DataAthlete.Event!;
            ctr++;
            result.Add(athlete.DataAthlete);
        }

        return result;
    }

    /// <summary>
    /// Sorts ascending by part, draw group, ISU rank, NOC and name, then reverses the list so that
    /// numbering starts from the last group. For example, with group A holding 2 entries and group
    /// B holding 3, reversing gives B the range "1 - 3" and A the range "4 - 5". A group of one
    /// gets a single number. The list is reversed back before it is returned.
    /// </summary>
    private IEnumerable<SortDataAthlete> CalculateStartingOrderNumberRanges(IEnumerable<SortDataAthlete> sortDataAthletes)
    {
        var list = sortDataAthletes
            .OrderBy(athlete => athlete.Part)
            .ThenBy(athlete => athlete.DrawGroup)
            .ThenBy(GetIsuRank)
            .ThenBy(athlete => athlete.DataAthlete!.NOC_Sort)
            .ThenBy(athlete => athlete.DataAthlete!.Name)
            .ToList();
        list.Reverse();
        var startNo = 1;
        var curGroup = string.Empty;
        DrawGroup? previousDrawGroup = null;
        foreach (var athlete in list)
        {
            if (athlete.DrawGroup != previousDrawGroup)
            {
                // The count covers every entry of this draw group in the list, so the range spans
                // the whole group from the first entry of it that is met.
                var count = list.Count(dataAthlete => dataAthlete.DrawGroup == athlete.DrawGroup);
                curGroup = count == 1 ? $"{startNo}" : $"{startNo} - {startNo + count - 1}";
                startNo += count;
                previousDrawGroup = athlete.DrawGroup;
            }

            athlete.DataAthlete!.StartNo = curGroup;
        }

        list.Reverse();

        return list;
    }

    /// <summary>
    /// Uses the same reversed numbering as CalculateStartingOrderNumberRanges, but sorts by draw
    /// group and group number first.
    /// </summary>
    private IEnumerable<SortDataAthlete> CalculateStartingOrderNumberRanges2223(IEnumerable<SortDataAthlete> sortDataAthletes)
    {
        var list = sortDataAthletes
            .OrderBy(athlete => athlete.DrawGroup)
            .ThenBy(athlete => athlete.DrawGroupNumber)
            .ThenBy(athlete => athlete.Part)
            .ThenBy(GetIsuRank)
            .ThenBy(athlete => athlete.DataAthlete!.NOC_Sort)
            .ThenBy(athlete => athlete.DataAthlete!.Name)
            .ToList();
        list.Reverse();
        var startNo = 1;
        var curGroup = string.Empty;
        Part? previousDrawGroup = null;
        int? previousDrawGroupNumber = null;
        foreach (var athlete in list)
        {
            // The range is keyed on group number and part together, and a new range starts
            // when either changes from the previous athlete.
            if (athlete.Part != previousDrawGroup || athlete.DrawGroupNumber != previousDrawGroupNumber)
            {
                var count = list.Count(dataAthlete => dataAthlete.DrawGroupNumber == athlete.DrawGroupNumber &&
                                                      dataAthlete.Part == athlete.Part);
                curGroup = count == 1 ? $"{startNo}" : $"{startNo} - {startNo + count - 1}";
                startNo += count;
                previousDrawGroup = athlete.Part;
                previousDrawGroupNumber = athlete.DrawGroupNumber;
            }

            athlete.DataAthlete!.StartNo = curGroup;
        }

        list.Reverse();
        return list.ToList();
    }

    /// <summary>
    /// In an open draw every athlete gets 0, so ISU rank has no effect on the order. Otherwise the
    /// printed rank is parsed as a short, a missing rank gets short.MaxValue so it sorts after
    /// ranked athletes, and non-numeric text makes Convert.ToInt16 throw.
    /// </summary>
    private int GetIsuRank(SortDataAthlete athlete)
    {
        if (_isOpenDraw)
        {
            return 0;
        }

        return !string.IsNullOrEmpty(athlete.DataAthlete!.ISU_Rank)
            ? Convert.ToInt16(athlete.DataAthlete.ISU_Rank)
            : short.MaxValue;
    }

    private Part GetPart(DrawGroup entryDrawGroup)
    {
        return Mapper!.Map<Part>(entryDrawGroup);
    }
}

/// <summary>
/// Pairs a built athlete with the draw keys used to sort it and to compute its start range.
/// </summary>
internal class SortDataAthlete
{
    internal ReportDocument.dataAthlete? DataAthlete { get; set; }
    internal DrawGroup DrawGroup { get; set; }
    internal int DrawGroupNumber { get; set; }
    internal Part Part { get; set; }
}
