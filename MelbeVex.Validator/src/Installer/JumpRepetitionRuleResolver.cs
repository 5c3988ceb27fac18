/*
 * Builds the IJumpRepetitionRule array for a Castle Windsor dependency from an XML jump box
 * configuration. The configuration is passed in the resolution context's additional arguments
 * under "jumpBoxConfig". Resolve walks the children of the JumpRepetitionRules element. For each
 * child, the static Get helpers turn its attributes and RepetitionFlag children into named
 * arguments, and the kernel resolves the component registered under the child's element name. A
 * missing configuration or a missing JumpRepetitionRules element gives an empty array. CanSatisfy
 * and HasParameter decide which dependencies this resolver takes.
 */
using System;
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
    public class JumpRepetitionRuleResolver : CollectionResolver
    {
        public JumpRepetitionRuleResolver(IKernel kernel, bool allowEmptyCollections = false)
            : base(kernel, allowEmptyCollections)
        {
        }

        public override object Resolve(
            CreationContext context,
            ISubDependencyResolver contextHandlerResolver,
            ComponentModel model,
            DependencyModel dependency)
        {
            // Every return path hands back an array, so an unconfigured box gives an empty
            // IJumpRepetitionRule[] and never null.
            var repetitionRules = new List<IJumpRepetitionRule>();
            // The as cast turns a value that is not an XElement into null, which takes the early
            // return below.
            var jumpBoxConfig = context.AdditionalArguments["jumpBoxConfig"] as XElement;
            if (jumpBoxConfig == null)
            {
                return repetitionRules.ToArray();
            }
            var jumpRepetitionRule = jumpBoxConfig.Element("JumpRepetitionRules");
            if (jumpRepetitionRule == null)
            {
                return repetitionRules.ToArray();
            }

            // Every child is used whatever its name, and its local name becomes the component key
            // in the kernel call below, so each name must match a registered IJumpRepetitionRule.
            foreach (var repetitionRule in jumpRepetitionRule.Elements())
            {
                // Castle matches these keys by name to the constructor parameters of the resolved
                // rule type.
                var arguments = new Arguments
                {
                    { "maxCount", GetMaxCount(repetitionRule) },
                    { "elementLevel", GetElementLevel(repetitionRule) },
                    { "condition", GetCondition(repetitionRule) },
                    { "revolutionCount", GetMaxRevolutions(repetitionRule) },
                    { "flagElementLevel", GetFlagElementLevel(repetitionRule) },
                    { "flagStartFrom", GetFlagStartFrom(repetitionRule) }
                };
                var jumpRepetitionRuleObj = kernel.Resolve<IJumpRepetitionRule>(repetitionRule.Name.LocalName, arguments);
                repetitionRules.Add(jumpRepetitionRuleObj);
            }
            return repetitionRules.ToArray();
        }

        protected override bool CanSatisfy(Type itemType)
        {
            return itemType == typeof(IJumpRepetitionRule);
        }

        protected override bool HasParameter(DependencyModel dependency)
        {
            // Returns false only for the dependency keyed "jumpRepetitionRules"; together with
            // CanSatisfy this narrows which dependencies this resolver answers.
            return !dependency.DependencyKey.Equals("jumpRepetitionRules");
        }

        private static string[] GetCondition(XElement repetitionRule)
        {
            var attribute = repetitionRule?.Attribute("Condition");
            // Splits on commas without trimming, so "A, B" gives "A" and " B". A missing or empty
            // attribute gives an empty array.
            return !string.IsNullOrEmpty(attribute?.Value) ? attribute.Value.Split(',') : Array.Empty<string>();
        }

        private static ElementLevel GetElementLevel(XElement element)
        {
            // Matching is exact and case-sensitive, so a missing attribute or any other text, such
            // as "solo", falls to Both.
            switch (element.Attribute("ElementLevel")?.Value)
            {
                case "Solo":
                    return ElementLevel.Solo;
                case "Combo":
                    return ElementLevel.Combo;
                default:
                    return ElementLevel.Both;
            }
        }

        private static ElementLevel[] GetFlagElementLevel(XContainer repetitionRule)
        {
            // Gives one entry per RepetitionFlag child in document order, the same order
            // GetFlagStartFrom uses, so index i of both arrays describes the same flag.
            return repetitionRule.Elements("RepetitionFlag").Select(GetElementLevel).ToArray();
        }

        private static int[] GetFlagStartFrom(XContainer repetitionRule)
        {
            // A flag without StartFrom passes null to ParseHelper.ParseInteger, with 1 as the
            // fallback.
            return repetitionRule.Elements("RepetitionFlag")
                .Select(repetitionFlagRule => repetitionFlagRule.Attribute("StartFrom"))
                .Select(startFrom => ParseHelper.ParseInteger(startFrom?.Value, 1)).ToArray();
        }

        private static int GetMaxCount(XElement rule)
        {
            var attribute = rule?.Attribute("MaxCount");
            // The fallback here is int.MaxValue, unlike the 0 used for MaxCount in
            // JumpSpecialValidationResolver.
            return ParseHelper.ParseInteger(attribute?.Value, int.MaxValue);
        }

        private static int[] GetMaxRevolutions(XElement repetitionRule)
        {
            var maxRevolutions = new List<int>();
            // Runs six times: i = 0 and i = 1 both read Revolution1, then i = 2 to 5 read
            // Revolution2 to Revolution5. For Revolution1="2" and Revolution3="All" the result is
            // [2, 2, -1, int.MaxValue, -1, -1].
            for (int i = 0; i <= 5; i++)
            {
                string preFix = i == 0 ? "Revolution" + (i + 1) : "Revolution" + i;
                var rev = repetitionRule?.Attribute(preFix);
                // A missing or empty attribute is marked -1, which keeps it apart from an explicit
                // "0".
                if (string.IsNullOrEmpty(rev?.Value))
                {
                    maxRevolutions.Add(-1);
                    continue;
                }
                // The exact text "All" is stored as int.MaxValue. Other text is parsed with
                // fallback 0.
                if (string.Equals(rev.Value, "All"))
                {
                    maxRevolutions.Add(int.MaxValue);
                    continue;
                }
                maxRevolutions.Add(ParseHelper.ParseInteger(rev.Value, 0));
            }
            return maxRevolutions.ToArray();
        }
    }
}
