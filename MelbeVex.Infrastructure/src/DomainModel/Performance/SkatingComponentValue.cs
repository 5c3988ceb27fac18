/*
 * Collects per-judge skating component marks: the wrapper starts with an empty list, and each
 * entry pairs a judge id with a nullable value.
 */
using System.Collections.Generic;

namespace MelbeVex.Infrastructure.DomainModel.Performance;

public class SkatingComponentValues
{
    public SkatingComponentValues()
    {
        SkatingValues = new List<SkatingComponentValue>();
    }

    public List<SkatingComponentValue> SkatingValues { get; set; }
}

public class SkatingComponentValue
{
    public SkatingComponentValue(int judgeId, decimal? value)
    {
        JudgeId = judgeId;
        Value = value;
    }

    public int JudgeId { get; set; }

    public decimal? Value { get; set; }
}
