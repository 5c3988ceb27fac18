/*
 * Shared steps for the ODF unit importers: finding or creating categories and segments in a
 * competition event, and filling them with names, schedules, rules, deductions and custom setup
 * values. The public factory, mapper, setup and helper properties must be assigned before any
 * protected method runs. For each segment the built-in rule supplies qualifying numbers, judges,
 * skating components and deductions. For non-international competitions, values from the custom
 * setup then override these. Non-positive custom factors are replaced by those of a default Silver
 * Individual Short rule.
 */
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Parameter;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Parameters;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Schema;
using ServiceContracts.Events.Categories.Parameter;
using ServiceContracts.Events.Segments;
using ServiceContracts.Events.Segments.Parameter;
using ServiceContracts.Setup;
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;

namespace MelbeVex.Odf.Importer
{
    public class OdfUnitImporterBase
    {
        public IDeductionFactory DeductionFactory { get; set; }

        public IMapper Mapper { get; set; }

        public ISegmentRuleFactory SegmentRuleFactory { get; set; }

        public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

        public ISetupManager SetupManager { get; set; }

        public IUnitImportHelper UnitImportHelper { get; set; }

        protected Category GetCategory(CompetitionEvent competitionEvent, Category.Types categoryType,
            Category.Levels categoryLevel, int codeIndex, string customLevelName)
        {
            // A category matches only if type, level, code index and custom level name all agree;
            // string.Equals treats two null names as equal.
            Category category = competitionEvent.Categories.FirstOrDefault(
                category1 => category1.Type == categoryType
                && category1.Level == categoryLevel && category1.CodeIndex == codeIndex&&
                string.Equals(category1.CustomLevelName,customLevelName));

            if (category != null)
                return category;

            // New categories get no custom level name here; SetCategoryParameter assigns it
            // afterwards. Mixed gender is allowed only for mixed-age skating.
            category = new Category
            {
                Level = categoryLevel,
                CodeIndex = codeIndex,
                Type = categoryType,
                ParentEvent = competitionEvent,
                AllowMixedGender = (categoryType == Category.Types.MixedAgeSkating)
            };

            competitionEvent.Categories.Add(category);

            return category;
        }

        protected Segment GetSegment(Category category, Segment.Types segmentType)
        {
            // A segment is identified by its type alone within a category, so each category holds
            // at most one segment per type created here.
            Segment segment = category.Segments.FirstOrDefault(segment1 => segment1.SegmentType.Equals(segmentType));

            if (segment != null) return segment;

            Segment newSegment = new Segment
            {
                SegmentType = segmentType,
                ParentCategory = category
            };
            // The sort order is computed only after the type and parent category are set on the
            // new segment.
            newSegment.SortOrder = UnitImportHelper.GetSortOrder(newSegment);
            category.Segments.Add(newSegment);
            return segment = newSegment;
        }

        protected void SetCategoryParameter(Category category, string resultSystemCode)
        {
            // Custom level name is assigned before the name is built, so the name comes from a
            // category that already carries it.
            category.CustomLevelName = SetupManager.GetCustomLevel(category.ParentEvent, resultSystemCode)?.Name;
            category.Name = UnitImportHelper.GetCategoryName(category);

            SetCustomCategoryParameter(category);
        }

        protected void SetSegmentParameter(Segment segment, DateTime startDate)
        {
            Category category = segment.ParentCategory;

            // Every imported segment is marked Running and given the supplied start time before
            // the schedule is calculated from it.
            segment.SegmentStatus = Segment.ScheduleStatus.Running;
            segment.StartTime = startDate;

            segment.Name = UnitImportHelper.GetSegmentName(segment.SegmentType, category);
            segment.ShortName = UnitImportHelper.GetSegmentShortName(segment.SegmentType, category);

            // Schedule calculators are created per call and returned to the factory once the
            // schedule is built.
            var scheduleCalc = SegmentScheduleCalcFactory.Create();
            segment.SegmentSchedule = scheduleCalc.CreateTimeSchedule(segment);
            SegmentScheduleCalcFactory.Dispose(scheduleCalc);

            var segmentRule = SegmentRuleFactory.FindRuleFrom(segment);

            // A missing half time becomes TimeSpan.Zero.
            segment.NumberQualified = segmentRule.GetNumberQualified();
            segment.StartSecondHalf = segmentRule.HalfTime ?? TimeSpan.Zero;
            segment.NumberOfJudges = segmentRule.NumberOfJudges;

            // Skating component rules are read before the rule is returned to the factory, so the
            // custom-parameter step can fall back on them.
            IEnumerable<SegmentSkatingComponentRule> skatingComponentsFromRule =
                segmentRule.GetSkatingComponentRules().Values;

            SegmentRuleFactory.Dispose(segmentRule);

            var basicDeduction = DeductionFactory.FindDeductionsFor(segment);

            // The deduction list is kept as the fallback used when the custom setup defines no
            // deduction factors.
            IList<SegmentDeductionRule> segmentDeductionRules = basicDeduction.Deductions;

            DeductionFactory.Dispose(basicDeduction);

            SetCustomSegmentParameter(segment, skatingComponentsFromRule, segmentDeductionRules);
        }

