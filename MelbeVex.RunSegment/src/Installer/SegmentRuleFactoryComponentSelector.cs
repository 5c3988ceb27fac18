/*
 * Chooses which segment rule component a typed factory resolves for a Segment argument.
 * GetComponentName passes the segment to TryGetSegmentRule, which returns "CustomRule" for a
 * non-international competition whose segment carries its own parameters. Otherwise it builds a
 * template attribute from the segment type and the category's mapped type and level, and keeps the
 * registered ISegmentRule handlers whose attribute covers that template.
 * TryGetMatchingRuleForSeason then narrows those handlers by season, falling back to
 * "DefaultRule". Cases it cannot decide go to the base selector's naming.
 */
using System.Reflection;
using System.Text.RegularExpressions;
using AutoMapper;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.RunSegment.Rules;

namespace MelbeVex.RunSegment.Installer
{
    public class SegmentRuleFactoryComponentSelector : DefaultTypedFactoryComponentSelector
    {
        private readonly IKernel _kernel;
        private readonly IMapper _mapper;

        public SegmentRuleFactoryComponentSelector(IKernel kernel, IMapper mapper)
        {
            _kernel = kernel;
            _mapper = mapper;
        }

        /// <summary>
        /// The returned name must match a registered component name, and WindsorInstaller names
        /// each ISegmentRule after its implementation class, so "DefaultRule" resolves to the class
        /// with that name.
        /// </summary>
        protected override string GetComponentName(MethodInfo method, object[] arguments)
        {
            var segment = arguments[0] as Segment;
            if (segment == null)
            {
                return base.GetComponentName(method, arguments);
            }

            string componentName;
            return !TryGetSegmentRule(segment, out componentName) ? base.GetComponentName(method, arguments) : componentName;
        }

        private CategoryLevel ConvertToCategoryLevel(Category.Levels level)
        {
            return _mapper.Map<CategoryLevel>(level);
        }
    
        private CategoryType ConvertToCategoryType(Category.Types type)
        {
            return _mapper.Map<CategoryType>(type);
        }

        private static bool IsMatch(AttributeBase templateAttribute, AttributeBase attribute)
        {
             // HasFlag succeeds when every flag set in the template is also set on the candidate.
             // A rule declared for levels A|B therefore matches a category of level A but not A|C,
             // and a template with no flags matches every candidate.
             var levelMatches = attribute.Levels.HasFlag(templateAttribute.Levels);
             var typeMatches = attribute.Types.HasFlag(templateAttribute.Types);
                    
             return levelMatches && typeMatches;
        }

        private static bool TryGetMatchingRuleForSeason(Segment segment, IReadOnlyCollection<IHandler> rules, out string componentName)
        {
            if (rules.Count == 0)
            {
                // Component defined for all seasons.
                componentName = "DefaultRule";
                return true;
            }
            
            var season = segment.ParentCategory.ParentEvent.CompetitionSetting.Season;
            // The key is the first run of digits in the season's enum name; for example, a name
            // such as Season2019 gives "2019". Rules are matched when that key appears anywhere in
            // their class name, and the first handler in order wins.
            var seasonString = Regex.Match(season.ToString(), "([0-9]+)").Value;
            var matchedRule = rules.FirstOrDefault(r => r.ComponentModel.Implementation.Name.Contains(seasonString));

            // Is there a rule for this season?
            if (matchedRule != null)
            {
                componentName = matchedRule.ComponentModel.Implementation.Name;
                return true;
            }

            // No rule for this season, search currect and all seasons before it.
            foreach (var historicalSeason in Enum
                         .GetValues<Season>()
                         .ToList()
                         .OrderByDescending(s => s)
                         .Where(s => s <= season))
            {
                // Seasons are visited from the current one downward by underlying enum value, so
                // the nearest earlier season with a matching rule class is chosen. Seasons whose
                // names contain no digits are skipped.
                var seasonName = Regex.Match(historicalSeason.ToString(), "([0-9]+)").Value;
                var historicaRule = rules.FirstOrDefault(r => r.ComponentModel.Implementation.Name.Contains(seasonName));

                if (historicaRule == null || string.IsNullOrEmpty(seasonName)) { continue; }

                componentName = historicaRule.ComponentModel.Implementation.Name;
                return true;
            }


            // This is reached when there are candidates but none names the current season or an
            // earlier one, so the method never returns false.
            componentName = "DefaultRule";
            return true;
        }

        private bool TryGetSegmentRule(Segment segment, out string componentName)
        {
            var category = segment.ParentCategory;
            var competitionSetting = category.ParentEvent.CompetitionSetting;

            if (!competitionSetting.IsInternationalCompetition() && segment.SegmentParameter != null)
            {
                componentName = "CustomRule";
                return true;
            }

            // AutoMapper converts the domain enums into the enum types the rule attributes use, so
            // the template flags and candidate flags can be compared.
            var categoryType = ConvertToCategoryType(category.Type);
            var categoryLevel = ConvertToCategoryLevel(category.Level);

            AttributeBase templateAttribute;
            Type attributeType;
            // Both pattern dance variants share one attribute type. Any other segment type leaves
            // the template null, and returning false hands naming back to the base selector.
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
                case Segment.Types.PatternDanceWithKeyPoint:
                case Segment.Types.PatternDanceWithoutKeyPoint:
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

            // Only each implementation's own, non-inherited attributes are read, and they must
            // have exactly the template's attribute type (subclasses are not compared). A handler
            // with several matching attributes appears once per attribute.
            var segmentRules =
                _kernel.GetHandlers(typeof(ISegmentRule))
                    .Select(
                        segmentRule => new
                        {
                            segmentRule,
                            attributes = Attribute.GetCustomAttributes(segmentRule.ComponentModel.Implementation, false).Cast<AttributeBase>()
                        })
                    .SelectMany(b => b.attributes, (b, attribute) => new { b, attribute })
                    .Where(b => b.attribute.GetType() == attributeType)
                    .Where(b => IsMatch(templateAttribute, b.attribute))
                    .Select(b => b.b.segmentRule)
                    .ToList();

            return TryGetMatchingRuleForSeason(segment, segmentRules, out componentName);
        }
    }
}
