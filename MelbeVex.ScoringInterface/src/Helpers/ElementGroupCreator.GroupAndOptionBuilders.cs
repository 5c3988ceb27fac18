/*
 * Builds the element group DTOs and option DTOs for each skating discipline. The per-discipline
 * builders each create an ElementGroupDto with a fixed category group and category levels.
 * Singles, pairs and pattern dance also get preset segment types, while helper methods derive the
 * dance and synchronized skating segments from element groups. The option-setting methods collect
 * codes for an element into the shared _elementOptionDefinitions set, and GetOptionList turns that
 * set into described DTOs and then empties it. So a group's collect calls must come before that
 * group's GetOptionList call. The two sort-order methods rank option codes, placing unknown ones
 * at int.MaxValue.
 */
using System.Globalization;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using DradeZa.FigureSkating.Scoring.ServiceContracts;
using VerificationRule = MelbeVex.Infrastructure.DomainModel.Competition.VerificationRule;

namespace MelbeVex.ScoringInterface.Helpers
{
    public partial class ElementGroupCreator : IElementGroupCreator
    {
        /// <summary>
        /// Common starting point for every discipline builder: the element, option and segment
        /// collections all start empty and are filled in afterwards.
        /// </summary>
        private static ElementGroupDto GetElementGroupDto(CategoryGroup categoryGroup,
            List<CategoryLevel> categoryLevels)
        {
            return new ElementGroupDto
            {
                CategoryGroup = categoryGroup,
                CategoryLevels = categoryLevels,
                ElementList = [],
                OptionList = [],
                SegmentTypes = [],
            };
        }

        /// <summary>
        /// Takes the category levels from the caller and leaves SegmentTypes empty; a null element
        /// gives an empty Shortname, and the name still goes through GetNameFrom.
        /// </summary>
        private ElementGroupDto GetElementGroupDtoIceDance(Element noValueElement, List<CategoryLevel> categoryLevels)
        {
            var shortname = noValueElement?.Abbreviation ?? string.Empty;
            var elementGroupDto = GetElementGroupDto(CategoryGroup.IceDanceGroup, categoryLevels);
            elementGroupDto.Shortname = shortname;
            elementGroupDto.Name = GetNameFrom(noValueElement);
            return elementGroupDto;
        }

        /// <summary>
        /// Pairs groups are fixed to Junior and Senior with Short and Free segments; unlike the
        /// singles builder, a null element leaves Shortname null rather than empty.
        /// </summary>
        private ElementGroupDto GetElementGroupDtoPairs(Element noValueElement)
        {
            var elementGroupDto = GetElementGroupDto(CategoryGroup.PairsSkatingGroup,
                [
                    CategoryLevel.Junior,
                    CategoryLevel.Senior,
                ]);
            elementGroupDto.SegmentTypes.Add(SegmentType.Short);
            elementGroupDto.SegmentTypes.Add(SegmentType.Free);
            elementGroupDto.Shortname = noValueElement?.Abbreviation;
            elementGroupDto.Name = GetNameFrom(noValueElement);
            return elementGroupDto;
        }

        /// <summary>
        /// Needs a non-null element, since Group and Abbreviation are read without a null check.
        /// The key-point groups get StepSequence, the groups without a key point get
        /// TypeStepSequence, and any other group leaves SegmentTypes empty.
        /// </summary>
        private ElementGroupDto GetElementGroupDtoPatternDance(Element noValueElement)
        {
            var elementGroupDto = GetElementGroupDto(CategoryGroup.PatternDanceGroup,
                [
                    CategoryLevel.Junior,
                    CategoryLevel.Senior,
                ]);
            if (noValueElement.Group == ElementGroup.PatternDanceWithKeyPoint ||
                noValueElement.Group == ElementGroup.SoloPatternDanceWithKeyPoint)
            {
                elementGroupDto.SegmentTypes.Add(SegmentType.StepSequence);
            }
            else if (noValueElement.Group == ElementGroup.PatternDanceWithoutKeyPoint ||
                noValueElement.Group == ElementGroup.SoloPatternDanceWithoutKeyPoint)
            {
                elementGroupDto.SegmentTypes.Add(SegmentType.TypeStepSequence);
            }

            elementGroupDto.Shortname = noValueElement.Abbreviation;
            // The name is requested with withoutName set, unlike the other group builders.
            elementGroupDto.Name = GetNameFrom(noValueElement, true);
            return elementGroupDto;
        }

