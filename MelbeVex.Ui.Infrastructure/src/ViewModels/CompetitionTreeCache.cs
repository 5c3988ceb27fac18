/*
 * Keeps the competition, category and segment that belong to the item selected in an event tree.
 * SetCachedItems stores the event list and then fills the cached properties according to the
 * selected item's type, looking up parents in that list. A category's competition is found by
 * ParentEventId, and a segment's competition and category are found by ParentCategoryId and the
 * segment Id.
 */
using System.Collections.Generic;
using System.Linq;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.Infrastructure.ViewModels
{
    public class CompetitionTreeCache : ICompetitionTreeCache
    {
        private IList<CompetitionDto> _events;

        public CategoryDto CachedCategory { get; private set; }

        public CompetitionDto CachedCompetition { get; private set; }

        public SegmentDto CachedSegment { get; private set; }

        public void SetCachedItems(object selectedItem, IList<CompetitionDto> events)
        {
             _events = events;

            // Any other type, including null, leaves all three properties unchanged. Selecting a
            // competition changes only CachedCompetition, so the category and segment keep their
            // earlier values.
            switch (selectedItem)
            {
                case CompetitionDto competitionDto:
                    CachedCompetition = competitionDto;
                    return;
                case CategoryDto categoryDto:
                    CachedCategory = categoryDto;
                    CachedCompetition = GetCompetition(categoryDto);
                    return;
                case SegmentDto segmentDto:
                    CachedCompetition = GetCompetition(segmentDto);
                    CachedCategory = GetCategory(segmentDto);
                    CachedSegment = segmentDto;
                    break;
            }

            
        }

        private CategoryDto GetCategory(SegmentDto segment)
        {
            CompetitionDto competition = GetCompetition(segment);
            if (competition == null)
            {
                return null;
            }
            // Returns the first category of that competition holding a segment with the same Id,
            // or null if none does.
            var category = competition.Categories.FirstOrDefault(categoryDto => categoryDto.Segments.FirstOrDefault(item => item.Id == segment.Id) != null);
            return category;
        }

        private CompetitionDto GetCompetition(CategoryDto category)
        {
            return _events.FirstOrDefault(competition => competition.Id == category.ParentEventId);
        }

        private CompetitionDto GetCompetition(SegmentDto segment)
        {
            return _events.FirstOrDefault(dto => dto.Categories.FirstOrDefault(category => category.Id == segment.ParentCategoryId) != null);
        }
    }
}
