/*
 * Creates one IPatternDanceRule for each Dance child of the "patternDanceConfig" element from the
 * resolution context. Every rule is resolved under the fixed component name "PatternDanceRule", so
 * the element's name does not choose the implementation. The id, name, type, key-points flag and
 * abbreviation list for each rule are read from the Dance element's attributes and its Or/Case
 * children. Children with other names are skipped, and a missing configuration gives an empty
 * array.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Context;
using Castle.MicroKernel.Resolvers.SpecializedResolvers;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Validator.Basic;
using MelbeVex.Validator.Basic.Boxes.ElementValidation;

namespace MelbeVex.Validator.Installer
{
    public class PatternDanceRuleResolver : CollectionResolver
    {
        public PatternDanceRuleResolver(IKernel kernel, bool allowEmptyCollections = false)
            : base(kernel, allowEmptyCollections)
        {
        }

        public override object Resolve(CreationContext context, ISubDependencyResolver contextHandlerResolver,
            ComponentModel model, DependencyModel dependency)
        {
            var patternDanceRules = new List<IPatternDanceRule>();
            var patternDanceConfig = context.AdditionalArguments["patternDanceConfig"] as XElement;
            if (patternDanceConfig == null)
            {
                return patternDanceRules.ToArray();
            }
            var allRules = patternDanceConfig.Elements("Dance").ToList();
            // This early return gives the same empty array the loop would produce with no Dance
            // elements.
            if (!allRules.Any())
            {
                return patternDanceRules.ToArray();
            }
            foreach (var rule in allRules)
            {
                // A missing Id is parsed with fallback 0. A missing Name or Type becomes an empty
                // string rather than null.
                var arguments = new Arguments
                {
                    { "id", ParseHelper.ParseInteger(rule.Attribute("Id")?.Value, 0) },
                    { "name", rule.Attribute("Name")?.Value ?? string.Empty },
                    { "type", rule.Attribute("Type")?.Value ?? string.Empty },
                    { "keyPoints", GetTriStateDance(rule) },
                    { "abbreviations", (IEnumerable<string>)GetAbbreviations(rule) }
                };
                var patternDanceRuleObj =
                    kernel.Resolve<IPatternDanceRule>("PatternDanceRule", arguments);
                patternDanceRules.Add(patternDanceRuleObj);
            }
            return patternDanceRules.ToArray();
        }

        protected override bool CanSatisfy(System.Type itemType)
        {
            return itemType == typeof(IPatternDanceRule);
        }

        protected override bool HasParameter(DependencyModel dependency)
        {
            // Returns false only for the dependency keyed "patternDanceRules"; together with
            // CanSatisfy this narrows which dependencies this resolver answers.
            return !dependency.DependencyKey.Equals("patternDanceRules");
        }

        private static string[]? GetAbbreviations(XContainer patternDanceRule)
        {
            // Only Case elements under the first Or child count. Their text values are kept in
            // document order.
            var orCases = patternDanceRule.Element("Or")?.Elements("Case");
            return orCases?.Select(orCase => orCase.Value).ToArray();
        }

        private static TriState GetTriStateDance(XElement element)
        {
            var attr = element.Attribute("KeyPoints")?.Value;
            // Matching is exact and case-sensitive. A missing attribute or unknown text falls to
            // Optional, the same result as an explicit "Optional".
            switch (attr)
            {
                case "Yes":
                    return TriState.Yes;
                case "No":
                    return TriState.No;
                case "Optional":
                    return TriState.Optional;
                default:
                    return TriState.Optional;
            }
        }
    }
}
