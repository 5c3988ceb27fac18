/*
 * Turns statuses and deduction enums into output text. The status methods return GetDescription
 * text for any status other than Active, and an empty string for Active. The deduction methods map
 * each listed type to a fixed upper-case code, and every unlisted type maps to an empty string.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common
{
    public class OutputNames : IOutputNames
    {
        public string GetInvalidResultMarkName(PerformanceStatus? performanceStatus, OutputDescriptionType outputDescriptionType)
        {
            // A null performance status counts as Active and yields an empty string.
            if ((performanceStatus ?? PerformanceStatus.Active) != PerformanceStatus.Active)
            {
                return performanceStatus.GetDescription(outputDescriptionType);
            }
            return string.Empty;
        }

        public string GetInvalidResultMarkName(EntryStatus? entryStatus, OutputDescriptionType outputDescriptionType)
        {
            // Null is not equal to Active here, so a null entry status is passed on to
            // GetDescription, unlike the performance overload.
            if (entryStatus != EntryStatus.Active)
            {
                return entryStatus.GetDescription(outputDescriptionType);
            }
            return string.Empty;
        }

        public string GetMajorityDeductionPositionName(MajorityDeductionType majorityDeductionType)
        {
            // Only these four majority deductions have codes; every other value yields an empty
            // string.
            switch (majorityDeductionType)
            {
                case MajorityDeductionType.CostumePropViolation:
                    return "COSTUME";
                case MajorityDeductionType.MusicRequirementViolation:
                    return "MUSIC";
                case MajorityDeductionType.ViolationOfChoreographyRestriction:
                    return "CHOREOGRAPHY";
                case MajorityDeductionType.SeparationsInExcess:
                    return "SEPARATION";
                default:
                    return string.Empty;
            }
        }

        public string GetMinorityDeductionPositionName(DeductionType deductionType)
        {
            switch (deductionType)
            {
                case DeductionType.TimeViolation:
                    return "TIME";
                case DeductionType.IllegalElementMovement:
                    return "ILLEGAL_ELEMENT";
                case DeductionType.CostumeFailure:
                    // Several codes differ from their enum names, for example CostumeFailure gives
                    // DECO_ON_ICE and ExtendedLift gives LIFT, so consumers must match these exact
                    // strings.
                    return "DECO_ON_ICE";
                case DeductionType.Falls:
                    return "FALL";
                case DeductionType.InterruptionInExcess:
                    return "INTERRUPT_EXCESS";
                case DeductionType.LateStart:
                    return "LATE_START";
                case DeductionType.ExtraElement:
                    return "EXTRA";
                case DeductionType.ExtendedLift:
                    return "LIFT";
                case DeductionType.ExtraElementByVerify:
                    // ExtraElementByVerify has its own code, EXTRA_ELEMENTS, which is distinct
                    // from EXTRA for ExtraElement.
                    return "EXTRA_ELEMENTS";
                case DeductionType.MusicTempo:
                    return "TEMPO";
                case DeductionType.InterruptionOfProgram:
                    return "INTERRUPT_RESUME";
                case DeductionType.None:
                    return string.Empty;
                case DeductionType.MusicViolation:
                    return "MUSIC_VIOLATION";
                case DeductionType.IcePatternCoverageRequirement:
                    return "ICE_PATTERN_COV";
                case DeductionType.RepeatedElementShape:
                    return "REP_ELM_SHAPE";
                case DeductionType.StoppingInExcess:
                    return "STOP_IN_EXCESS";
                case DeductionType.NonPermittedElement:
                    return "NON_PERMITTED_ELM";

                // NotAccordingToRequirements and any unlisted value give the same empty string as
                // None.
                case DeductionType.NotAccordingToRequirements:
                default:
                    return string.Empty;
            }
        }
    }
}