        /// <summary>
        /// Singles always get Junior, Senior, Short and Free; a null element gives an empty
        /// Shortname.
        /// </summary>
        private ElementGroupDto GetElementGroupDtoSingles(Element noValueElement)
        {
            var elementGroupDto = GetElementGroupDto(CategoryGroup.SinglesGroup,
                [
                    CategoryLevel.Junior,
                    CategoryLevel.Senior,
                ]);
            elementGroupDto.SegmentTypes.Add(SegmentType.Short);
            elementGroupDto.SegmentTypes.Add(SegmentType.Free);
            elementGroupDto.Shortname = noValueElement?.Abbreviation ?? string.Empty;
            elementGroupDto.Name = GetNameFrom(noValueElement);
            return elementGroupDto;
        }

        /// <summary>
        /// Same as the ice dance builder but with the solo category group; segment types are left
        /// empty here.
        /// </summary>
        private ElementGroupDto GetElementGroupDtoSoloIceDance(Element noValueElement,
            List<CategoryLevel> categoryLevels)
        {
            var shortname = noValueElement?.Abbreviation ?? string.Empty;
            var elementGroupDto = GetElementGroupDto(CategoryGroup.SoloIceDanceGroup, categoryLevels);
            elementGroupDto.Shortname = shortname;
            elementGroupDto.Name = GetNameFrom(noValueElement);
            return elementGroupDto;
        }

        /// <summary>
        /// Leaves SegmentTypes empty; SetSynchronizedSkatingSegmentType can add them to this DTO
        /// per element group.
        /// </summary>
        private ElementGroupDto GetElementGroupDtoSynchronizedSkating(Element noValueElement)
        {
            var elementGroupDto = GetElementGroupDto(CategoryGroup.SynchronizedTeamGroup,
                [
                    CategoryLevel.Junior,
                    CategoryLevel.Senior,
                ]);
            elementGroupDto.Shortname = noValueElement?.Abbreviation ?? string.Empty;
            elementGroupDto.Name = GetNameFrom(noValueElement);
            return elementGroupDto;
        }

        /// <summary>
        /// Id and Shortname are both the abbreviation. Level is 0 for a no-value element, otherwise
        /// TypeFinder.GetLevel plus one, so a GetLevel result of 2 gives Level 3. Name follows
        /// withoutName, while UiText always uses the full name.
        /// </summary>
        private ElementDefinitionDto GetElementWithLevel(Element element, bool withoutName = false)
        {
            var shortname = element.Abbreviation;
            var elementDefinitionDto = new ElementDefinitionDto
            {
                Id = shortname,
                Name = GetNameFrom(element, withoutName),
                Shortname = shortname,
                Level = TypeFinder.IsNoValueElement(element) ? 0 : TypeFinder.GetLevel(shortname) + 1,
                UiText = GetNameFrom(element)
            };
            return elementDefinitionDto;
        }

        /// <summary>
        /// Same shape as GetElementWithLevel, but Level holds TypeFinder.GetRevolution of the
        /// abbreviation with no one added, and both names are always full.
        /// </summary>
        private ElementDefinitionDto GetElementWithRevolution(Element element)
        {
            var shortname = element.Abbreviation;
            var elementDefinitionDto = new ElementDefinitionDto
            {
                Id = shortname,
                Name = GetNameFrom(element),
                Shortname = shortname,
                Level = TypeFinder.IsNoValueElement(element) ? 0 : TypeFinder.GetRevolution(element.Abbreviation),
                UiText = GetNameFrom(element)
            };
            return elementDefinitionDto;
        }

