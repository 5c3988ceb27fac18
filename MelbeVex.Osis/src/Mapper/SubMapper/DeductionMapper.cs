/*
 * Replaces the deductions stored on a competitor result's executed program with those in a feed
 * deduction list. Map makes sure the dictionary exists and empties it. It then adds one entry per
 * feed deduction whose index translates to a known type, using the feed count converted by
 * ToOsisInt as the value. GetDeductionType does the translation with one table for pair skating
 * and another for every other category type, and returns None when the index is in neither.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Osis.Dtos;
using System.Collections.Generic;

namespace MelbeVex.Osis.Mapper.SubMapper
{
    public class DeductionMapper : IDeductionMapper
    {

        /// <summary>
        /// The deduction list, its Deductions and the executed program are read without null
        /// checks. The parent segment and category are read only inside the loop, so they are
        /// needed only when the list has entries.
        /// </summary>
        public void Map(OsisDeductionList deductionList, CompetitorResult competitorResult)
        {
            // Deductions are rebuilt from scratch on every call, so a deduction missing from the
            // feed is removed rather than kept from earlier data.
            if (competitorResult.ExecutedProgram.Deductions == null)
            {
                competitorResult.ExecutedProgram.Deductions = new Dictionary<DeductionType, decimal>();
            }

            // Clearing happens before the empty check below, so an empty feed list leaves the
            // program with no deductions at all.
            competitorResult.ExecutedProgram.Deductions.Clear();

            // A count is never negative, so this returns only for an empty list, where the loop
            // would add nothing anyway.
            if (deductionList.Deductions.Count <= 0)
            {
                return;
            }

            foreach (OsisDeduction osisDeduction in deductionList.Deductions)
            {
                // Index numbers mean different deduction types in pair skating and in other
                // categories, for example "4" is FaultyTakeoffs for pairs but Falls otherwise.
                // Unmapped indexes return None and are dropped.
                DeductionType deductionType = GetDeductionType(osisDeduction, competitorResult.ParentSegment.ParentCategory.Type);

                if (deductionType != DeductionType.None)
                {
                    // Dictionary.Add throws if two feed indexes map to the same type.
                    competitorResult.ExecutedProgram.Deductions.Add(deductionType, osisDeduction.DedCount.ToOsisInt());
                }
            }
        }

        /// <summary>
        /// The index is matched as an exact string, so a value such as "04" or " 4" hits no case
        /// and gives None. Example: index "3" gives Falls for pairs but None for any other category
        /// type.
        /// </summary>
        private static DeductionType GetDeductionType(OsisDeduction osisDeduction, Category.Types categoryType)
        {
            if (categoryType == Category.Types.Pairs)
            {
                switch (osisDeduction.Index)
                {
                    case "2":
                        return DeductionType.DancingConceptMisstep;
                    case "3":
                        return DeductionType.Falls;
                    case "4":
                        return DeductionType.FaultyTakeoffs;
                    case "5":
                        return DeductionType.IllegalFormation;
                    case "6":
                        return DeductionType.TooDifferentLifts;
                    case "7":
                        return DeductionType.LiftsWithSevereImbalance;
                    case "8":
                        return DeductionType.SpinsWithSevereImbalance;
                    case "10":
                        return DeductionType.FallsInLiftPresentation;
                    case "11":
                        return DeductionType.FallsInSpinPresentation;
                    case "12":
                        return DeductionType.OutsideAreaContact;
                    case "14":
                        return DeductionType.BreakInTheInterpretationOfTheMusic;
                    // Pairs indexes with no case here, for example "1", "9" or "13", break out to
                    // the final return.
                    default:
                        break;
                }
            }
            else
            {
                // This table maps fewer indexes than the pairs one: "3", "8", "12" and "14" give
                // None here although pairs maps them.
                switch (osisDeduction.Index)
                {
                    case "2":
                        return DeductionType.DancingConceptMisstep;
                    case "4":
                        return DeductionType.Falls;
                    case "5":
                        return DeductionType.SpinsWithSevereImbalance;
                    case "6":
                        return DeductionType.FaultyTakeoffs;
                    case "7":
                        return DeductionType.BreakInTheInterpretationOfTheMusic;
                    case "10":
                        return DeductionType.FallsInLiftPresentation;
                    case "11":
                        return DeductionType.OutsideAreaContact;
                    default:
                        break;
                }
            }

            return DeductionType.None;
        }
    }
}
