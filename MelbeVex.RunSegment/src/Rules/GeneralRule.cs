/*
 * Supplies a segment's season-dependent scoring and timing rules, read through the segment's
 * category, event and competition setting. The constructor resolves the season once and fixes the
 * judging times, repetition and sequence factors and the variety-bonus flag from it. The name
 * lookups and the component-rule map read the season again on every call through CurrentSeason.
 * GetSkatingComponentRules builds a factor for each component from ComponentFactor, and
 * CreateSegmentSkatingComponentRules pairs each factor with the long and short names from the two
 * lookup methods. Subclasses provide the warm-up, half-time and performance durations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.RunSegment.Rules
{
    /// <summary>
    /// Abstract because WarmupGroup, HalfTime and Performance have no default; the remaining
    /// timings and factors are fixed here or overridable.
    /// </summary>
    public abstract class GeneralRule : RuleBase, ISegmentRule
    {
        /// <summary>
        /// Must be assigned before GetSkatingComponentRules or GetTotalSkatingComponentFactorFor is
        /// called, since both dereference it.
        /// </summary>
        public IComponentFactor ComponentFactor { get; set; }

        public virtual decimal GeneralSegmentFactor => 1.0M;

        public virtual AdditionalTime AdditionalTime => AdditionalTime.Double;

        public TimeSpan? ExtraTime => TimeSpan.Zero;

        public virtual TimeSpan? JudgingFirst { get; }

        public virtual TimeSpan? JudgingLast { get; }

        /// <summary>
        /// Not virtual, so every subclass reports 9 judges.
        /// </summary>
        public int NumberOfJudges => 9;

        /// <summary>
        /// Set in the constructor: Medium for short segments, High for all others.
        /// </summary>
        public Priority Priority { get; }

        public QualificationCriteria QualificationCriteria { get; }

        public virtual decimal CreditForHighlight => 1.1M;

        /// <summary>
        /// RepetitionFactor, SequenceFactor and VarietyBonus are fixed at construction from the
        /// season then, unlike the name lookups, which read CurrentSeason on each call.
        /// </summary>
        public decimal RepetitionFactor { get; }

        public decimal SequenceFactor { get; }

        public bool VarietyBonus { get; }

        public virtual TimeSpan? IntroductionPerformance => new TimeSpan(0, 0, 30);

        public TimeSpan? VictoryCeremony => TimeSpan.Zero;

        public abstract TimeSpan? WarmupGroup { get; }

        public TimeSpan? FirstSkaterInWarmupGroup => new TimeSpan(0, 0, 30);

        public TimeSpan? IceResurfacing => new TimeSpan(0, 15, 0);

        public abstract TimeSpan? HalfTime { get; }

        public abstract TimeSpan? Performance { get; }

        public decimal GeneralComponentFactor => 1.0M;

        /// <summary>
        /// Repetition factor is 0.7 up to and including Season2526 and 0.8 after it.
        /// </summary>
        private const decimal REPETITION_FACTOR = 0.7M;

        private const decimal REPETITION_FACTOR_2627 = 0.8M;

        /// <summary>
        /// Sequence factor is 0.8 before Season2223 and 1.0 from it on.
        /// </summary>
        private const decimal SEQUENCE_FACTOR = 0.8M;

        private const decimal SEQUENCE_FACTOR_2223 = 1.0M;

        private readonly Segment _segment;

        protected GeneralRule(Segment segment)
            : base(segment)
        {
            _segment = segment;

            Priority = _segment.IsShortSegment() ? Priority.Medium : Priority.High;
            var competitionSetting = segment.ParentCategory?.ParentEvent?.CompetitionSetting;
            // With no competition setting reachable, the highest Season value is used, so
            // the newest season's rules apply.
            var season = competitionSetting?.Season ?? Enum.GetValues<Season>().Max();
            // The property pattern fails on a null setting, so only a setting whose type is
            // FigureSkatingChampionship yields FinalSegment; everything else, including no
            // setting, yields ShortSegment.
            QualificationCriteria = competitionSetting is
            {
                CompetitionType: CompetitionType.FigureSkatingChampionship
            }
                ? QualificationCriteria.FinalSegment
                : QualificationCriteria.ShortSegment;

            // Both judging times are 3:20 from Season2223 on and 2:00 in earlier seasons.
            if (season >= Season.Season2223)
            {
                JudgingFirst = new TimeSpan(0, 3, 20);
                JudgingLast = new TimeSpan(0, 3, 20);
            }
            else
            {
                JudgingFirst = new TimeSpan(0, 2, 0);
                JudgingLast = new TimeSpan(0, 2, 0);
            }

            // These use the constructor's local season, so a null setting gives the newest
            // season's factors.
            RepetitionFactor = GetRepetitionFactor(season);
            SequenceFactor = GetSequenceFactor(season);
            VarietyBonus = UseVarietyBonus(season);
        }

        /// <summary>
        /// The competition's season as it stands now; as in the constructor, a missing category,
        /// event or setting takes the newest season.
        /// </summary>
        private Season CurrentSeason => _segment.ParentCategory?.ParentEvent?.CompetitionSetting?.Season ?? Enum.GetValues<Season>().Max();

        /// <summary>
        /// Before Season2223 all five components have names; from Season2223 on only components 1,
        /// 3 and 5 are named and any other returns an empty string.
        /// </summary>
        public string GetSkatingComponentNameFor(SkatingComponent skatingComponent)
        {
            // Read only in the SkatingComponent5 case of the older-season branch.
            var category = this._segment.ParentCategory;

            if (CurrentSeason < Season.Season2223)
            {
                switch (skatingComponent)
                {
                    case SkatingComponent.SkatingComponent1:
                        return "Skating Skills";
                    // The guarded case must come before the unguarded one; a pattern dance segment
                    // fails the guard and falls to "Timing".
                    case SkatingComponent.SkatingComponent2 when !_segment.IsPatternDanceSegment():
                        return "Transitions";
                    case SkatingComponent.SkatingComponent2:
                        return "Timing";
                    case SkatingComponent.SkatingComponent3:
                        return "Performance";
                    case SkatingComponent.SkatingComponent4:
                        return "Composition";
                    case SkatingComponent.SkatingComponent5:
                        return category.Type is Category.Types.Pairs or Category.Types.One ? 
                            "Interpretation of the Music/Timing" : "Interpretation of the Music";
                    default:
                        return string.Empty;
                }
            }

            switch (skatingComponent)
            {
                case SkatingComponent.SkatingComponent1:
                    // FreestyleSkating and Long segments call component 1 "Timing"; every other
                    // segment type calls it "Composition".
                    return _segment.SegmentType is Segment.Types.FreestyleSkating or Segment.Types.Long ?
                        "Timing" : "Composition";
                case SkatingComponent.SkatingComponent3:
                    return "Presentation";
                case SkatingComponent.SkatingComponent5:
                    return "Skating Skills";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// From Season2223 on, components 2 and 4 get factor zero and 1, 3 and 5 get the computed
        /// factor; earlier all five share it. With a factor of 1.6 in Season2223, the map is 1.6,
        /// 0, 1.6, 0, 1.6 for components 1 to 5.
        /// </summary>
        public virtual IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
        {
            var estimatedSeason = CurrentSeason;
            var factor = ComponentFactor.GetComponentFactor(_segment);
            var componentRules = estimatedSeason >= Season.Season2223 ?
                new Dictionary<SkatingComponent, decimal>
                {
                    {SkatingComponent.SkatingComponent1, factor},
                    {SkatingComponent.SkatingComponent3, factor},
                    {SkatingComponent.SkatingComponent5, factor},
                    {SkatingComponent.SkatingComponent2, decimal.Zero},
                    {SkatingComponent.SkatingComponent4, decimal.Zero}
                } :
                new Dictionary<SkatingComponent, decimal>
                {
                    {SkatingComponent.SkatingComponent1, factor},
                    {SkatingComponent.SkatingComponent2, factor},
                    {SkatingComponent.SkatingComponent3, factor},
                    {SkatingComponent.SkatingComponent4, factor},
                    {SkatingComponent.SkatingComponent5, factor}
                };

            return CreateSegmentSkatingComponentRules(componentRules);
        }

        /// <summary>
        /// The output type matters only for SkatingComponent5 in older seasons;
        /// CreateSegmentSkatingComponentRules passes nothing, so its rules carry the Extensive
        /// form.
        /// </summary>
        public string GetSkatingComponentShortNameFor(SkatingComponent skatingComponent,
            OutputDescriptionType outputDescriptionType = OutputDescriptionType.Extensive)
        {
            var category = this._segment.ParentCategory;

            if (CurrentSeason < Season.Season2223)
            {
                switch (skatingComponent)
                {
                    case SkatingComponent.SkatingComponent1:
                        return "SS";
                    case SkatingComponent.SkatingComponent2 when !_segment.IsPatternDanceSegment():
                        return "TR";
                    case SkatingComponent.SkatingComponent2:
                        return "TI";
                    case SkatingComponent.SkatingComponent3:
                        return "PE";
                    case SkatingComponent.SkatingComponent4:
                        return "CO";
                    case SkatingComponent.SkatingComponent5:
                        // For Pairs or One, Short gives "IND" and Extensive gives "IN"; all other
                        // category types get "IN" either way.
                        return category.Type is Category.Types.Pairs or Category.Types.One ?
                            outputDescriptionType == OutputDescriptionType.Short ? "IND" : "IN" : "IN";
                    default:
                        return string.Empty;
                }
            }

            switch (skatingComponent)
            {
                case SkatingComponent.SkatingComponent1:
                    // The newer short name is chosen by the pattern-dance test, not by the
                    // segment-type test used in the long-name lookup.
                    return _segment.IsPatternDanceSegment() ? "TI" : "CO";
                case SkatingComponent.SkatingComponent3:
                    return "PR";
                case SkatingComponent.SkatingComponent5:
                    return "SK";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Rebuilds the whole rule map on each call through the virtual GetSkatingComponentRules,
        /// so overrides take effect. Component 2 in Season2223 gives 0 × 1.0 = 0, while a component
        /// absent from the map gives 1.0, not zero.
        /// </summary>
        public decimal GetTotalSkatingComponentFactorFor(SkatingComponent skatingComponent)
        {
            return GetSkatingComponentRules().TryGetValue(skatingComponent, out var skatingComponentRule) ?
                skatingComponentRule.Factor * GeneralComponentFactor : GeneralComponentFactor;
        }

        /// <summary>
        /// The component's enum value serves as both the first and the fourth constructor argument;
        /// protected so overrides of GetSkatingComponentRules can reuse it.
        /// </summary>
        protected IDictionary<SkatingComponent, SegmentSkatingComponentRule> CreateSegmentSkatingComponentRules(
            IDictionary<SkatingComponent, decimal> possibleComponentRules)
        {
            return possibleComponentRules.ToDictionary(componentRule => componentRule.Key,
                componentRule =>
                    new SegmentSkatingComponentRule((int)componentRule.Key,
                        GetSkatingComponentNameFor(componentRule.Key),
                        GetSkatingComponentShortNameFor(componentRule.Key),
                        (int)componentRule.Key, componentRule.Value));
        }

        /// <summary>
        /// Season2526 gives 0.7; any later season gives 0.8.
        /// </summary>
        private static decimal GetRepetitionFactor(Season season) => season <= Season.Season2526 ? REPETITION_FACTOR : REPETITION_FACTOR_2627;

        private static decimal GetSequenceFactor(Season season) => season < Season.Season2223 ? SEQUENCE_FACTOR : SEQUENCE_FACTOR_2223;

        /// <summary>
        /// True only when all four conditions hold.
        /// </summary>
        private bool UseVarietyBonus(Season season)
        {
            var category = _segment.ParentCategory;
            var categoryType = category?.Type;

            // A null category leaves categoryType null, so the first test fails and the && stops
            // before category is dereferenced.
            return categoryType is Category.Types.OpposedIceDanceChoice or Category.Types.OpposedIceDanceCompulsory &&
                   category.IsNoviceCategory() &&
                   _segment.SegmentType == Segment.Types.Free &&
                   season >= Season.Season2324;
        }
    }
}