        /// <summary>
        /// Maps the category group to the category type ErrorNames expects: ice dance and pattern
        /// dance share the ice dance type, and any group not listed falls back to singles.
        /// </summary>
        private string GetErrorName(string errorSign, CategoryGroup categoryGroup)
        {
            return ErrorNames.GetErrorName(errorSign, categoryGroup switch
            {
                CategoryGroup.SinglesGroup => Category.Types.Single,
                CategoryGroup.PairsSkatingGroup => Category.Types.Pairs,
                CategoryGroup.IceDanceGroup or CategoryGroup.PatternDanceGroup => Category.Types.IceDance,
                CategoryGroup.SoloIceDanceGroup => Category.Types.SoloIceDance,
                CategoryGroup.SynchronizedTeamGroup => Category.Types.SynchronizedSkating,
                _ => Category.Types.Single
            });
        }

        /// <summary>
        /// A name skated in both the rhythm and the free dance gets both segments; each group is
        /// appended in order, so duplicates are possible when groups repeat.
        /// </summary>
        private static IList<SegmentType> GetIceDanceSegmentTypes(IEnumerable<ElementGroup> elementGroups)
        {
            var segmentTypes = new List<SegmentType>();
            foreach (var elementGroup in elementGroups)
            {
                // Groups other than these four add nothing, so an input with none of them returns
                // an empty list.
                switch (elementGroup)
                {
                    case ElementGroup.RhythmDance:
                    case ElementGroup.SoloRhythmDance:
                        segmentTypes.Add(SegmentType.Short);
                        break;

                    case ElementGroup.FreeDance:
                    case ElementGroup.SoloFreeDance:
                        segmentTypes.Add(SegmentType.Free);
                        break;
                }
            }
            return segmentTypes;
        }

        /// <summary>
        /// Ranks a jump option code by exact, case-sensitive match. The checks run in a different
        /// order from the ranks, but each compares the whole string, so the order of the checks
        /// does not change the result. The ranking is !, e, q, b, b1, b2, b3, &lt;, &lt;&lt;,
        /// combination flag, sequence flag, REP, *. Any other code, including null, gets
        /// int.MaxValue and so ranks after every known code.
        /// </summary>
        private static int GetJumpOptionSortOrderFor(string option)
        {
            if (string.Equals("!", option, StringComparison.InvariantCulture))
            {
                return 1; //Sort order
            }
            if (string.Equals("e", option, StringComparison.InvariantCulture))
            {
                return 2; //Sort order
            }
            if (string.Equals("q", option, StringComparison.InvariantCulture))
            {
                return 3; //Sort order
            }
            if (string.Equals("b3", option, StringComparison.InvariantCulture))
            {
                return 7; //Sort order
            }
            if (string.Equals("b2", option, StringComparison.InvariantCulture))
            {
                return 6; //Sort order
            }
            if (string.Equals ("b1", option, StringComparison.InvariantCulture))
            {
                return 5; //Sort order
            }
            if (string.Equals("b", option, StringComparison.InvariantCulture))
            {
                return 4; //Sort order
            }
            if (string.Equals("<<", option, StringComparison.InvariantCulture))
            {
                return 9; //Sort order
            }
            if (string.Equals("<", option, StringComparison.InvariantCulture))
            {
                return 8; //Sort order
            }
            if (string.Equals(COMBINATION_FLAG, option, StringComparison.InvariantCulture))
            {
                return 10; //Sort order
            }
            if (string.Equals(SEQUENCE_FLAG, option, StringComparison.InvariantCulture))
            {
                return 11; //Sort order
            }
            if (string.Equals("REP", option, StringComparison.InvariantCulture))
            {
                return 12; //Sort order
            }
            if (string.Equals("*", option))
            {
                return 13; //Sort order
            }
            return int.MaxValue;
        }

