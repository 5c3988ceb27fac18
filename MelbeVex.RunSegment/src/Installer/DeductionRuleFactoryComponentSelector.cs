/*
 * Chooses, for a typed factory call whose first argument is a Segment, the name of the deduction
 * rule component to resolve. Segments of non-international competitions that carry their own
 * parameters get the custom rule. For other segments, the segment type and the category's type and
 * level build a template attribute, and the registered IDeduction implementations that carry a
 * matching attribute are collected. The digits of the season then pick one of those
 * implementations by its name. When no template can be built, the base selector's naming is used.
 */
using AutoMapper;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.RunSegment.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace MelbeVex.RunSegment.Installer
{
    public class DeductionRuleFactoryComponentSelector : DefaultTypedFactoryComponentSelector
    {
        private readonly IKernel _kernel;
        private readonly IMapper _mapper;
        public DeductionRuleFactoryComponentSelector(IKernel kernel, IMapper mapper)
        {
            _kernel = kernel;
            _mapper = mapper;
        }
        protected override string GetComponentName(MethodInfo method, object[] arguments)
        {
            // Calls whose first argument is not a Segment fall back to the default name from the
            // factory method. So do segments whose type has no template attribute.
            var segment = arguments[0] as Segment;
            if (segment == null)
                return base.GetComponentName(method, arguments);

            if (TryGetSegmentDeduction(segment, out var deductionName) == false)
                return base.GetComponentName(method, arguments);

            return deductionName;
        }

        private CategoryLevel ConvertToCategoryLevel(Category.Levels level)
        {
            return _mapper.Map<CategoryLevel>(level);
        }

        private CategoryType ConvertToCategoryType(Category.Types type)
        {
            return _mapper.Map<CategoryType>(type);
        }

        /// <summary>
        /// A candidate matches when its flags contain every bit of the template's, so a rule
        /// declaring several levels matches a template holding any one of them. A template value of
        /// zero passes HasFlag for every candidate.
        /// </summary>
        private static bool IsMatch(AttributeBase templateAttribute, AttributeBase attribute)
        {            
            var hasSameLevel = attribute.Levels.HasFlag(templateAttribute.Levels);
            var hasSameType = attribute.Types.HasFlag(templateAttribute.Types);
            return hasSameLevel && hasSameType;            
        }

        private static bool TryGetMatchingRuleForSeason(Segment segment, IReadOnlyCollection<IHandler> rules, out string componentName)
        {
            // This method always returns true. The default rule is used when no candidate matched
            // and also when no season digits fit any name.
            if (rules.Count == 0)
            {
                componentName = "DefaultDeduction";
                return true;
            }

            var season = segment.ParentCategory.ParentEvent.CompetitionSetting.Season;
            // Only the first run of digits in the season's enum name is used, and it is looked for
            // inside implementation names. If the name has no digits the match is an empty string,
            // which every name contains, so the first candidate wins here.
            var seasonString = Regex.Match(season.ToString(), @"([0-9]+)").Value;
            var deductionRule = rules.FirstOrDefault(r => r.ComponentModel.Implementation.Name.Contains(seasonString));
            if (deductionRule != null)
            {
                componentName = deductionRule.ComponentModel.Implementation.Name;
                return true;
            }

            // Seasons are walked from the current one downward by enum value. A season with no
            // rule of its own therefore takes the rule of the nearest earlier season that has one.
            // Seasons whose names have no digits are skipped by the length check.
            var seasonNames = Enum.GetValues<Season>().ToList().OrderByDescending(s => s).Where(s => s <= season);
            foreach (var item in seasonNames)
            {
                var seasonName = Regex.Match(item.ToString(), @"([0-9]+)").Value;
                deductionRule = rules.FirstOrDefault(r => r.ComponentModel.Implementation.Name.Contains(seasonName));
                if (deductionRule != null && seasonName.Length >0)
                {
                    componentName = deductionRule.ComponentModel.Implementation.Name;
                    return true;
                }
            }

            componentName = "DefaultDeduction";
            return true;
        }

        private bool TryGetSegmentDeduction(Segment segment, out string componentName)
        {
            Type? attributeType;
            AttributeBase? templateAttribute;
            
            var category = segment.ParentCategory;
            // Non-international competitions with their own segment parameters skip attribute
            // matching entirely.
            if(category.ParentEvent.CompetitionSetting.IsInternationalCompetition() == false && segment.SegmentParameter != null)
            {
                componentName = "CustomDeduction";
                return true;
            }
            // AutoMapper converts the domain category enums into the enums that the rule
            // attributes use.
            var categoryType = ConvertToCategoryType(category.Type);
            var categoryLevel = ConvertToCategoryLevel(category.Level);

            // Both pattern dance variants share one template attribute. Any other segment type
            // leaves the template null and ends in a false result.
            switch (segment.SegmentType)
            {
                case Segment.Types.Short:
                    templateAttribute = new ShortProgramAttribute(categoryType, categoryLevel);
                    attributeType = typeof(ShortProgramAttribute);
                    break;
                case Segment.Types.Free:
                    templateAttribute = new FreeSkatingAttribute(categoryType, categoryLevel);
                    attributeType = typeof(FreeSkatingAttribute);
                    break;
                case Segment.Types.PatternDanceWithoutKeyPoint:
                case Segment.Types.PatternDanceWithKeyPoint:
                    templateAttribute = new PatternDanceAttribute(categoryType, categoryLevel);
                    attributeType = typeof(PatternDanceAttribute);
                    break;
                default:
                    templateAttribute = null;
                    attributeType = null;
                    break;
            }

            if (templateAttribute == null)
            {
                componentName = string.Empty;
                return false;
            }

            // Each handler is expanded into one entry per custom attribute. A handler is kept only
            // for attributes of exactly the template's type, not derived types, that also pass
            // IsMatch. A handler can appear more than once if several of its attributes match.
            var rules = _kernel.GetHandlers(typeof(IDeduction))
                .Select(deduction => new { deduction, attributes = deduction.ComponentModel.Implementation.GetCustomAttributes().Cast<AttributeBase>() })
                .SelectMany(b => b.attributes, (b, attribute) => new { b, attribute })
                .Where(b => b.attribute.GetType() == attributeType)
                .Where(b => IsMatch(templateAttribute, b.attribute))
                .Select(b => b.b.deduction)
                .ToList();

            return TryGetMatchingRuleForSeason(segment, rules, out componentName);
        }
    }
}
