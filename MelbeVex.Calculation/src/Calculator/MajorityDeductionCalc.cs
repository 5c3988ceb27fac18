/*
 * Decides which majority deductions apply to an executed program by counting how often each
 * deduction type was called across the assigned judges. A type is granted only when more than half
 * the judges called it. GetDeductions rebuilds the shared _deductions map on every call:
 * FillDictionary counts the calls first, then CheckIfDeductionIsGiven reads those counts and fills
 * in values from the segment's deduction rules. GetDeductionPerJudge separately reports, per
 * judge, whether a given type was called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation.Deductions;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Calculation.Calculator
{
    public class MajorityDeductionCalc : IMajorityDeductionCalc
    {
        private readonly ExecutedProgram _executedProgram;
        private Dictionary<MajorityDeductionType, MajorityDeductionValue> _deductions;
        
        public IDeductionFactory DeductionFactory { get; set; }

        public MajorityDeductionCalc(ExecutedProgram executedProgram)
        {
            _executedProgram = executedProgram;
        }

        /// <summary>
        /// Maps every judgement, assigned or not, to whether its judge called the given type,
        /// ordered by judge id; a repeated JudgeId makes Dictionary.Add throw.
        /// </summary>
        public IDictionary<int, bool> GetDeductionPerJudge(IEnumerable<Judgement> judgements,
                                                           MajorityDeductionType deductionType)
        {
            var dic = new Dictionary<int, bool>();

            judgements = judgements.OrderBy(x => x.JudgeId);

            foreach (Judgement judgement in judgements)
            {
                IList<MajorityDeductionType> judgesDeductions = judgement.Deductions;

                dic.Add(judgement.JudgeId, judgesDeductions.Contains(deductionType));
            }

            return dic;
        }
        
        public IEnumerable<MajorityDeductionValue> GetDeductions()
        {
            return GetDeductions(true);
        }

        public IEnumerable<MajorityDeductionValue> GetDeductions(bool showOnlyGivenDeductions)
        {
            // Reset here so counts from an earlier call are not added to again.
            _deductions = new Dictionary<MajorityDeductionType, MajorityDeductionValue>();
            Dictionary<MajorityDeductionType, MajorityDeductionValue> dictionary = FillDictionary();
            
            // Runs after FillDictionary because it reads the counts that method just stored in
            // _deductions.
            CheckIfDeductionIsGiven();

            var deductions = new List<MajorityDeductionValue>();
            
            foreach (var kvp in dictionary)
            {
                // When showOnlyGivenDeductions is false, types that missed the majority are
                // returned too, with DeductionWasGiven false.
                bool hideDeduction = !kvp.Value.DeductionWasGiven & showOnlyGivenDeductions;

                if (!hideDeduction)
                {
                    deductions.Add(kvp.Value);
                }
            }

            return deductions;
        }

        private void CheckIfDeductionIsGiven()
        {
            // Half the judge count as a double; a type needs strictly more calls than this, so 5
            // judges (2.5) and 4 judges (2.0) both need 3 calls.
            double majorityValue = _executedProgram.GetNumberOfJudgesForMajorityDeductions() / 2.0d;

            IDeduction deductionFor = DeductionFactory.FindDeductionsFor(_executedProgram.Result.ParentSegment);

            foreach (MajorityDeductionValue value in _deductions.Values)
            {
                if (value.NumberOfCalls > majorityValue)
                {
                    value.Value = deductionFor.GetMajorityDeductionValue(value.Type);
                    value.DeductionWasGiven = true;
                }
            }

            DeductionFactory.Dispose(deductionFor);
        }

        private Dictionary<MajorityDeductionType, MajorityDeductionValue> FillDictionary()
        {
            foreach (Judgement judgement in _executedProgram.Judgements)
            {
                if (judgement.IsJudgeAssigned())
                {
                    foreach (MajorityDeductionType deductionType in judgement.Deductions)
                    {
                        MajorityDeductionValue value;

                        if (_deductions.TryGetValue(deductionType, out value))
                        {
                            // Each occurrence counts, so a type listed twice in one judgement adds
                            // two calls.
                            value.NumberOfCalls++;
                        }
                        else
                        {
                            _deductions.Add(deductionType, new MajorityDeductionValue { NumberOfCalls = 1, Type =  deductionType});
                        }
                    }
                }
            }

            return _deductions;
        }
    }
}