        /// <summary>
        /// Custom elements take their long name from LongNameFinder, which is not given
        /// withoutName. Everything else, including a null element, goes to ScoringNameFinder with
        /// the flag.
        /// </summary>
        private string GetNameFrom(Element element, bool withoutName = false)
        {
            if (element is not null && element.IsCustom())
            {
                return LongNameFinder.GetLongNameFrom(element);
            }
            return ScoringNameFinder.GetNameFrom(element, withoutName);
        }

        /// <summary>
        /// Turns the codes gathered by the option-setting calls into option DTOs. Codes are
        /// described with the synchronized skating error names for that group and through
        /// GetErrorName for any other group. Calling this twice with no collecting in between
        /// returns an empty list the second time.
        /// </summary>
        private List<ElementOptionDefinitionDto> GetOptionList(CategoryGroup categoryGroup)
        {
            var optionList = _elementOptionDefinitions.Select(code => new ElementOptionDefinitionDto
            {
                Code = code,
                Description = categoryGroup == CategoryGroup.SynchronizedTeamGroup
                    ? ErrorNames.GetErrorNameSynchronizedSkating(code)
                    : GetErrorName(code, categoryGroup)
            }).ToList();
            // ToList above has already copied the codes, so clearing here leaves the returned list
            // intact and the next group starts without this group's codes.
            _elementOptionDefinitions.Clear();
            return optionList;
        }

        /// <summary>
        /// Returns an empty list for every season except Season1617 and Season1718, which both give
        /// the same two codes in the same order.
        /// </summary>
        private static IEnumerable<string> GetSeniorPatternDanceTypeStepSequenceFor(Season season)
        {
            var patternTypeCodes = new List<string>();
            switch (season)
            {
                // Season starts at 2016/17, so the earlier seasons of this list (2010/11 to
                // 2014/15 with PSt only, and 2015/16) have no value to match.
                case Season.Season1617:
                case Season.Season1718:
                    patternTypeCodes.Add("ChRS");
                    patternTypeCodes.Add("PSt");
                    break;
            }

            return patternTypeCodes;
        }

        /// <summary>
        /// Counts only the solo rhythm and free dance groups; unlike GetIceDanceSegmentTypes, a
        /// plain RhythmDance or FreeDance group adds nothing here. Repeated groups add repeated
        /// entries.
        /// </summary>
        private static IList<SegmentType> GetSoloIceDanceSegmentTypes(IEnumerable<ElementGroup> elementGroups)
        {
            var segmentTypes = new List<SegmentType>();
            foreach (var elementGroup in elementGroups)
            {
                switch (elementGroup)
                {
                    case ElementGroup.SoloRhythmDance:
                        segmentTypes.Add(SegmentType.Short);
                        break;

                    case ElementGroup.SoloFreeDance:
                        segmentTypes.Add(SegmentType.Free);
                        break;
                }
            }
            return segmentTypes;
        }

        /// <summary>
        /// Ranks synchronized skating options: &lt; is 1, &lt;&lt; is 2, DED3 is 3 and DED4 is 4,
        /// and anything else gets int.MaxValue.
        /// </summary>
        private static int GetSynchronizedSkatingOptionSortOrderFor(string option)
        {
            if (string.Equals("<<", option, StringComparison.InvariantCulture))
            {
                return 2; //Sort order
            }
            if (string.Equals("<", option, StringComparison.InvariantCulture))
            {
                return 1; //Sort order
            }
            if (string.Equals(DED3, option, StringComparison.InvariantCulture))
            {
                return 3; //Sort order
            }
            if (string.Equals(DED4, option, StringComparison.InvariantCulture))
            {
                return 4; //Sort order
            }
            return int.MaxValue;
        }

