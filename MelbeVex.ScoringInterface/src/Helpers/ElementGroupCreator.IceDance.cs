/*
 * Turns the cached ice dance element catalogue into element group DTOs for one segment. Elements
 * are grouped by skating element type, then by base name with error marks and level stripped, then
 * by their exact Group flags, and each innermost group yields at most one DTO built around its
 * no-value element. Spin, lift, choreographic, twizzle and step sequence types share one branch,
 * while type None holds the pattern dances, whose category levels come from season-based lists. A
 * tracking list of abbreviations is emptied as elements are used or deliberately skipped, and
 * anything left over is logged as an error, but the list is still returned. The lambdas add to the
 * shared _elementOptionDefinitions field, so the order in which elements are enumerated matters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using DradeZa.FigureSkating.Scoring.ServiceContracts;

namespace MelbeVex.ScoringInterface.Helpers
{
    public partial class ElementGroupCreator : IElementGroupCreator
    {
        /// <summary>
        /// Builds one element group per base name and Group flag for ice dance. Only rhythm, free
        /// and pattern dance elements take part, and an empty result is returned rather than an
        /// error when none match.
        /// </summary>
        public IList<ElementGroupDto> GetElementGroupsIceDance(Segment segment)
        {
            // Collects one DTO per accepted group; it is what the method returns, even when
            // nothing matched.
            List<ElementGroupDto> dtoList = new List<ElementGroupDto>();

            // An element passes if any one of the four flags is set, so an element flagged for
            // both rhythm and free dance is kept once, not twice.
            List<ElementIceDance> allIceDanceElements = ElementCache.GetIceDanceElements()
                .Where(dance => dance.Group.HasFlag(ElementGroup.RhythmDance) || dance.Group.HasFlag(ElementGroup.FreeDance) ||
                    dance.Group.HasFlag(ElementGroup.PatternDanceWithKeyPoint) || dance.Group.HasFlag(ElementGroup.PatternDanceWithoutKeyPoint))
                .ToList();

            // Bookkeeping list: each abbreviation should be removed once its element lands in a
            // DTO or is knowingly dropped. List.Remove takes out only the first match per call, so
            // an abbreviation that appears twice in the cache needs two removals.
            List<string> temp = new List<string>(allIceDanceElements.Select(dance => dance.Abbreviation));

            // Key pattern entries (abbreviations starting with "KP", compared case-insensitively)
            // never get a group here, so they are cleared from the tracking list up front. The
            // None branch skips them for the same reason.
            foreach (ElementIceDance keyPointElement in from pair in allIceDanceElements
                                                     where pair.Abbreviation.ToUpper(CultureInfo.InvariantCulture).StartsWith("KP", StringComparison.InvariantCulture)
                                                     orderby pair.Abbreviation.Length, pair.Abbreviation
                                                     select pair)
            {
                temp.Remove(keyPointElement.Abbreviation);
            }

            // With no competition setting, the default Season is used for every pattern dance
            // lookup below.
            Season season = segment.ParentCategory.ParentEvent.CompetitionSetting?.Season ?? default(Season);

            // Element types that have no case in the switch produce no DTO, and their
            // abbreviations stay in the tracking list and get logged at the end.
            IEnumerable<IGrouping<SkatingElementType, ElementIceDance>> allIceDanceElementGroupedByElementType = allIceDanceElements.GroupBy(dance => TypeFinder.GetSkatingElementType(dance.Abbreviation));

            foreach (IGrouping<SkatingElementType, ElementIceDance> elementTypeGroup in allIceDanceElementGroupedByElementType)
            {
                switch (elementTypeGroup.Key)
                {
                    case SkatingElementType.Spin:
                    case SkatingElementType.Lift:
                    case SkatingElementType.ChoreographicElement:
                    case SkatingElementType.Twizzle:
                    case SkatingElementType.StepSequence:
                        // Variants of one element, such as different levels or marks, share a key
                        // here; for example, all step sequence levels fall under one base name.
                        foreach (var startingElementGroup in elementTypeGroup.GroupBy(dance => NameFinder.GetNameWithoutErrorMarksAndLevel(dance.Abbreviation)))
                        {
                            // GroupBy keeps source order inside each grouping, so after the length
                            // sort every category group lists its shortest abbreviation first. The
                            // key is the whole Group flags value, so two elements with different
                            // flag combinations land in separate groups.
                            List<IGrouping<ElementGroup, ElementIceDance>> elementGroupedByCategory = startingElementGroup
                                .Select(dance => dance)
                                .OrderBy(dance => dance.Abbreviation.Length)
                                .GroupBy(dance => dance.Group)
                                .ToList();

                            IList<SegmentType> segmentTypes = GetIceDanceSegmentTypes(elementGroupedByCategory.Select(dances => dances.Key));

                            foreach (IGrouping<ElementGroup, ElementIceDance> elementGroup in elementGroupedByCategory)
                            {
                                // May be null when a group has no no-value element; the
                                // null-conditional uses below then compare against null.
                                ElementIceDance noValueElement = elementGroup.FirstOrDefault(dance => TypeFinder.IsNoValueElement(dance));

                                List<CategoryLevel> categoryLevels = new List<CategoryLevel>();
                                // The base name is upper-cased first, so "pst" and "PST" both take
                                // the season-based path.
                                if (string.Equals(startingElementGroup.Key.ToUpper(CultureInfo.InvariantCulture), "PST", StringComparison.InvariantCulture))
                                {
                                    List<string> seniorPatternDance = GetSeniorPatternDanceFor(season).ToList();
                                    // Step-sequence-type senior pattern dances count as senior
                                    // alongside the plain senior list.
                                    seniorPatternDance.AddRange(GetSeniorPatternDanceTypeStepSequenceFor(season));
                                    IList<string> juniorPatternDances = GetJuniorPatternDanceFor(season);

                                    // A PST element listed for neither level ends up with no
                                    // category levels but still gets a DTO. This differs from the
                                    // None branch, which drops such groups.
                                    bool isSeniorPatternDance = seniorPatternDance.Contains(noValueElement?.Abbreviation);
                                    bool isJuniorPatternDance = juniorPatternDances.Contains(noValueElement?.Abbreviation);

                                    if (isSeniorPatternDance)
                                    {
                                        categoryLevels.Add(CategoryLevel.Senior);
                                    }

                                    if (isJuniorPatternDance)
                                    {
                                        categoryLevels.Add(CategoryLevel.Junior);
                                    }
                                }
                                else
                                {
                                    // Non-pattern elements are offered to both senior and junior
                                    // categories.
                                    categoryLevels.Add(CategoryLevel.Senior);
                                    categoryLevels.Add(CategoryLevel.Junior);
                                }

                                ElementGroupDto dto = GetElementGroupDtoIceDance(noValueElement, categoryLevels);

                                // This is called before the duplicate check, so it also runs for
                                // groups that are skipped.
                                SetNoneVerificationOptions(segment, false);
                                // If an earlier group already produced a DTO with this no-value
                                // abbreviation, this group adds nothing; its elements are only
                                // marked as handled. The first group reached wins.
                                if (dtoList.Count(dto => string.Equals(dto.Shortname, noValueElement?.Abbreviation, StringComparison.InvariantCulture)) > 0)
                                {
                                    foreach (ElementIceDance element in elementGroup)
                                    {
                                        temp.Remove(element.Abbreviation);
                                    }
                                    continue;
                                }

                                dto.SegmentTypes = segmentTypes.ToList();
                                // Only the base names COLI and LI become plain Elements groups;
                                // every other base name in this branch is a CategoryLevelElement
                                // group.
                                dto.ElementGroupType = string.Equals(startingElementGroup.Key.ToUpper(CultureInfo.InvariantCulture), "COLI", StringComparison.InvariantCulture) || string.Equals(startingElementGroup.Key.ToUpper(CultureInfo.InvariantCulture), "LI", StringComparison.InvariantCulture) ? ElementGroupType.Elements : ElementGroupType.CategoryLevelElement;
                                // The filter and projection run lazily while OrderBy buffers the
                                // source, so each element is filtered and then projected in
                                // sequence, and the option definitions added for one element apply
                                // to every check that follows.
                                dto.ElementList = elementGroup.Where(dance =>
                                {
                                    SetLiftOptions(dance.Abbreviation);

                                    // Step sequences add "e" and "!" as suffixes, so an
                                    // abbreviation ending in either is left out of the element
                                    // list.
                                    if (elementTypeGroup.Key == SkatingElementType.StepSequence)
                                    {
                                        _elementOptionDefinitions.Add('e'.ToString(CultureInfo.InvariantCulture));
                                        _elementOptionDefinitions.Add('!'.ToString(CultureInfo.InvariantCulture));
                                    }

                                    // An element is kept only if no defined option is a suffix of
                                    // its abbreviation.
                                    if (!_elementOptionDefinitions.Any(option => dance.Abbreviation.EndsWith(option, StringComparison.InvariantCulture)))
                                    {
                                        return true;
                                    }

                                    // Elements dropped as option variants are still marked as
                                    // handled so they are not reported as leftovers.
                                    temp.Remove(dance.Abbreviation);
                                    return false;
                                })
                                .Select(dance =>
                                {
                                    temp.Remove(dance.Abbreviation);
                                    // The elements of a group are finally ordered by level, not by
                                    // the length order used for grouping.
                                    return GetElementWithLevel(dance, false);
                                })
                                .OrderBy(dance => dance.Level).ToList();

                                // The option list is derived from the category group the DTO
                                // carries after construction.
                                dto.OptionList = GetOptionList(dto.CategoryGroup);
                                // Null when the group has no no-value element.
                                dto.Sort = noValueElement?.SortCode;

                                dtoList.Add(dto);
                            }
                        }
                        break;
                    // Type None covers the pattern dances here; each one needs a season-based
                    // level, unlike the fixed levels of the branch above.
                    case SkatingElementType.None:
                        foreach (var elementGroup in elementTypeGroup.GroupBy(dance => NameFinder.GetNameWithoutErrorMarksAndLevel(dance.Abbreviation)))
                        {
                            // Transitions, extra elements and key pattern entries get no DTO. The
                            // key is compared as-is with "EXEL", while the "KP" test ignores case.
                            // Exact TRANSITION and EXEL abbreviations are cleared after the
                            // switch, and KP ones before it.
                            if (string.Equals(elementGroup.Key, TRANSITION, StringComparison.InvariantCulture) || string.Equals(elementGroup.Key, "ExEl".ToUpper(CultureInfo.InvariantCulture), StringComparison.InvariantCulture) || elementGroup.Key.ToUpper(CultureInfo.InvariantCulture).StartsWith("KP", StringComparison.InvariantCulture))
                            {
                                continue;
                            }

                            // Same grouping as the other branch: shortest abbreviation first
                            // within each Group flags value.
                            List<IGrouping<ElementGroup, ElementIceDance>> elementGroupedByCategory = elementGroup
                                .Select(dance => dance)
                                .OrderBy(dance => dance.Abbreviation.Length)
                                .GroupBy(dance => dance.Group)
                                .ToList();

                            IList<SegmentType> segmentTypes = GetIceDanceSegmentTypes(elementGroupedByCategory.Select(dances => dances.Key));

                            foreach (IGrouping<ElementGroup, ElementIceDance> dances in elementGroupedByCategory)
                            {
                                ElementIceDance noValueElement = dances.FirstOrDefault(dance => TypeFinder.IsNoValueElement(dance));

                                // The lists are fetched again for every category group; their
                                // contents depend only on the season.
                                List<string> seniorPatternDance = GetSeniorPatternDanceFor(season).ToList();
                                seniorPatternDance.AddRange(GetSeniorPatternDanceTypeStepSequenceFor(season));
                                IList<string> juniorPatternDances = GetJuniorPatternDanceFor(season);

                                bool isSeniorPatternDance = seniorPatternDance.Contains(noValueElement?.Abbreviation);
                                bool isJuniorPatternDance = juniorPatternDances.Contains(noValueElement?.Abbreviation);

                                List<CategoryLevel> categoryLevels = new List<CategoryLevel>();
                                if (isSeniorPatternDance)
                                {
                                    categoryLevels.Add(CategoryLevel.Senior);
                                }

                                if (isJuniorPatternDance)
                                {
                                    categoryLevels.Add(CategoryLevel.Junior);
                                }

                                // A pattern dance that is in neither season list gets no DTO, but
                                // its elements are marked as handled so they are not logged.
                                if (!isSeniorPatternDance && !isJuniorPatternDance)
                                {
                                    foreach (ElementIceDance element in dances)
                                    {
                                        temp.Remove(element.Abbreviation);
                                    }

                                    continue;
                                }

                                ElementGroupDto dto = GetElementGroupDtoIceDance(noValueElement, categoryLevels);

                                SetNoneVerificationOptions(segment, false);
                                // Same first-wins duplicate rule as in the other branch, keyed on
                                // the no-value abbreviation.
                                if (dtoList.Count(dto => string.Equals(dto.Shortname, noValueElement?.Abbreviation, StringComparison.InvariantCulture)) > 0)
                                {
                                    foreach (ElementIceDance element in dances)
                                    {
                                        temp.Remove(element.Abbreviation);
                                    }
                                    continue;
                                }

                                dto.SegmentTypes = segmentTypes.ToList();
                                // Pattern dances are always category-level groups, whatever their
                                // base name.
                                dto.ElementGroupType = ElementGroupType.CategoryLevelElement;
                                // Unlike the other branch, nothing is filtered out; every element
                                // is included, and "EXEL", "<" and "<<" are added to the shared
                                // option definitions once per element.
                                dto.ElementList = dances.Select(dance =>
                                {
                                    _elementOptionDefinitions.Add("ExEl".ToUpper(CultureInfo.InvariantCulture));
                                    _elementOptionDefinitions.Add('<'.ToString(CultureInfo.InvariantCulture));
                                    _elementOptionDefinitions.Add("<<");
                                    temp.Remove(dance.Abbreviation);
                                    return GetElementWithLevel(dance, false);
                                })
                                .OrderBy(dance => dance.Level).ToList();

                                dto.OptionList = GetOptionList(dto.CategoryGroup);
                                dto.Sort = noValueElement?.SortCode;

                                dtoList.Add(dto);
                            }
                        }
                        break;
                }
            }


            // Exact TRANSITION and EXEL entries never get a DTO, so they are cleared here to keep
            // them out of the leftover log.
            foreach (ElementIceDance pair in from pair in allIceDanceElements
                                             where pair.Abbreviation.Equals(TRANSITION, StringComparison.InvariantCulture) || pair.Abbreviation.Equals("ExEl".ToUpper(CultureInfo.InvariantCulture), StringComparison.InvariantCulture)
                                             select pair)
            {
                temp.Remove(pair.Abbreviation);
            }

            // Leftovers point to elements that no branch handled, such as types without a case.
            // They are only logged; the DTOs built so far are still returned.
            if (temp.Count > 0)
            {
                LoggingWrapper.Error("Elements remaining " + string.Join(", ", temp));
            }

            return dtoList;
        }
    }
}