        /// <summary>
        /// Reference segment (Silver, Individual, Short, non-team event) whose rule supplies
        /// default factors for custom setups.
        /// </summary>
        private static Segment GetDefault()
        {
            return new Segment(new Category(new CompetitionEvent(new CompetitionSetting(),false),Category.Types.Individual){Level =Category.Levels.Silver}, Segment.Types.Short);
        }
        private void SetCustomCategoryParameter(Category category)
        {
            // International competitions keep their built-in category parameters; only other
            // competitions read the custom setup.
            if (category.ParentEvent.CompetitionSetting.IsInternationalCompetition())
                return;

            CategoryParameterDto customCategoryParameterDto = SetupManager.GetCategoryParameterFromCustomSetup(category);
            if (customCategoryParameterDto != null)
                Mapper.Map(customCategoryParameterDto, category);
        }

        private void SetCustomSegmentParameter(Segment segment,
            IEnumerable<SegmentSkatingComponentRule> skatingComponentsFromRule,
            IEnumerable<SegmentDeductionRule> segmentDeductionRules)
        {
            // International competitions, and segments without a custom setup entry, keep the
            // rule-based values set in SetSegmentParameter.
            if (segment.ParentCategory.ParentEvent.CompetitionSetting.IsInternationalCompetition())
                return;

            SegmentParameterDto customSegmentParameterDto =
                SetupManager.GetSegmentParameterFromCustomSetup(segment);

            if (customSegmentParameterDto == null)
                return;

            // Creates the parameter object from the custom setup when absent, otherwise maps the
            // setup onto the existing one.
            if (segment.SegmentParameter == null)
                segment.SegmentParameter = Mapper.Map<SegmentParameter>(customSegmentParameterDto);
            else
                Mapper.Map(customSegmentParameterDto, segment.SegmentParameter);

            Mapper.Map(customSegmentParameterDto, segment);

            // A missing custom performance time keeps the computed schedule value.
            if (segment.SegmentSchedule != null && customSegmentParameterDto.PerformanceTime.HasValue)
                segment.SegmentSchedule.Performance = customSegmentParameterDto.PerformanceTime.Value;

            // Components are rebuilt from scratch: an empty custom list falls back to the rule's
            // components, otherwise only the custom factors are used.
            segment.SegmentParameter.SegmentSkatingComponents.Clear();
            if (customSegmentParameterDto.ComponentFactors.Count <= 0)
            {
                foreach (
                    SegmentSkatingComponentRule skatingComponentFromRule in
                    skatingComponentsFromRule)
                {
                    segment.SegmentParameter.SegmentSkatingComponents.Add(
                        Mapper.Map<SegmentSkatingComponent>(skatingComponentFromRule));
                }
            }
            else
            {
                foreach (ComponentFactorDto segmentSkatingComponent in customSegmentParameterDto.ComponentFactors)
                {
                    segment.SegmentParameter.SegmentSkatingComponents.Add(
                        Mapper.Map<SegmentSkatingComponent>(segmentSkatingComponent));
                }
            }

            // Deductions follow the same rule: custom deduction factors replace the rule
            // deductions only when at least one is given.
            segment.SegmentParameter.SegmentDeductions.Clear();
            if (customSegmentParameterDto.DeductionFactors.Count <= 0)
            {
                foreach (SegmentDeductionRule segmentDeductionRule in segmentDeductionRules)
                {
                    segment.SegmentParameter.SegmentDeductions.Add(
                        Mapper.Map<SegmentDeduction>(segmentDeductionRule));
                }
            }
            else
            {
                foreach (DeductionFactorDto segmentDeductionRule in customSegmentParameterDto.DeductionFactors)
                {
                    segment.SegmentParameter.SegmentDeductions.Add(
                        Mapper.Map<SegmentDeduction>(segmentDeductionRule));
                }
            }

            // Default factors come from the Silver Individual Short rule, not from this segment's
            // own rule. Example: a custom RepetitionFactor of 0 takes that rule's
            // RepetitionFactor, while 0.5 is kept.
            Segment defaultSegment = GetDefault();
            ISegmentRule segmentRule = SegmentRuleFactory.FindRuleFrom(defaultSegment);
            if (customSegmentParameterDto.CreditForHighlight <= 0)
                segment.SegmentParameter.CreditForHighlight = segmentRule.CreditForHighlight;

            if (customSegmentParameterDto.GeneralComponentFactor <= 0)
                segment.SegmentParameter.GeneralComponentFactor = segmentRule.GeneralComponentFactor;

            if (customSegmentParameterDto.GeneralSegmentFactor <= 0)
                segment.SegmentParameter.GeneralSegmentFactor = segmentRule.GeneralSegmentFactor;

            if (customSegmentParameterDto.RepetitionFactor <= 0)
                segment.SegmentParameter.RepetitionFactor = segmentRule.RepetitionFactor;

            if (customSegmentParameterDto.SequenceFactor <= 0)
                segment.SegmentParameter.SequenceFactor = segmentRule.SequenceFactor;

            SegmentRuleFactory.Dispose(segmentRule);
            // Links the parameter object back to its segment once all values are set.
            segment.SegmentParameter.Segment = segment;
        }
    }
}