        /// <summary>
        /// Strips a leading F and then a leading C, comparing through an upper-case copy but
        /// returning the original casing. The strip is skipped when what would remain is SP, or for
        /// the C step also OSP. Examples: FCSSp gives SSp, FSSp gives SSp, FSp stays FSp, CCoSp
        /// gives CoSp and CoSp stays CoSp. Null or empty input gives an empty string.
        /// </summary>
        private static string RemoveSpinFAndC(string abbreviation)
        {
            var tempAbbreviation = abbreviation;

            if (string.IsNullOrEmpty(tempAbbreviation))
            {
                return string.Empty;
            }

            var upperTempAbbreviation = tempAbbreviation.ToUpper(CultureInfo.InvariantCulture);
            if (upperTempAbbreviation.StartsWith("F", StringComparison.InvariantCulture))
            {
                upperTempAbbreviation = upperTempAbbreviation.Remove(0, 1);
                //Bug fixing for jump spin FSp can't remove
                if (upperTempAbbreviation.Equals("SP", StringComparison.InvariantCulture))
                {
                    return tempAbbreviation;
                }

                // Each removal on the upper-case copy is matched here, keeping both strings
                // aligned character for character for the C check below.
                tempAbbreviation = tempAbbreviation.Remove(0, 1);

                if (!upperTempAbbreviation.StartsWith("C", StringComparison.InvariantCulture))
                {
                    return tempAbbreviation;
                }

                upperTempAbbreviation = upperTempAbbreviation.Remove(0, 1);

                //bug fix for removing combination flag in spin combination when there is already a c for spin: "cCombSp"
                if (upperTempAbbreviation.Equals("SP", StringComparison.InvariantCulture) ||
                    upperTempAbbreviation.Equals("OSP", StringComparison.InvariantCulture))
                {
                    return tempAbbreviation;
                }
                return tempAbbreviation.Remove(0, 1);
            }

            // With no leading F or C, the abbreviation comes back unchanged.
            if (!upperTempAbbreviation.StartsWith("C", StringComparison.InvariantCulture))
            {
                return tempAbbreviation;
            }

            upperTempAbbreviation = upperTempAbbreviation.Remove(0, 1);

            //Bug fix for removing combination flag in spin combination when there is no combination flag for spin combination: "CCoSp"
            if (upperTempAbbreviation.Equals("SP", StringComparison.InvariantCulture) ||
                upperTempAbbreviation.Equals("OSP", StringComparison.InvariantCulture))
            {
                return tempAbbreviation;
            }

            return tempAbbreviation.Remove(0, 1);
        }

        /// <summary>
        /// Adds the option codes found in a jump abbreviation to the shared set. &lt;&lt; is tested
        /// before &lt;, and b3, b2 and b1 before plain b, because the longer marks contain the
        /// shorter ones; each chain adds at most one code. For example, an abbreviation holding
        /// &lt;&lt; adds only &lt;&lt;, and one holding b2 adds only b2. The single-character tests
        /// are case-sensitive, so e, q and b match only lower case.
        /// </summary>
        private void SetJumpOptions(string abbreviation)
        {
            if (abbreviation.IsCombinationFlag())
            {
                _elementOptionDefinitions.Add(COMBINATION_FLAG);
            }

            if (abbreviation.IsSequenceFlag())
            {
                _elementOptionDefinitions.Add(SEQUENCE_FLAG);
            }

            if (abbreviation.Contains("<<"))
            {
                _elementOptionDefinitions.Add("<<");
            }
            else if (abbreviation.Contains('<'))
            {
                _elementOptionDefinitions.Add("<");
            }

            if (abbreviation.Contains('!'))
            {
                _elementOptionDefinitions.Add("!");
            }
            if (abbreviation.Contains('e'))
            {
                _elementOptionDefinitions.Add("e");
            }
            if (abbreviation.Contains('q'))
            {
                _elementOptionDefinitions.Add("q");
            }
            if (abbreviation.Contains("b3"))
            {
                _elementOptionDefinitions.Add("b3");
            }
            else if (abbreviation.Contains("b2"))
            {
                _elementOptionDefinitions.Add("b2");
            }
            else if (abbreviation.Contains("b1"))
            {
                _elementOptionDefinitions.Add("b1");
            }
            else if (abbreviation.Contains('b'))
            {
                _elementOptionDefinitions.Add("b");
            }
        }

