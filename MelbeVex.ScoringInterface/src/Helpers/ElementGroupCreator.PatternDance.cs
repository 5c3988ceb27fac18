/*
 * Builds the pattern dance element groups for a segment, taking solo or partnered ice dance
 * elements from ElementCache according to the parent category type. Elements are split by skating
 * element type. Type None elements form one group per element group and name, with names starting
 * with KP skipped. StepSequence elements form one group per name and element group. A working list
 * of abbreviations records which elements have landed in a group, and whatever is left at the end
 * is logged as an error, so every grouping path must remove the abbreviations it uses.
 */
using MelbeVex.ScoringInterface.Interfaces;
using Castle.Core.Logging;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using DradeZa.FigureSkating.Scoring.ServiceContracts;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MelbeVex.ScoringInterface.Helpers
{
    public partial class ElementGroupCreator : IElementGroupCreator
    {
        /// <summary>
        /// Returns a new list on each call. The cache filter uses HasFlag, so an element whose
        /// Group carries a pattern dance flag alongside other flags is still selected.
        /// </summary>
        public IList<ElementGroupDto> GetElementGroupsPatternDance(Segment segment)
        {
            var elementList = new List<ElementGroupDto>();
            var elements = segment.ParentCategory.Type == Category.Types.SoloIceDance
                ? ElementCache.GetSoloIceDanceElements().Where(dance =>
                    dance.Group.HasFlag(ElementGroup.SoloPatternDanceWithKeyPoint) ||
                    dance.Group.HasFlag(ElementGroup.SoloPatternDanceWithoutKeyPoint)).Cast<Element>().ToList()
                : ElementCache.GetIceDanceElements().Where(dance =>
                    dance.Group.HasFlag(ElementGroup.PatternDanceWithKeyPoint) ||
                    dance.Group.HasFlag(ElementGroup.PatternDanceWithoutKeyPoint)).Cast<Element>().ToList();

            // Copy of every selected abbreviation; each grouping step removes what it uses.
            // List.Remove drops only the first match, so a duplicated abbreviation needs one
            // removal per occurrence.
            var temp = new List<string>(elements.Select(dance => dance.Abbreviation));
            // Key point abbreviations (KP prefix, any case) are taken off up front, so they are
            // not reported as leftovers even though type None groups skip them.
            foreach (var keyPointElement in elements.Where(pair =>
                         pair.Abbreviation.ToUpper(CultureInfo.InvariantCulture).StartsWith("KP", StringComparison.InvariantCulture))
                         .OrderBy(dance => dance.Abbreviation.Length).ThenBy(dance => dance.Abbreviation))
            {
                temp.Remove(keyPointElement.Abbreviation);
            }

            foreach (var elementTypeGroup in elements.GroupBy(dance => TypeFinder.GetSkatingElementType(dance.Abbreviation)))
            {
                SkatingElementType key = elementTypeGroup.Key;
                // Elements whose type is neither None nor StepSequence produce no group
                // and stay in the unassigned list.
                if (key != SkatingElementType.None)
                {
                    if (key == SkatingElementType.StepSequence)
                    {
                        foreach (var nameGroup in elementTypeGroup.GroupBy(dance => NameFinder.GetNameWithoutErrorMarksAndLevel(dance.Abbreviation)))
                        {
                            // Ordering by length before grouping keeps shorter abbreviations first
                            // in each group, which decides the element FirstOrDefault picks when a
                            // group holds several no-value elements.
                            foreach (var elementGroup in nameGroup.Select(dance => dance).OrderBy(dance => dance.Abbreviation.Length).GroupBy(dance => dance.Group).ToList())
                            {
                                var noValueElement = elementGroup.FirstOrDefault(dance => TypeFinder.IsNoValueElement(dance));
                                var levels = new List<CategoryLevel> { CategoryLevel.Novice };

                                // The DTO is built before the duplicate check below and is
                                // discarded if a group with the same short name already exists.
                                var elementGroupDto = GetElementGroupDtoIceDance(noValueElement, levels);
                                SetNoneVerificationOptions(segment, false);
                                // A group whose no-value abbreviation matches an existing
                                // Shortname is not added again, but its abbreviations still leave
                                // the tracking list so they are not logged as leftovers.
                                if (elementList.Count(dto => string.Equals(dto.Shortname, noValueElement?.Abbreviation, StringComparison.InvariantCulture)) > 0)
                                {
                                    foreach (var element in elementGroup)
                                    {
                                        temp.Remove(element.Abbreviation);
                                    }
                                }
                                else
                                {
                                    elementGroupDto.SegmentTypes = new List<SegmentType> { SegmentType.Free };
                                    elementGroupDto.ElementGroupType = ElementGroupType.Multiple;
                                    // Where and Select run lazily inside ToList, so the removals
                                    // from the tracking list happen there. Abbreviations ending in
                                    // any entry of _elementOptionDefinitions, which gets e and !
                                    // appended for every element checked, are left out of the list
                                    // but still count as assigned.
                                    elementGroupDto.ElementList = elementGroup.Where(dance =>
                                        {
                                            _elementOptionDefinitions.Add('e'.ToString(CultureInfo.InvariantCulture));
                                            _elementOptionDefinitions.Add('!'.ToString(CultureInfo.InvariantCulture));
                                            if (!_elementOptionDefinitions.Any(option => dance.Abbreviation.EndsWith(option, StringComparison.InvariantCulture)))
                                            {
                                                return true;
                                            }
                                            temp.Remove(dance.Abbreviation);
                                            return false;
                                        }).Select(dance =>
                                        {
                                            temp.Remove(dance.Abbreviation);
                                            return GetElementWithLevel(dance, false);
                                        }).OrderBy(dance => dance.Level)
                                        .ToList();
                                    elementGroupDto.OptionList = GetOptionList(elementGroupDto.CategoryGroup);
                                    elementGroupDto.Sort = noValueElement?.SortCode;
                                    elementList.Add(elementGroupDto);
                                }
                            }
                        }
                    }
                }
                else
                {
                    foreach (var elementGroup in elementTypeGroup.GroupBy(dance => dance.Group))
                    {
                        foreach (var nameGroup in elementGroup.GroupBy(dance => NameFinder.GetNameWithoutErrorMarksAndLevel(dance.Abbreviation)))
                        {
                            // Key point names get no group here; their abbreviations were already
                            // removed from the tracking list.
                            if (!nameGroup.Key.ToUpper(CultureInfo.InvariantCulture).StartsWith("KP", StringComparison.InvariantCulture))
                            {
                                var list = nameGroup.Select(dance => dance).ToList();

                                var noValueElement = list.FirstOrDefault(dance => TypeFinder.IsNoValueElement(dance));
                                var elementGroupDto = GetElementGroupDtoPatternDance(noValueElement);
                                SetNoneVerificationOptions(segment, false);
                                elementGroupDto.ElementGroupType = ElementGroupType.Multiple;
                                elementGroupDto.ElementList = list.Select(dance =>
                                    {
                                        temp.Remove(dance.Abbreviation);
                                        return GetElementWithLevel(dance, true);
                                    }).OrderBy(single => single.Level)
                                    .ToList();
                                elementGroupDto.OptionList = GetOptionList(elementGroupDto.CategoryGroup);
                                elementGroupDto.Dance = GetNameFrom(noValueElement, false);
                                // && binds tighter than ||, so both checks need a non-null
                                // no-value element. The group test is exact equality, unlike the
                                // HasFlag filter above, so a dance named X becomes X (KP) only
                                // when Group is exactly a key point group.
                                if (noValueElement != null && noValueElement.Group == ElementGroup.PatternDanceWithKeyPoint ||
                                    noValueElement != null && noValueElement.Group == ElementGroup.SoloPatternDanceWithKeyPoint)
                                {
                                    elementGroupDto.Dance += " (KP)";
                                }

                                elementGroupDto.Sort = noValueElement?.SortCode;
                                elementList.Add(elementGroupDto);
                            }
                        }
                    }
                }
            }

            // A remaining abbreviation belongs to an element that reached no group, for example
            // one whose type is neither None nor StepSequence; it is logged, and the list is still
            // returned.
            if (temp.Count > 0)
            {
                LoggingWrapper.Error("Elements remaining " + string.Join(", ", temp));
            }
            return elementList;
        }
    }
}
