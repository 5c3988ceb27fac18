/*
 * Contract exposing a cached competition, category and segment, which are set through
 * SetCachedItems from a selected item and a list of competitions.
 */
using System.Collections.Generic;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.Infrastructure.ViewModels
{
    public interface ICompetitionTreeCache
    {
        CategoryDto CachedCategory { get; }
        CompetitionDto CachedCompetition { get; }
        SegmentDto CachedSegment { get; }

        void SetCachedItems(object selectedItem, IList<CompetitionDto> events);
    }
}
