/*
 * Builds the element groups that a singles segment offers for scoring, taking its entries from the
 * cached element catalogue. Entries are first split by skating element type: jumps, spins, step
 * sequences and choreographic elements. Each type is then split again by a base name with error
 * marks, level or revolutions stripped, and each such name yields one ElementGroupDto with its
 * element list, option list and sort code. A separate list of abbreviations is crossed off as
 * entries are placed, and whatever remains at the end is logged as an error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using DradeZa.FigureSkating.Scoring.ServiceContracts;

namespace MelbeVex.ScoringInterface.Helpers;

public partial class ElementGroupCreator : IElementGroupCreator
{
    /// <summary>
    /// Returns a new list on each call, empty when the catalogue has no singles entries. Entries
    /// whose type is none of the four handled cases are grouped but skipped by the switch, so their
    /// abbreviations stay in the bookkeeping list and end up in the error log.
    /// </summary>
    public IList<ElementGroupDto> GetElementGroupsSingles(Segment segment)
    {
        List<ElementGroupDto> lstElementGroups = new List<ElementGroupDto>();
        // Only catalogue entries whose group flags include Singles are considered, so every group
        // below is drawn from this filtered list.
        List<ElementSinglePair> singlesPairInApp = ElementCache.GetSinglesPairsElements().Where(singles => singles.Group.HasFlag(ElementGroup.Singles)).ToList();
        // Bookkeeping copy of every abbreviation. List.Remove drops only the first equal value, so
        // an abbreviation listed twice needs two removals to vanish. Either way, a removal changes
        // only this list and never what goes into a group.
        List<string> elementsInApp = new List<string>(singlesPairInApp.Select(single => single.Abbreviation));

        // Entries whose uppercased abbreviation starts with KP are only crossed off and never made
        // into groups here. Each removal is by value, so the ordering applied does not change the
        // resulting list.
        foreach (ElementSinglePair keyPointElement in singlesPairInApp.Where(pair => pair.Abbreviation.ToUpper(CultureInfo.InvariantCulture).StartsWith("KP", StringComparison.InvariantCulture)).OrderBy(dance => dance.Abbreviation.Length).ThenBy(dance => dance.Abbreviation))
        {
            elementsInApp.Remove(keyPointElement.Abbreviation);
        }
        
        // Enumerable.GroupBy yields keys in the order they first appear, so groups come out in
        // catalogue order of each type's first entry.
        foreach (IGrouping<SkatingElementType, ElementSinglePair> singlesGrouping in singlesPairInApp.GroupBy(single => TypeFinder.GetSkatingElementType(single.Abbreviation)))
        {
            switch (singlesGrouping.Key)
            {
                case SkatingElementType.Jump:
                    List<ElementOptionDefinitionDto> optionDefinitionDtoList = new List<ElementOptionDefinitionDto>();
                    List<ElementSinglePair> elementSinglePairsSwitchCase = singlesGrouping.Select(single => single).ToList();
                    // The first combination-flag entry becomes an option, not an element. Because
                    // optionDefinitionDtoList is built once per jump grouping, that option is
                    // appended to every jump group made in the loop below.
                    ElementSinglePair comboElement = elementSinglePairsSwitchCase.FirstOrDefault(single => single.Abbreviation.IsCombinationFlag());
                    
                    if (comboElement is not null)
                    {
                        optionDefinitionDtoList.Add(new ElementOptionDefinitionDto { Code = comboElement.Abbreviation, Description = GetErrorName(comboElement.Abbreviation, CategoryGroup.None) });
                        elementSinglePairsSwitchCase.Remove(comboElement);
                        elementsInApp.Remove(comboElement.Abbreviation);
                    }

                    ElementSinglePair sequenceElement = elementSinglePairsSwitchCase.FirstOrDefault(single => single.Abbreviation.IsSequenceFlag());
                    
                    if (sequenceElement is not null)
                    {
                        optionDefinitionDtoList.Add(new ElementOptionDefinitionDto { Code = sequenceElement.Abbreviation, Description = GetErrorName(sequenceElement.Abbreviation, CategoryGroup.None) });
                        elementSinglePairsSwitchCase.Remove(sequenceElement);
                        elementsInApp.Remove(sequenceElement.Abbreviation);
                    }
                    
                    // The repetition-flag entry is removed from both lists but, unlike combo and
                    // sequence, no option is created for it.
                    ElementSinglePair repetitionElement = elementSinglePairsSwitchCase.FirstOrDefault(single => single.Abbreviation.IsRepetitionFlag());
                    if (repetitionElement is not null)
                    {
                        elementSinglePairsSwitchCase.Remove(repetitionElement);
                        elementsInApp.Remove(repetitionElement.Abbreviation);
                    }
                    // The key strips error marks first and then revolutions, so entries that
                    // differ only in those parts share a single jump group.
                    foreach (var revolutionSingles in elementSinglePairsSwitchCase.GroupBy(single => NameFinder.GetNameWithoutRevolution(NameFinder.RemoveErrorMarks(single.Abbreviation))))
                    {
                        // Sorting by abbreviation length means the next line picks the shortest
                        // no-value entry. If none exists the pick is null, and Sort is then set to
                        // null further down.
                        var elementSinglesNoErrorsNoRotation = revolutionSingles.Select(single => single).OrderBy(single => single.Abbreviation.Length).ToList();
                        var noValueElementSingle = elementSinglesNoErrorsNoRotation.FirstOrDefault(single => TypeFinder.IsNoValueElement(single));
                        
                        ElementGroupDto elementGroupDtoJumps = GetElementGroupDtoSingles(noValueElementSingle);
                        // Inside this case the comparison is always true.
                        SetNoneVerificationOptions(segment, singlesGrouping.Key == SkatingElementType.Jump);
                        elementGroupDtoJumps.ElementGroupType = ElementGroupType.Jumps;
                        // SetJumpOptions runs for each entry just before _elementOptionDefinitions
                        // is read, so the suffix test depends on that call. Entries ending in any
                        // listed suffix are dropped from the elements but still crossed off. The
                        // side effects run only when ToList forces the query.
                        elementGroupDtoJumps.ElementList = elementSinglesNoErrorsNoRotation.Where(single =>
                        {
                            SetJumpOptions(single.Abbreviation);
                            if (!_elementOptionDefinitions.Any(option => single.Abbreviation.EndsWith(option, StringComparison.InvariantCulture)))
                            {
                                return true;
                            }
                            elementsInApp.Remove(single.Abbreviation);
                            return false;
                        }).Select((Func<ElementSinglePair, ElementDefinitionDto>)(single =>
                                {
                                    elementsInApp.Remove(single.Abbreviation);
                                    return GetElementWithRevolution(single);
                                })).OrderBy(single => single.Level).ToList();
                        
                        
                        // A fresh option list is fetched per group, so removing "b" or appending
                        // combo options affects only this group.
                        List<ElementOptionDefinitionDto> optionDefinitionDtoListTemp = GetOptionList(elementGroupDtoJumps.CategoryGroup);
                        // The rule is created per jump group, read for one flag and disposed
                        // straight away. Nothing else in this method uses it afterwards.
                        ICategoryRule rule = CategoryRuleFactory.FindRuleFrom(segment.ParentCategory);
                        bool showBonusOption = rule.GetShowBonusOption();
                        CategoryRuleFactory.Dispose(rule);
                        if (!showBonusOption)
                        {
                            // If no "b" option exists, bOption is null and the Remove below
                            // returns false without changing the list.
                            var bOption = optionDefinitionDtoListTemp.FirstOrDefault(dto => string.Equals(dto.Code, "b", StringComparison.InvariantCulture));
                            optionDefinitionDtoListTemp.Remove(bOption);
                        }
                        
                        optionDefinitionDtoListTemp.AddRange(optionDefinitionDtoList);
                        // OrderBy is stable, so options with the same sort order keep their list
                        // order, with the combo and sequence options after the category options.
                        elementGroupDtoJumps.OptionList = optionDefinitionDtoListTemp.OrderBy(dto => GetJumpOptionSortOrderFor(dto.Code)).ToList();
                        elementGroupDtoJumps.Sort = noValueElementSingle?.SortCode;
                        lstElementGroups.Add(elementGroupDtoJumps);
                    }
                    break;
                case SkatingElementType.Spin:
                    // The key strips error marks and level, then applies RemoveSpinFAndC. Spin
                    // variants that differ only in those parts therefore share one group.
                    foreach (var spinSingles in singlesGrouping.GroupBy(single => RemoveSpinFAndC(NameFinder.GetNameWithoutErrorMarksAndLevel(single.Abbreviation))))
                    {
                        var elementSinglesNoErrorsNoRotation = spinSingles.Select(single => single).OrderBy(single => single.Abbreviation.Length).ToList();
                        var noValueElementSingle = elementSinglesNoErrorsNoRotation.FirstOrDefault(single => TypeFinder.IsNoValueElement(single));
                        ElementGroupDto elementGroupDtoSpins = GetElementGroupDtoSingles(noValueElementSingle);
                        SetNoneVerificationOptions(segment);
                        // The comparison is on the uppercased key, so "fsp" counts as "FSP" and
                        // gives Spins. Any other key gives ChoreoSpin.
                        elementGroupDtoSpins.ElementGroupType = spinSingles.Key.ToUpper(CultureInfo.InvariantCulture) is "SP" or "FSP"
                            ? ElementGroupType.Spins
                            : ElementGroupType.ChoreoSpin;
                        // Same suffix filter as for jumps, but using SetSpinOptions. The elements
                        // keep the abbreviation-length order and are not re-sorted by Level.
                        elementGroupDtoSpins.ElementList = elementSinglesNoErrorsNoRotation.Where(single =>
                        {
                            SetSpinOptions(single.Abbreviation);
                            if (!_elementOptionDefinitions.Any(option => single.Abbreviation.EndsWith(option, StringComparison.InvariantCulture)))
                            {
                                return true;
                            }
                            elementsInApp.Remove(single.Abbreviation);
                            return false;
                        }).Select((Func<ElementSinglePair, ElementDefinitionDto>)(single =>
                                {
                                    elementsInApp.Remove(single.Abbreviation);
                                    return GetElementWithLevel(single);
                                })
                        ).ToList();
                        elementGroupDtoSpins.OptionList = GetOptionList(elementGroupDtoSpins.CategoryGroup);
                        elementGroupDtoSpins.Sort = noValueElementSingle?.SortCode;
                        lstElementGroups.Add(elementGroupDtoSpins);
                    }
                    break;
                case SkatingElementType.StepSequence:
                {
                    foreach (var stepSequenceSingles in singlesGrouping.GroupBy(single => NameFinder.GetNameWithoutErrorMarksAndLevel(single.Abbreviation)))
                    {
                        // No length ordering here, so the no-value entry chosen on the next line
                        // is the first one in catalogue order.
                        var elementSinglesNoErrorsNoRotation = stepSequenceSingles.Select(single => single).ToList();
                        var noValueElementSingle = elementSinglesNoErrorsNoRotation.FirstOrDefault(single => TypeFinder.IsNoValueElement(single));
                        ElementGroupDto elementGroupDtoStepSequence = GetElementGroupDtoSingles(noValueElementSingle);
                        SetNoneVerificationOptions(segment);
                        // Only a key equal to "ST" after uppercasing gets Spins; every other step
                        // key gets ChoreoSequences.
                        elementGroupDtoStepSequence.ElementGroupType = stepSequenceSingles.Key.ToUpper(CultureInfo.InvariantCulture) == "ST" ? 
                            ElementGroupType.Spins : ElementGroupType.ChoreoSequences;
                        // No option-suffix filter applies to step sequences, so every entry in the
                        // group becomes an element and is crossed off.
                        elementGroupDtoStepSequence.ElementList = elementSinglesNoErrorsNoRotation.Select(single =>
                        {
                            elementsInApp.Remove(single.Abbreviation);
                            return GetElementWithLevel(single);
                        }).OrderBy(single => single.Level).ToList();
                        elementGroupDtoStepSequence.OptionList = GetOptionList(elementGroupDtoStepSequence.CategoryGroup);
                        elementGroupDtoStepSequence.Sort = noValueElementSingle?.SortCode;
                        lstElementGroups.Add(elementGroupDtoStepSequence);
                    }
                    break;
                }
                case SkatingElementType.ChoreographicElement:
                {
                    // Same pattern as step sequences, except the group type is always
                    // ChoreoSequences.
                    foreach (var choreoSequenceSingles in singlesGrouping.GroupBy(single => NameFinder.GetNameWithoutErrorMarksAndLevel(single.Abbreviation)))
                    {
                        var elementSinglesNoErrorsNoRotation = choreoSequenceSingles.Select(single => single).ToList();
                        var noValueElementSingle = elementSinglesNoErrorsNoRotation.FirstOrDefault(single => TypeFinder.IsNoValueElement(single));
                        ElementGroupDto elementGroupDtoChoreoSequence = GetElementGroupDtoSingles(noValueElementSingle);
                        SetNoneVerificationOptions(segment);
                        elementGroupDtoChoreoSequence.ElementGroupType = ElementGroupType.ChoreoSequences;
                        elementGroupDtoChoreoSequence.ElementList = elementSinglesNoErrorsNoRotation.Select(single =>
                        {
                            elementsInApp.Remove(single.Abbreviation);
                            return GetElementWithLevel(single);
                        }).OrderBy(single => single.Level).ToList();
                        elementGroupDtoChoreoSequence.OptionList = GetOptionList(elementGroupDtoChoreoSequence.CategoryGroup);
                        elementGroupDtoChoreoSequence.Sort = noValueElementSingle?.SortCode;
                        lstElementGroups.Add(elementGroupDtoChoreoSequence);
                    }
                    break;
                }
            }
        }

        // Exact, case-sensitive match on TO_BE_CLARIFIED. The entry is only crossed off, so it is
        // neither grouped nor reported as left over.
        ElementSinglePair? toBeClarifiedSinglePair = singlesPairInApp.FirstOrDefault(single => single.Abbreviation.Equals(TO_BE_CLARIFIED, StringComparison.InvariantCulture));
        if (toBeClarifiedSinglePair is not null)
        {
            elementsInApp.Remove(toBeClarifiedSinglePair.Abbreviation);
        }

        // Leftovers are logged and not thrown, so the groups built so far are still returned.
        if (elementsInApp.Count > 0)
        {
   
            LoggingWrapper.Error($"Elements remaining {string.Join(", ", elementsInApp)}");
        }

        return lstElementGroups;
    }
}
