/*
 * Segment rule for custom setups, filled in three stages by the constructor. It first sets
 * defaults, then overlays what the mapper copies from the segment's parameter and schedule.
 * Finally it takes the half time from the segment and the fall, bonus and map index settings from
 * the category's custom level. All properties stay publicly settable afterwards. The skating
 * component methods rebuild a component dictionary from the segment's parameter on every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Parameter;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Parameters;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;

namespace MelbeVex.RunSegment.Rules
{
    public class CustomRule : RuleBase, ISegmentRule
    {
        /// <summary>
        /// Copies segment parameter and schedule values onto this instance during construction.
        /// </summary>
        private readonly IMapper _mapper;
        /// <summary>
        /// Kept so the skating component methods can read the segment's components later.
        /// </summary>
        private readonly Segment _segment;
        private readonly ISetupManager _setupManager;

        #region ISegmentRule Members

        #region Properties

        public AdditionalTime AdditionalTime { get; set; }

        public bool CalculateFallDeduction { get; set; }

        public decimal CreditForHighlight { get; set; }

        public bool DisableFallInDeduction { get; set; }

        public TimeSpan? ExtraTime { get; set; }

        public TimeSpan? FirstSkaterInWarmupGroup { get; set; }

        /// <summary>
        /// Multiplies each component's own factor in GetTotalSkatingComponentFactorFor.
        /// </summary>
        public decimal GeneralComponentFactor { get; set; }

        public decimal GeneralSegmentFactor { get; set; }

        public TimeSpan? HalfTime { get; set; }

        public TimeSpan? IceResurfacing { get; set; }

        public TimeSpan? IntroductionPerformance { get; set; }

        public TimeSpan? JudgingFirst { get; set; }

        public TimeSpan? JudgingLast { get; set; }

        /// <summary>
        /// Empty string when the category has no custom level.
        /// </summary>
        public string LevelMapIndex { get; set; }

        public int NumberOfJudges { get; set; }

        public TimeSpan? Performance { get; set; }

        public Priority Priority { get; set; }

        /// <summary>
        /// Chosen from the competition type in SetDefault.
        /// </summary>
        public QualificationCriteria QualificationCriteria { get; set; }

        public decimal RepetitionFactor { get; set; }

        public decimal SequenceFactor { get; set; }

        public string SetupName { get; set; }

        public bool ShowBonusOption { get; set; }

        public bool VarietyBonus { get; set; }

        public TimeSpan? VictoryCeremony { get; set; }

        public TimeSpan? WarmupGroup { get; set; }

        #endregion

        /// <summary>
        /// Returns an empty string when the component is not configured.
        /// </summary>
        public string GetSkatingComponentNameFor(SkatingComponent skatingComponent)
        {
            var rules = this.GetSkatingComponentRules();

            return !rules.TryGetValue(skatingComponent, out var rule) ? string.Empty : rule.Name;
        }

        /// <summary>
        /// A new dictionary is built on every call. Two configured components with the same Type
        /// make Dictionary.Add throw an ArgumentException.
        /// </summary>
        public virtual IDictionary<SkatingComponent, SegmentSkatingComponentRule> GetSkatingComponentRules()
        {
            var dictionary = new Dictionary<SkatingComponent, SegmentSkatingComponentRule>();

            // A null segment, parameter or component collection all give an empty dictionary.
            var segmentSkatingComponents = _segment?.SegmentParameter?.SegmentSkatingComponents;

            if (segmentSkatingComponents == null)
            {
                return dictionary;
            }

            foreach (var segmentSkatingComponent in segmentSkatingComponents)
            {
                dictionary.Add((SkatingComponent)segmentSkatingComponent.Type, new SegmentSkatingComponentRule(segmentSkatingComponent.Type, segmentSkatingComponent.Name, segmentSkatingComponent.ShortName, segmentSkatingComponent.MapIndex, segmentSkatingComponent.Factor));
            }

            return dictionary;
        }


        /// <summary>
        /// Returns the configured ShortName, or an empty string when the component is absent.
        /// </summary>
        public string GetSkatingComponentShortNameFor(SkatingComponent skatingComponent, OutputDescriptionType outputDescriptionType = OutputDescriptionType.Both)
        {
            var rules = this.GetSkatingComponentRules();

            return !rules.TryGetValue(skatingComponent, out var rule) ? string.Empty : rule.ShortName;
        }

        /// <summary>
        /// The result is the component factor times the general factor. For example, a factor of
        /// 1.5 with GeneralComponentFactor 2 gives 3.0. An unconfigured component gives 0.
        /// </summary>
        public decimal GetTotalSkatingComponentFactorFor(SkatingComponent skatingComponent)
        {
            var rules = this.GetSkatingComponentRules();

            return rules.TryGetValue(skatingComponent, out var rule) ? rule.Factor * this.GeneralComponentFactor : decimal.Zero;
        }

        #endregion ISegmentRule Members

        /// <summary>
        /// The four getters below return values that GetRules set from the custom level.
        /// </summary>
        public bool GetCalculateFallDeduction()
        {
            return this.CalculateFallDeduction;
        }

        public bool GetDisableFallInDeduction()
        {
            return this.DisableFallInDeduction;
        }

        public string GetLevelMapIndex()
        {
            return this.LevelMapIndex;
        }

        public bool GetShowBonusOption()
        {
            return this.ShowBonusOption;
        }

        #region Constructors

        /// <summary>
        /// The segment must not be null, because both SetDefault and GetRules dereference it.
        /// </summary>
        public CustomRule(Segment segment, ISetupManager setupManager, IMapper mapper)
            : base(segment)
        {
            this._segment = segment;
            this._setupManager = setupManager;
            this._mapper = mapper;

            // Defaults must come first so that GetRules can overwrite them with mapped and custom
            // level values.
            this.SetDefault(segment);

            this.GetRules(segment);
        }
        #endregion

        #region Implementation

        private void GetRules(Segment segment)
        {
            if (segment.SegmentParameter != null)
            {
                // Maps onto this existing instance, replacing the properties that the mapper's
                // configuration covers.
                _mapper.Map(segment.SegmentParameter, this);
            }

            if (segment.SegmentSchedule != null)
            {
                // Runs after the parameter mapping, so where both map the same member, the
                // schedule's value wins.
                _mapper.Map(segment.SegmentSchedule, this);
            }

            // Assigned after both mappings, so the segment's own value replaces any mapped half
            // time.
            this.HalfTime = segment.StartSecondHalf;

            var category = segment.ParentCategory;

            var customLevel = this._setupManager.GetCustomLevel(category);

            // With no custom level, all three flags become false and the map index becomes an
            // empty string.
            this.CalculateFallDeduction = customLevel?.CalculateFallDeduction ?? false;
            this.DisableFallInDeduction = customLevel?.DisableFallInDeduction ?? false;
            this.ShowBonusOption = customLevel?.ShowBonusOption ?? false;
            this.LevelMapIndex = customLevel?.MapIndex ?? string.Empty;
        }

        /// <summary>
        /// Gives every property a starting value before any mapping runs.
        /// </summary>
        private void SetDefault(Segment segment)
        {
            this.AdditionalTime = AdditionalTime.Changeover;
            // Defaults: highlight credit 1.1, repetition factor 0.8, and segment and component
            // factors 1.
            this.CreditForHighlight = 1.1M;
            this.ExtraTime = TimeSpan.Zero;
            this.FirstSkaterInWarmupGroup = TimeSpan.Zero;
            this.GeneralComponentFactor = 1;
            this.GeneralSegmentFactor = 1;
            this.RepetitionFactor = .8M;
            this.SequenceFactor = 1.0M;

            this.HalfTime = TimeSpan.Zero;
            this.IceResurfacing = TimeSpan.Zero;
            this.IntroductionPerformance = TimeSpan.Zero;
            this.JudgingFirst = TimeSpan.Zero;
            this.JudgingLast = TimeSpan.Zero;
            // Nine judges unless the mapping supplies another count.
            this.NumberOfJudges = 9;
            this.Performance = TimeSpan.Zero;
            this.Priority = Priority.Low;
            this.VictoryCeremony = TimeSpan.Zero;
            this.WarmupGroup = TimeSpan.Zero;

            this.CalculateFallDeduction = false;
            this.DisableFallInDeduction = false;
            this.ShowBonusOption = false;
            this.VarietyBonus = false;
            this.LevelMapIndex = string.Empty;

            // A missing category, event or setting gives Judgement. Only a Synchronized
            // competition gives Participation.
            var competitionSetting = segment.ParentCategory?.ParentEvent?.CompetitionSetting;
            this.QualificationCriteria = competitionSetting != null
                && competitionSetting.CompetitionType == CompetitionType.Synchronized
                    ? QualificationCriteria.Participation
                    : QualificationCriteria.Judgement;
        }

        #endregion
    }
}
