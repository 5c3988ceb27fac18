/*
 * Builds the pairs element groups for a segment from the cached singles/pairs elements that carry
 * the Pairs group flag. Elements are bucketed by skating element type and then by a base name, and
 * each bucket becomes one ElementGroupDto with a sorted element list, an option list and a sort
 * code. A running list of abbreviations is struck off as elements are placed, and whatever is left
 * is logged as an error. Option filtering relies on instance state (_elementOptionDefinitions)
 * that the Set...Options calls fill before each per-element suffix check, so those calls must stay
 * ahead of the check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DradeZa.FigureSkating.Scoring.ServiceContracts;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using System.Globalization;

#nullable enable
namespace MelbeVex.ScoringInterface.Helpers
{
  public partial class ElementGroupCreator : IElementGroupCreator
  {
    /// <summary>
    /// Returns the groups in the order the type groups and name groups are first met in the cache,
    /// and appends a synthetic 4ATh entry to the ATh group when one exists.
    /// </summary>
    public IList<ElementGroupDto> GetElementGroupsPairs(Segment segment)
    {
      List<ElementGroupDto> elementGroupDtoList = new List<ElementGroupDto>();
      // Only elements whose Group flags include ElementGroup.Pairs take part, so an element
      // flagged for several groups can appear here as well as elsewhere.
      List<ElementSinglePair> pairsElements = ElementCache.GetSinglesPairsElements().Where<ElementSinglePair>((Func<ElementSinglePair, bool>) (pair => pair.Group.HasFlag((Enum) ElementGroup.Pairs))).ToList<ElementSinglePair>();
      // Tracking list of every abbreviation still unplaced. List.Remove drops only the first
      // match, so an abbreviation present twice in the cache needs two removals before it stops
      // being reported.
      List<string> temp = new List<string>(pairsElements.Select<ElementSinglePair, string>((Func<ElementSinglePair, string>) (pair => pair.Abbreviation)));
      // Abbreviations beginning with KP, compared in upper case under the invariant culture, are
      // struck off without forming any group.
      foreach (ElementSinglePair keyPointElement in pairsElements.Where<ElementSinglePair>((Func<ElementSinglePair, bool>) (pair => pair.Abbreviation.ToUpper(CultureInfo.InvariantCulture).StartsWith("KP", StringComparison.InvariantCulture))).OrderBy<ElementSinglePair, int>((Func<ElementSinglePair, int>) (dance => dance.Abbreviation.Length)).ThenBy<ElementSinglePair, string>((Func<ElementSinglePair, string>) (dance => dance.Abbreviation)))
        temp.Remove(keyPointElement.Abbreviation);
      // The type is derived from the abbreviation text alone, so two elements with the same
      // abbreviation always land in the same type group.
      foreach (IGrouping<SkatingElementType, ElementSinglePair> elementTypeGroup in pairsElements.GroupBy<ElementSinglePair, SkatingElementType>((Func<ElementSinglePair, SkatingElementType>) (pair => TypeFinder.GetSkatingElementType(pair.Abbreviation))))
      {
        List<ElementOptionDefinitionDto> pairOptionDefinitionList;
        List<ElementSinglePair> jumpsAndThrows;
        ElementSinglePair comboElement;
        ElementSinglePair sequenceElement;
        ElementSinglePair repetitionElement;
        switch (elementTypeGroup.Key)
        {
          case SkatingElementType.Throw:
          case SkatingElementType.Jump:
            pairOptionDefinitionList = new List<ElementOptionDefinitionDto>();
            // A copy of the group, so the flag entries below can be removed without touching
            // pairsElements.
            jumpsAndThrows = ((IEnumerable<ElementSinglePair>) elementTypeGroup).Select<ElementSinglePair, ElementSinglePair>((Func<ElementSinglePair, ElementSinglePair>) (pair => pair)).ToList<ElementSinglePair>();
            // The combination, sequence and repetition flag entries are taken out of the copy so
            // they never become name groups. Combination and sequence entries are turned into
            // options instead.
            comboElement = jumpsAndThrows.FirstOrDefault<ElementSinglePair>((Func<ElementSinglePair, bool>) (pair => pair.Abbreviation.IsCombinationFlag()));
            if (comboElement != null)
            {
              // This option list is built once per Throw or Jump type group and is appended to
              // every name group produced in that type group.
              pairOptionDefinitionList.Add(new ElementOptionDefinitionDto()
              {
                Code = comboElement.Abbreviation,
                Description = this.GetErrorName(comboElement.Abbreviation, CategoryGroup.Pair)
              });
              jumpsAndThrows.Remove(comboElement);
              temp.Remove(comboElement.Abbreviation);
            }
            // Like the combination entry above, only the first matching sequence entry is taken.
            // Any further matches stay in the copy and are grouped by name like ordinary elements.
            sequenceElement = jumpsAndThrows.FirstOrDefault<ElementSinglePair>((Func<ElementSinglePair, bool>) (pair => pair.Abbreviation.IsSequenceFlag()));
            if (sequenceElement != null)
            {
              pairOptionDefinitionList.Add(new ElementOptionDefinitionDto()
              {
                Code = sequenceElement.Abbreviation,
                Description = this.GetErrorName(sequenceElement.Abbreviation, CategoryGroup.Pair)
              });
              jumpsAndThrows.Remove(sequenceElement);
              temp.Remove(sequenceElement.Abbreviation);
            }
            // The repetition entry is only struck off the tracking list. It gives no option and no
            // element.
            repetitionElement = jumpsAndThrows.FirstOrDefault<ElementSinglePair>((Func<ElementSinglePair, bool>) (pair => pair.Abbreviation.IsRepetitionFlag()));
            if (repetitionElement != null)
            {
              jumpsAndThrows.Remove(repetitionElement);
              temp.Remove(repetitionElement.Abbreviation);
            }
            // Elements are grouped by name with error marks and revolution count removed, so
            // entries for the same element at different revolution counts share one group.
            foreach (IGrouping<string, ElementSinglePair> nameGroup in jumpsAndThrows.GroupBy<ElementSinglePair, string>((Func<ElementSinglePair, string>) (pair => NameFinder.GetNameWithoutRevolution(NameFinder.RemoveErrorMarks(pair.Abbreviation)))))
            {
              // Ordering by abbreviation length makes FirstOrDefault below pick the shortest
              // no-value element when a group has more than one.
              List<ElementSinglePair> nameGroupElements = nameGroup.Select<ElementSinglePair, ElementSinglePair>((Func<ElementSinglePair, ElementSinglePair>) (pair => pair)).OrderBy<ElementSinglePair, int>((Func<ElementSinglePair, int>) (single => single.Abbreviation.Length)).ToList<ElementSinglePair>();
              ElementSinglePair noValueElement = nameGroupElements.FirstOrDefault<ElementSinglePair>((Func<ElementSinglePair, bool>) (pair => TypeFinder.IsNoValueElement(pair)));
              // noValueElement is null when no member of the group satisfies IsNoValueElement, and
              // the null-conditional on Sort below then leaves Sort null.
              ElementGroupDto groupDtoPairs = this.GetElementGroupDtoPairs(noValueElement);
              // The flag passed on is true only for throws. The call comes before the element list
              // is built, which matters because the predicate below reads shared option state.
              this.SetNoneVerificationOptions(segment, elementTypeGroup.Key == SkatingElementType.Throw);
              groupDtoPairs.ElementGroupType = ElementGroupType.Combination_Technical;
              groupDtoPairs.ElementList = (IList<ElementDefinitionDto>) nameGroupElements.Where<ElementSinglePair>((Func<ElementSinglePair, bool>) (pair =>
              {
                // SetJumpOptions runs for each pair before the suffix check, so the option
                // suffixes tested are those set for this abbreviation. Moving the check ahead of
                // it would test stale options left by the previous element.
                this.SetJumpOptions(pair.Abbreviation);
                // An abbreviation ending in any option suffix is an option variant, not a base
                // element. It is struck off the tracking list and left out. Either branch strikes
                // the pair off, so every member of the group is accounted for.
                if (!this._elementOptionDefinitions.Any<string>((Func<string, bool>) (option => pair.Abbreviation.EndsWith(option, StringComparison.InvariantCulture))))
                  return true;
                temp.Remove(pair.Abbreviation);
                return false;
              })).Select<ElementSinglePair, ElementDefinitionDto>((Func<ElementSinglePair, ElementDefinitionDto>) (pair =>
              {
                temp.Remove(pair.Abbreviation);
                return this.GetElementWithRevolution(pair);
              })).OrderBy<ElementDefinitionDto, int>((Func<ElementDefinitionDto, int>) (pair => pair.Level)).ToList<ElementDefinitionDto>();
              List<ElementOptionDefinitionDto> groupOptionList = this.GetOptionList(groupDtoPairs.CategoryGroup);
              groupOptionList.AddRange((IEnumerable<ElementOptionDefinitionDto>) pairOptionDefinitionList);
              // OrderBy is stable, so options with the same sort order keep the
              // general-options-first order of the list above.
              groupDtoPairs.OptionList = (IList<ElementOptionDefinitionDto>) groupOptionList.OrderBy<ElementOptionDefinitionDto, int>((Func<ElementOptionDefinitionDto, int>) (dto => ElementGroupCreator.GetJumpOptionSortOrderFor(dto.Code))).ToList<ElementOptionDefinitionDto>();
              groupDtoPairs.Sort = noValueElement?.SortCode;
              elementGroupDtoList.Add(groupDtoPairs);
            }
            continue;
          case SkatingElementType.Spin:
          case SkatingElementType.PairSpin:
            // Spin names are reduced further by RemoveSpinFAndC, so variants that differ only in
            // what that call strips share a group.
            foreach (IGrouping<string, ElementSinglePair> nameGroup in ((IEnumerable<ElementSinglePair>) elementTypeGroup).GroupBy<ElementSinglePair, string>((Func<ElementSinglePair, string>) (pair => RemoveSpinFAndC(NameFinder.GetNameWithoutErrorMarksAndLevel(pair.Abbreviation)))))
            {
              List<ElementSinglePair> nameGroupElements = nameGroup.Select<ElementSinglePair, ElementSinglePair>((Func<ElementSinglePair, ElementSinglePair>) (pair => pair)).OrderBy<ElementSinglePair, int>((Func<ElementSinglePair, int>) (pair => pair.Abbreviation.Length)).ToList<ElementSinglePair>();
              ElementSinglePair noValueElement = nameGroupElements.FirstOrDefault<ElementSinglePair>((Func<ElementSinglePair, bool>) (pair => TypeFinder.IsNoValueElement(pair)));
              ElementGroupDto groupDtoPairs = this.GetElementGroupDtoPairs(noValueElement);
              this.SetNoneVerificationOptions(segment, false);
              // Keys are compared in upper case, so a key written PCoSp matches PCOSP. PSP and
              // PCOSP give Pair_Spin, SP and FSP give Dance_Spin, and any other key gives
              // Combination_Spin.
              groupDtoPairs.ElementGroupType = string.Equals(nameGroup.Key.ToUpper(CultureInfo.InvariantCulture), "PSP", StringComparison.InvariantCulture) || string.Equals(nameGroup.Key.ToUpper(CultureInfo.InvariantCulture), "PCOSP", StringComparison.InvariantCulture) ? ElementGroupType.Pair_Spin : (string.Equals(nameGroup.Key.ToUpper(CultureInfo.InvariantCulture), "SP", StringComparison.InvariantCulture) || string.Equals(nameGroup.Key.ToUpper(CultureInfo.InvariantCulture), "FSP", StringComparison.InvariantCulture) ? ElementGroupType.Dance_Spin : ElementGroupType.Combination_Spin);
              groupDtoPairs.ElementList = (IList<ElementDefinitionDto>) nameGroupElements.Where<ElementSinglePair>((Func<ElementSinglePair, bool>) (pair =>
              {
                // Same set-then-check order as the jump branch, but using spin options.
                this.SetSpinOptions(pair.Abbreviation);
                if (!this._elementOptionDefinitions.Any<string>((Func<string, bool>) (option => pair.Abbreviation.EndsWith(option, StringComparison.InvariantCulture))))
                  return true;
                temp.Remove(pair.Abbreviation);
                return false;
              })).Select<ElementSinglePair, ElementDefinitionDto>((Func<ElementSinglePair, ElementDefinitionDto>) (pair =>
              {
                temp.Remove(pair.Abbreviation);
                return this.GetElementWithLevel(pair, false);
              })).OrderBy<ElementDefinitionDto, string>((Func<ElementDefinitionDto, string>) (pair => pair.Level.ToString((IFormatProvider) CultureInfo.InvariantCulture) + pair.Id)).ToList<ElementDefinitionDto>();
              groupDtoPairs.OptionList = this.GetOptionList(groupDtoPairs.CategoryGroup);
              groupDtoPairs.Sort = noValueElement?.SortCode;
              elementGroupDtoList.Add(groupDtoPairs);
            }
            continue;
          case SkatingElementType.StepSequence:
            // Step sequences are not ordered by length first, so the no-value element picked is
            // the first one in cache order.
            foreach (IGrouping<string, ElementSinglePair> nameGroup in elementTypeGroup.GroupBy<ElementSinglePair, string>((Func<ElementSinglePair, string>) (pair => NameFinder.GetNameWithoutErrorMarksAndLevel(pair.Abbreviation))))
            {
              List<ElementSinglePair> nameGroupElements = nameGroup.Select<ElementSinglePair, ElementSinglePair>((Func<ElementSinglePair, ElementSinglePair>) (pair => pair)).ToList<ElementSinglePair>();
              ElementSinglePair noValueElement = nameGroupElements.FirstOrDefault<ElementSinglePair>((Func<ElementSinglePair, bool>) (pair => TypeFinder.IsNoValueElement(pair)));
              ElementGroupDto groupDtoPairs = this.GetElementGroupDtoPairs(noValueElement);
              this.SetNoneVerificationOptions(segment, false);
              groupDtoPairs.ElementGroupType = ElementGroupType.Pair_Spin;
              // No option-suffix filter is applied here, so every element of the name group goes
              // into the list and is struck off.
              groupDtoPairs.ElementList = (IList<ElementDefinitionDto>) ((IEnumerable<ElementDefinitionDto>) nameGroupElements.Select<ElementSinglePair, ElementDefinitionDto>((Func<ElementSinglePair, ElementDefinitionDto>) (pair =>
              {
                temp.Remove(pair.Abbreviation);
                return this.GetElementWithLevel(pair, false);
              }))).OrderBy<ElementDefinitionDto, int>((Func<ElementDefinitionDto, int>) (pair => pair.Level)).ToList<ElementDefinitionDto>();
              groupDtoPairs.OptionList = this.GetOptionList(groupDtoPairs.CategoryGroup);
              groupDtoPairs.Sort = noValueElement?.SortCode;
              elementGroupDtoList.Add(groupDtoPairs);
            }
            continue;
          case SkatingElementType.TwistLift:
          case SkatingElementType.Lift:
          case SkatingElementType.DeathSpiral:
          case SkatingElementType.ChoreographicElement:
            foreach (IGrouping<string, ElementSinglePair> nameGroup in elementTypeGroup.GroupBy<ElementSinglePair, string>((Func<ElementSinglePair, string>) (pair => NameFinder.GetNameWithoutErrorMarksAndLevel(pair.Abbreviation))))
            {
              List<ElementSinglePair> nameGroupElements = nameGroup.Select<ElementSinglePair, ElementSinglePair>((Func<ElementSinglePair, ElementSinglePair>) (pair => pair)).OrderBy<ElementSinglePair, int>((Func<ElementSinglePair, int>) (pair => pair.Abbreviation.Length)).ToList<ElementSinglePair>();
              ElementSinglePair noValueElement = nameGroupElements.FirstOrDefault<ElementSinglePair>((Func<ElementSinglePair, bool>) (pair => TypeFinder.IsNoValueElement(pair)));
              ElementGroupDto groupDtoPairs = this.GetElementGroupDtoPairs(noValueElement);
              this.SetNoneVerificationOptions(segment, false);
              // Keys 5LI and ST, compared in upper case, give Dance_Spin. Every other lift, twist
              // lift, death spiral or choreographic key gives Pair_Spin.
              groupDtoPairs.ElementGroupType = string.Equals(nameGroup.Key.ToUpper(CultureInfo.InvariantCulture), "5LI", StringComparison.InvariantCulture) || string.Equals(nameGroup.Key.ToUpper(CultureInfo.InvariantCulture), "ST", StringComparison.InvariantCulture) ? ElementGroupType.Dance_Spin : ElementGroupType.Pair_Spin;
              groupDtoPairs.ElementList = (IList<ElementDefinitionDto>) nameGroupElements.Where<ElementSinglePair>((Func<ElementSinglePair, bool>) (pair =>
              {
                this.SetTwistLiftOptions(pair.Abbreviation);
                // For twist lifts the category rule is looked up, queried and disposed again for
                // each pair. When it allows the bonus option, "b" is added after
                // SetTwistLiftOptions, so abbreviations ending in b are filtered out as option
                // variants.
                if (elementTypeGroup.Key == SkatingElementType.TwistLift)
                {
                  ICategoryRule rule = CategoryRuleFactory.FindRuleFrom(segment.ParentCategory);
                  bool showBonusOption = rule.GetShowBonusOption();
                  CategoryRuleFactory.Dispose(rule);
                  if (showBonusOption)
                    this._elementOptionDefinitions.Add('b'.ToString((IFormatProvider) CultureInfo.InvariantCulture));
                }
                if (!this._elementOptionDefinitions.Any<string>((Func<string, bool>) (option => pair.Abbreviation.EndsWith(option, StringComparison.InvariantCulture))))
                  return true;
                temp.Remove(pair.Abbreviation);
                return false;
              })).Select<ElementSinglePair, ElementDefinitionDto>((Func<ElementSinglePair, ElementDefinitionDto>) (pair =>
              {
                temp.Remove(pair.Abbreviation);
                return this.GetElementWithLevel(pair, false);
              })).OrderBy<ElementDefinitionDto, int>((Func<ElementDefinitionDto, int>) (pair => pair.Level)).ToList<ElementDefinitionDto>();
              groupDtoPairs.OptionList = this.GetOptionList(groupDtoPairs.CategoryGroup);
              groupDtoPairs.Sort = noValueElement?.SortCode;
              elementGroupDtoList.Add(groupDtoPairs);
            }
            continue;
          // Elements of any other type are not grouped here. Unless removed by the KP pass, their
          // abbreviations stay in the tracking list and show up in the log below.
          default:
            continue;
        }
      }
      // The TO_BE_CLARIFIED entry gets no group, so it is struck off here to keep it out of the
      // leftover report.
      ElementSinglePair clarifiedPair = pairsElements.FirstOrDefault<ElementSinglePair>((Func<ElementSinglePair, bool>) (pair => pair.Abbreviation.Equals(TO_BE_CLARIFIED, StringComparison.InvariantCulture)));
      if (clarifiedPair != null)
        temp.Remove(clarifiedPair.Abbreviation);
      // Leftovers are only logged, and the method still returns the groups it built.
      if (temp.Count > 0)
        LoggingWrapper.Error("Elements remaining " + string.Join(", ", (IEnumerable<string>) temp));
      // Only a group whose Shortname is exactly ATh, with ordinal case, receives the extra entry.
      // Without one the list is returned unchanged.
      ElementGroupDto findThrow = elementGroupDtoList.FirstOrDefault<ElementGroupDto>((Func<ElementGroupDto, bool>) (dto => string.Equals(dto.Shortname, "ATh", StringComparison.InvariantCulture)));
      if (findThrow == null)
        return (IList<ElementGroupDto>) elementGroupDtoList;
      // The 4ATh entry takes its name from the element whose abbreviation equals the group's
      // Shortname, so both Name and UiText match that element's display name.
      ElementSinglePair throwAxelElement = pairsElements.FirstOrDefault<ElementSinglePair>((Func<ElementSinglePair, bool>) (pair => string.Equals(pair.Abbreviation, findThrow.Shortname, StringComparison.InvariantCulture)));
      string throwAxelName = this.GetNameFrom(throwAxelElement, false);
      // The entry is appended after the group's list was sorted by level, so it sits at the end
      // with level 4 and does not come from the cache.
      findThrow.ElementList.Add(new ElementDefinitionDto()
      {
        Id = "4ATh",
        Shortname = "4ATh",
        Level = 4,
        Name = throwAxelName,
        UiText = throwAxelName
      });
      return (IList<ElementGroupDto>) elementGroupDtoList;
    }
  }
}
