/*
 * Applies one judge's OSIS marks to a competitor result. When the reset flag is "1", Map leaves
 * everything untouched. Otherwise it finds or creates the Judgement for the judge number, replaces
 * its GOE list, skating components and deductions with the incoming lists, and forwards the
 * judge's entry confirmation to the cache when present.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Osis.Dtos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Osis.Mapper.SubMapper
{
    public class JudgesDataMapper : IJudgesDataMapper
    {
        public IRunSegmentCache RunSegmentCache { get; set; }

        public void Map(OsisJudgeData judgeData, CompetitorResult competitorResult)
        {
            if (judgeData.Reset.Equals("1"))
            {
                return;
            }

            // Judge number "15" is stored as id 0; every other number is parsed directly.
            int judgeId = judgeData.JudgeNo == "15" ? 0 : Convert.ToInt32(judgeData.JudgeNo);
            Judgement judgement = competitorResult.ExecutedProgram.Judgements.FirstOrDefault(x => x.JudgeId == judgeId);

            if (judgement == null)
            {
                judgement = new Judgement
                {
                    JudgeId = judgeId,
                    ParentResult = competitorResult,
                    GradeOfExecution = new List<GradeOfExecution?>()
                };

                competitorResult.ExecutedProgram.Judgements.Add(judgement);
            }

            // The list is cleared first so that each message fully replaces the previous marks;
            // one slot per element is kept, with null where the GOE doesn't parse, so positions
            // stay aligned with the elements.
            judgement.GradeOfExecution.Clear();

            foreach (OsisElement element in judgeData.JudgeElementList)
            {
                // Enum.TryParse accepts member names or numeric strings, and a numeric string
                // succeeds even when the number is not a defined member.
                if (Enum.TryParse(element.Goe, out GradeOfExecution value))
                {
                    judgement.GradeOfExecution.Add(value);
                }
                else
                {
                    judgement.GradeOfExecution.Add(null);
                }
            }

            judgement.SkatingComponents.Clear();

            foreach (OsisCriteria criteria in judgeData.JudgeCriteriaList)
            {
                // The OSIS criteria index is 1-based and is shifted to the enum's numeric value,
                // so "1" parses as "0"; criteria that don't parse are dropped.
                if (Enum.TryParse((Convert.ToInt32(criteria.Index) - 1).ToString(), out SkatingComponent value))
                {
                    judgement.SkatingComponents.Add(value, criteria.Goe.ToOsisDecimal());
                }
            }

            judgement.Deductions.Clear();

            foreach (OsisMajorityDeduction majorityDeduction in judgeData.JudgeDeductionList)
            {
                MajorityDeductionType majorityDeductionType = GetMajorityDeductionType(majorityDeduction);

                // Deduction mark can be 0 up to -1. Non count and wrong skating technique don't use a negative sign
                if (Convert.ToInt32(majorityDeduction.DedCount) != 0)
                {
                    judgement.Deductions.Add(majorityDeductionType);
                }
            }

            if (judgeData.JudgeEnter == null)
            {
                return;
            }

            // Only "1" counts as confirmed, and the result is stored under the mapped judge id.
            bool confirmed = judgeData.JudgeEnter.Equals("1");
            RunSegmentCache.SetConfirmation(judgement.JudgeId, confirmed);
        }

        /// <summary>
        /// Index "1" and any unknown index both map to WrongNumberOfFootnotes.
        /// </summary>
        private static MajorityDeductionType GetMajorityDeductionType(OsisMajorityDeduction osisMajorityDeduction)
        {
            switch (osisMajorityDeduction.Index)
            {
                case "1":
                    return MajorityDeductionType.WrongNumberOfFootnotes;
                case "2":
                    return MajorityDeductionType.NonCount;
                case "3":
                    return MajorityDeductionType.WrongSkatingTechnique;
                default:
                    return MajorityDeductionType.WrongNumberOfFootnotes;
            }
        }
    }
}