        /// <summary>
        /// Always adds EXEL, the upper-cased form of ExEl, and adds the combination flag only when
        /// IsLift holds for the abbreviation.
        /// </summary>
        private void SetLiftOptions(string abbreviation)
        {
            _elementOptionDefinitions.Add("ExEl".ToUpper(CultureInfo.InvariantCulture));
            if (abbreviation.IsLift())
            {
                _elementOptionDefinitions.Add(COMBINATION_FLAG);
            }
        }

        /// <summary>
        /// Adds nothing unless the segment has no verification rule; REP is added only on
        /// request, and * always in that case.
        /// </summary>
        private void SetNoneVerificationOptions(Segment segment, bool setRepetitionFlag = false)
        {
            if (segment.VerificationRule != VerificationRule.None)
            {
                return;
            }
            if (setRepetitionFlag)
            {
                _elementOptionDefinitions.Add("REP");
            }
            _elementOptionDefinitions.Add("*");
        }

        /// <summary>
        /// Only an upper-case V in the abbreviation adds the V option.
        /// </summary>
        private void SetSpinOptions(string abbreviation)
        {
            if (abbreviation.Contains('V'))
            {
                _elementOptionDefinitions.Add("V");
            }
        }

        /// <summary>
        /// Uses the same &lt;&lt; before &lt; rule as jumps. Special types stop after that step,
        /// and all other elements also get DED3 and DED4.
        /// </summary>
        private void SetSynchronizedSkatingOptions(string abbreviation, bool isSpecialType)
        {
            if (abbreviation.Contains("<<"))
            {
                _elementOptionDefinitions.Add("<<");
            }
            else if (abbreviation.Contains('<'))
            {
                _elementOptionDefinitions.Add("<");
            }

            if (isSpecialType)
            {
                return;
            }

            _elementOptionDefinitions.Add(DED3);
            _elementOptionDefinitions.Add(DED4);
        }

        private static void SetSynchronizedSkatingSegmentType(ElementGroup elementGroup,
            ElementGroupDto elementGroupDto)
        {
            // Element groups other than these three leave the list unchanged.
            switch (elementGroup)
            {
                case ElementGroup.SynchronizedSkatingShortProgram:
                    // The Contains check keeps Short from being listed twice when several short
                    // program elements arrive.
                    if (!elementGroupDto.SegmentTypes.Contains(SegmentType.Short))
                    {
                        elementGroupDto.SegmentTypes.Add(SegmentType.Short);
                    }
                    break;

                case ElementGroup.SynchronizedSkatingFreeSkating:
                    // Once Free is present, a free skating element adds nothing.
                    if (elementGroupDto.SegmentTypes.Contains(SegmentType.Free))
                    {
                        break;
                    }
                    elementGroupDto.SegmentTypes.Add(SegmentType.Free);
                    break;

                case ElementGroup.AllSynchronizedSkating:
                    // Replaces the list outright, so later short program or free skating elements
                    // find both segments and add nothing.
                    elementGroupDto.SegmentTypes = new List<SegmentType> {SegmentType.Short, SegmentType.Free};
                    break;
            }
        }

        /// <summary>
        /// Only &lt;&lt; is collected for twist lifts; a single &lt; adds nothing.
        /// </summary>
        private void SetTwistLiftOptions(string abbreviation)
        {
            if (abbreviation.Contains("<<"))
            {
                _elementOptionDefinitions.Add("<<");
            }
        }

        /// <summary>
        /// Instance-level set shared by every option-setting call and drained by GetOptionList.
        /// Because it is a HashSet, a repeated code such as the combination flag added twice for
        /// one group keeps one entry. Codes stay here between calls until GetOptionList clears
        /// them.
        /// </summary>
        private readonly HashSet<string> _elementOptionDefinitions = new();
    }
}
