/*
 * Builds the element groups offered for solo ice dance scoring in a segment. Solo dance elements
 * from the element cache are bucketed three ways: by skating element type, then by base name with
 * error marks and level stripped, then by element group flags. Each bucket becomes one
 * ElementGroupDto with category levels, segment types, a level-ordered element list, options and a
 * sort code. A working list of all abbreviations shrinks as elements are placed or deliberately
 * skipped, and anything left at the end is logged as an error. The shared
 * _elementOptionDefinitions collection is both read and extended inside the loop, so the order in
 * which types are handled can change which elements are filtered out.
 */
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Performance;
using DradeZa.FigureSkating.Scoring.ServiceContracts;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
 
namespace MelbeVex.ScoringInterface.Helpers
{
    using MelbeVex.Infrastructure.DomainModel.Competition;
 
    public partial class ElementGroupCreator : IElementGroupCreator
    {
        /// <summary>
        /// Get all ice dance solo dances
        /// </summary>
        /// <returns>element group list</returns>
        public IList<ElementGroupDto> GetElementGroupsSoloIceDance(Segment segment)
        {
            var elementList = new List<ElementGroupDto>();
            // Keeps only elements whose Group carries at least one of the four solo dance flags; a
            // Group with several flags still matches once.
            var elements = ElementCache.GetSoloIceDanceElements().Where(dance => dance.Group.HasFlag(ElementGroup.SoloPatternDanceWithKeyPoint) || dance.Group.HasFlag(ElementGroup.SoloPatternDanceWithoutKeyPoint) ||
                dance.Group.HasFlag(ElementGroup.SoloRhythmDance) || dance.Group.HasFlag(ElementGroup.SoloFreeDance)).ToList();
            // Working list of abbreviations, used only to detect elements that none of the
            // branches below accounted for.
            var temp = new List<string>(elements.Select(dance => dance.Abbreviation));
            // Key point elements (abbreviation starting with "KP", in any case) never get a group
            // of their own, so they are struck from the working list up front; the ordering has no
            // effect on the removal.
            foreach (var pair in elements.Where(pair => pair.Abbreviation.ToUpper(CultureInfo.InvariantCulture).StartsWith("KP", System.StringComparison.InvariantCulture)).OrderBy(dance => dance.Abbreviation.Length).ThenBy(dance => dance.Abbreviation))
            {
                temp.Remove(pair.Abbreviation);
            }
 
            // Falls back to Season.None when the event has no competition setting; the season
            // picks which pattern dances count as senior or junior.
            var season = segment.ParentCategory.ParentEvent.CompetitionSetting?.Season ?? Season.None;
            // Types not listed in the switch fall through to default and produce no group, so
            // their abbreviations stay in the working list and get logged.
            foreach (var grouping in elements.GroupBy(dance => TypeFinder.GetSkatingElementType(dance.Abbreviation)))
            {
                switch (grouping.Key)
                {
                    case SkatingElementType.Lift:
                    case SkatingElementType.StepSequence:
                    case SkatingElementType.Twizzle:
                    case SkatingElementType.Spin:
                    case SkatingElementType.ChoreographicElement:
                        {
                            // Bucketing by stripped name puts every level and error-mark variant
                            // of one element together, for example a base abbreviation and its
                            // leveled forms.
                            foreach (var dances in grouping.GroupBy(dance => NameFinder.GetNameWithoutErrorMarksAndLevel(dance.Abbreviation)))
                            {
                                // Sorting by abbreviation length before grouping makes the
                                // shortest variant come first in each group. The groups then
                                // follow the order of their shortest members.
                                var dancesByGroup = dances.Select(dance => dance).OrderBy(dance => dance.Abbreviation.Length).GroupBy(dance => dance.Group).ToList();
                                // Segment types come from all group flags found for this name, so
                                // every group of the same name receives the same segment type
                                // list.
                                var segmentTypes = GetSoloIceDanceSegmentTypes(dancesByGroup.Select(dances => dances.Key));
                                foreach (var group in dancesByGroup)
                                {
                                    // The no-value variant represents the group. It can be null if
                                    // the group has none, and the null then flows into the lookups
                                    // below.
                                    var noValueElement = group.FirstOrDefault(dance => TypeFinder.IsNoValueElement(dance));
                                    var categoryLevels = new List<CategoryLevel>();
                                    // For "PST", category levels depend on the season's pattern
                                    // dance lists. Unlike the None branch, a PST group found in
                                    // neither list is still added, with no category levels.
                                    if (string.Equals(dances.Key.ToUpper(CultureInfo.InvariantCulture), "PST", System.StringComparison.InvariantCulture))
                                    {
                                        var seniorDance = GetSeniorPatternDanceFor(season).ToList();
                                        seniorDance.AddRange(GetSeniorPatternDanceTypeStepSequenceFor(season));
                                        var juniorDance = GetJuniorPatternDanceFor(season);
                                        var isSeniorDance = seniorDance.Contains(noValueElement?.Abbreviation);
                                        var isJuniorDance = juniorDance.Contains(noValueElement?.Abbreviation);
                                        if (isSeniorDance)
                                        {
                                            categoryLevels.Add(CategoryLevel.Senior);
                                        }
 
                                        if (isJuniorDance)
                                        {
                                            categoryLevels.Add(CategoryLevel.Junior);
                                        }
                                    }
                                    else
                                    {
                                        // Any other element name is offered to both Senior and
                                        // Junior.
                                        categoryLevels.Add(CategoryLevel.Senior);
                                        categoryLevels.Add(CategoryLevel.Junior);
                                    }
 
                                    var elementGroupDto = GetElementGroupDtoSoloIceDance(noValueElement, categoryLevels);
                                    SetNoneVerificationOptions(segment, false);
                                    // A dto whose Shortname already equals this representative's
                                    // abbreviation means the group is a duplicate. Its
                                    // abbreviations are marked as handled and no second dto is
                                    // added; the dto built just above is discarded.
                                    if (elementList.Count(dto => string.Equals(dto.Shortname, noValueElement?.Abbreviation, System.StringComparison.InvariantCulture)) > 0)
                                    {
                                        foreach (var dance in group)
                                        {
                                            temp.Remove(dance.Abbreviation);
                                        }
 
                                        continue;
                                    }
 
                                    elementGroupDto.SegmentTypes = segmentTypes.ToList();
                                    // Names "COLI" and "LI", compared case-insensitively, are
                                    // linear/circular; every other name in this branch is
                                    // pattern/creative.
                                    elementGroupDto.ElementGroupType = string.Equals(dances.Key.ToUpper(CultureInfo.InvariantCulture), "COLI", System.StringComparison.InvariantCulture) || string.Equals(dances.Key.ToUpper(CultureInfo.InvariantCulture), "LI", System.StringComparison.InvariantCulture) ? ElementGroupType.LinearCirular : ElementGroupType.PatternCreative;
                                    // The Where and Select lambdas run only when ToList
                                    // enumerates, so the working-list removals happen at that
                                    // point. SetLiftOptions runs for each element before its
                                    // suffix test.
                                    elementGroupDto.ElementList = group.Where(dance => {
                                        SetLiftOptions(dance.Abbreviation);
                                        // An element whose abbreviation ends with any registered
                                        // option suffix is an option variant, not a selectable
                                        // level. It is left out of the list but still counts as
                                        // handled.
                                        if (!_elementOptionDefinitions.Any(option => dance.Abbreviation.EndsWith(option, System.StringComparison.InvariantCulture)))
                                        {
                                            return true;
                                        }
 
                                        temp.Remove(dance.Abbreviation);
                                        return false;
 
                                    }).Select(dance =>
                                    {
                                        temp.Remove(dance.Abbreviation);
                                        // Elements kept in the list are marked handled and
                                        // converted; the final list is ordered by Level.
                                        return GetElementWithLevel(dance, false);
                                    }).OrderBy(dance => dance.Level).ToList();
                                    elementGroupDto.OptionList = GetOptionList(elementGroupDto.CategoryGroup);
                                    elementGroupDto.Sort = noValueElement?.SortCode;
                                    elementList.Add(elementGroupDto);
                                }
                            }
 
                            break;
                        }
 
                    case SkatingElementType.None:
                        {
                            foreach (var dances in grouping.GroupBy(dance => NameFinder.GetNameWithoutErrorMarksAndLevel(dance.Abbreviation)))
                            {
                                // Transitions, "EXEL" and key point names are skipped here;
                                // transitions and "EXEL" are struck from the working list after
                                // the loop, and key points at the start.
                                if (string.Equals(dances.Key, TRANSITION, System.StringComparison.InvariantCulture) || string.Equals(dances.Key, "ExEl".ToUpper(CultureInfo.InvariantCulture), System.StringComparison.InvariantCulture) || dances.Key.ToUpper(CultureInfo.InvariantCulture).StartsWith("KP", System.StringComparison.InvariantCulture))
                                {
                                    continue;
                                }
 
                                var dancesByGroup = dances.Select(dance => dance).OrderBy(dance => dance.Abbreviation.Length).GroupBy(dance => dance.Group).ToList();
                                var segmentTypes = GetSoloIceDanceSegmentTypes(dancesByGroup.Select(dances => dances.Key));
                                foreach (var group in dancesByGroup)
                                {
                                    var noValueElement = group.FirstOrDefault(dance => TypeFinder.IsNoValueElement(dance));
                                    // Both season lists are consulted for every element name in
                                    // this branch, so category levels reflect only membership in
                                    // those lists.
                                    var seniorDance = GetSeniorPatternDanceFor(season).ToList();
                                    seniorDance.AddRange(GetSeniorPatternDanceTypeStepSequenceFor(season));
                                    var juniorDance = GetJuniorPatternDanceFor(season);
                                    var isSeniorDance = seniorDance.Contains(noValueElement?.Abbreviation);
                                    var isJuniorDance = juniorDance.Contains(noValueElement?.Abbreviation);
                                    var categoryLevels = new List<CategoryLevel>();
                                    if (isSeniorDance)
                                    {
                                        categoryLevels.Add(CategoryLevel.Senior);
                                    }
 
                                    if (isJuniorDance)
                                    {
                                        categoryLevels.Add(CategoryLevel.Junior);
                                    }
 
                                    // A name absent from both lists is not offered for this
                                    // season. Its abbreviations count as handled so they are not
                                    // logged.
                                    if (!isSeniorDance && !isJuniorDance)
                                    {
                                        foreach (var dance in group)
                                        {
                                            temp.Remove(dance.Abbreviation);
                                        }
 
                                        continue;
                                    }
 
                                    var elementGroupDto = GetElementGroupDtoSoloIceDance(noValueElement, categoryLevels);
                                    SetNoneVerificationOptions(segment, false);
                                    if (elementList.Count(dto => string.Equals(dto.Shortname, noValueElement?.Abbreviation, System.StringComparison.InvariantCulture)) > 0)
                                    {
                                        foreach (var dance in group)
                                        {
                                            temp.Remove(dance.Abbreviation);
                                        }
 
                                        continue;
                                    }
 
                                    elementGroupDto.SegmentTypes = segmentTypes.ToList();
                                    elementGroupDto.ElementGroupType = ElementGroupType.PatternCreative;
                                    elementGroupDto.ElementList = group.Select(dance =>
                                    {
                                        // These suffixes are added to the shared option collection
                                        // once per element. They stay there and take part in the
                                        // suffix test of any Lift, StepSequence, Twizzle, Spin or
                                        // ChoreographicElement grouping handled after this one.
                                        _elementOptionDefinitions.Add("ExEl".ToUpper(CultureInfo.InvariantCulture));
                                        _elementOptionDefinitions.Add('<'.ToString(CultureInfo.InvariantCulture));
                                        _elementOptionDefinitions.Add("<<");
                                        temp.Remove(dance.Abbreviation);
                                        return GetElementWithLevel(dance, false);
                                    }).OrderBy(dance => dance.Level).ToList();
                                    elementGroupDto.OptionList = GetOptionList(elementGroupDto.CategoryGroup);
                                    elementGroupDto.Sort = noValueElement?.SortCode;
                                    elementList.Add(elementGroupDto);
                                }
                            }
 
                            break;
                        }

                    // Other element types are ignored and produce no group.
                    default:
                        {
                            break;
                        }
                }
            }
 
            // Only exact TRANSITION and "EXEL" abbreviations are removed here; variants with other
            // suffixes remain unless a branch above handled them.
            foreach (var pair in elements.Where(pair => pair.Abbreviation.Equals(TRANSITION, System.StringComparison.InvariantCulture) || pair.Abbreviation.Equals("ExEl".ToUpper(CultureInfo.InvariantCulture), System.StringComparison.InvariantCulture)))
            {
                temp.Remove(pair.Abbreviation);
            }
 
            // Leftovers are elements of an unhandled type, or ones no branch accounted for. They
            // are reported but do not stop the result from being returned.
            if (temp.Count > 0)
            {
                LoggingWrapper.Error("Elements remaining " + string.Join(", ", temp));
            }
 
            return elementList;
        }
    }
}
