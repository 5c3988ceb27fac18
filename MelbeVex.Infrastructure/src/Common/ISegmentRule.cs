/*
 * Read-only rule values for a segment: schedule durations as mostly nullable TimeSpans, decimal
 * scoring and component factors, the number of judges, a Priority, qualification criteria and a
 * variety bonus flag. The methods look up skating component names, short names, rules and total
 * factors, and the number of qualified competitors.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using System;
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common;
public interface ISegmentRule
{
	AdditionalTime AdditionalTime { get; }
	decimal CreditForHighlight { get; }
	TimeSpan? ExtraTime { get; }
	TimeSpan? FirstSkaterInWarmupGroup { get; }
	decimal GeneralComponentFactor { get; }
	decimal GeneralSegmentFactor { get; }
	TimeSpan? HalfTime { get; }
	TimeSpan? IceResurfacing { get; }
	TimeSpan? IntroductionPerformance { get; }
	TimeSpan? JudgingFirst { get; }
	TimeSpan? JudgingLast { get; }
	int NumberOfJudges { get; }
	TimeSpan? Performance { get; }
	Priority Priority { get; }
	QualificationCriteria QualificationCriteria { get; }
	decimal RepetitionFactor { get; }
	decimal SequenceFactor { get; }
	bool VarietyBonus { get; }
	TimeSpan? VictoryCeremony { get; }
	TimeSpan? WarmupGroup { get; }

	int GetNumberQualified();
	string GetSkatingComponentNameFor(SkatingComponent skatingComponent);
	IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules();
	/// <summary>
	/// outputDescriptionType is OutputDescriptionType.Frontend when omitted.
	/// </summary>
	string GetSkatingComponentShortNameFor(SkatingComponent skatingComponent, OutputDescriptionType outputDescriptionType = OutputDescriptionType.Frontend);
	decimal GetTotalSkatingComponentFactorFor(SkatingComponent skatingComponent);
}

/// <summary>
/// Values run 0 to 4 in declaration order; only the first two carry Description attributes with
/// display text, and Low, Medium and High have none.
/// </summary>
public enum Priority
{
	[System.ComponentModel.Description("Element score decides")]
	ElementScoreDecide,
	[System.ComponentModel.Description("Program comp. decides")]
	ProgramComponentScoreDecides,
	Low,
	Medium,
	High
}
