/*
 * Builds the IJumpSpecialValidationRule array from every child of the "jumpBoxConfig" element
 * except JumpRepetitionRules, which JumpRepetitionRuleResolver reads. Each child's local name
 * selects the registered component. Its arguments combine values parsed from that element by the
 * static Get helpers with three context-wide values passed through unchanged: checkTypeJumpBox,
 * validationYear and noJumps. Every rule receives the same full set of argument keys, whatever the
 * element's name. A missing configuration gives an empty array.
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
using static MelbeVex.Validator.Basic.Boxes.ElementValidation.JumpCombination;
using static MelbeVex.Validator.Basic.Boxes.ElementValidation.MaxJump;

namespace MelbeVex.Validator.Installer
{
    public class JumpSpecialValidationResolver : ArrayResolver
    {
        public JumpSpecialValidationResolver(IKernel kernel) : base(kernel)
        {
        }

        public JumpSpecialValidationResolver(IKernel kernel, bool allowEmptyArray) : base(kernel, allowEmptyArray)
        {
        }

        public override object Resolve(CreationContext context, ISubDependencyResolver contextHandlerResolver,
            ComponentModel model, DependencyModel dependency)
        {
            var specialValidationRules = new List<IJumpSpecialValidationRule>();
            var jumpBoxConfig = context.AdditionalArguments["jumpBoxConfig"] as XElement;
            if (jumpBoxConfig == null)
            {
                return specialValidationRules.ToArray();
            }

            // Holds at most one element. Element returns only the first JumpRepetitionRules child,
            // so any later one with that name would still be treated as a special rule.
            var excludeElementCollections = new List<XElement>();
            var jumpRepetitionRule = jumpBoxConfig.Element("JumpRepetitionRules");
            if (jumpRepetitionRule != null)
            {
                excludeElementCollections.Add(jumpRepetitionRule);
            }
            // XElement does not override Equals, so Except removes the excluded element by
            // reference.
            foreach (var specialValidationRuleElement in jumpBoxConfig.Elements().Except(excludeElementCollections))
            {
                // The checkTypeJumpBox, validationYear and noJumps values come straight from the
                // resolution context and are the same for every rule in this loop.
                var arguments = new Arguments
                {
                    { "condition", GetCondition(specialValidationRuleElement) },
                    { "orRules", GetOrRules(specialValidationRuleElement) },
                    { "isRequired", GetIsRequired(specialValidationRuleElement) },
                    { "checkType", GetCheckType(specialValidationRuleElement) },
                    { "checkTypeJumpBox", context.AdditionalArguments["checkTypeJumpBox"] },
                    { "checkTypeCaseCombination", GetCheckTypeCaseCombination(specialValidationRuleElement) },
                    { "maxRevolutions", GetMaxRevolutions(specialValidationRuleElement) },
                    { "maxJumps", GetMaxJumps(specialValidationRuleElement) },
                    { "maxCount", GetCount(specialValidationRuleElement) },
                    { "validationYear", context.AdditionalArguments["validationYear"] },
                    { "noJumps", context.AdditionalArguments["noJumps"] }
                };
                var rule =
                    kernel.Resolve<IJumpSpecialValidationRule>(specialValidationRuleElement.Name.LocalName, arguments);
                specialValidationRules.Add(rule);
            }
            return specialValidationRules.ToArray();
        }

        protected override bool CanSatisfy(Type itemType)
        {
            return itemType == typeof(IJumpSpecialValidationRule);
        }

        protected override bool HasParameter(DependencyModel dependency)
        {
            return !dependency.DependencyKey.Equals("jumpSpecialRules");
        }

        private static object GetCheckType(XElement rule)
        {
            // Returns a boxed CheckTypeJump for MaxJump and a boxed CheckTypeJumpCombination for
            // JumpCombination. Any other element name gives null. Inside each branch, a missing or
            // unparsable Check attribute leaves None.
            if (string.Equals(rule?.Name.LocalName, "MaxJump"))
            {
                var checkType = CheckTypeJump.None;

                // Enum.TryParse is case-sensitive here and also accepts numeric strings, so
                // Check="1" maps to whichever member has value 1.
                if (Enum.TryParse(rule.Attribute("Check")?.Value, out CheckTypeJump postionValue))
                {
                    checkType = postionValue;
                }
                return checkType;
            }
            else if (string.Equals(rule?.Name.LocalName, "JumpCombination"))
            {
                var checkType = CheckTypeJumpCombination.None;
                if (Enum.TryParse(rule.Attribute("Check")?.Value, out CheckTypeJumpCombination postionValue))
                {
                    checkType = postionValue;
                }
                return checkType;
            }
            return null;
        }

        private static object GetCheckTypeCaseCombination(XElement rule)
        {
            // Only JumpCombination carries this value. It is read from the Check attribute of the
            // first Or child, and it is None when that child or attribute is absent or does not
            // parse.
            if (!string.Equals(rule?.Name.LocalName, "JumpCombination"))
            {
                return null;
            }
            var conditionRules = rule.Element("Or");
            var checkType = CheckTypeCaseCombination.None;
            if (Enum.TryParse(conditionRules?.Attribute("Check")?.Value, out CheckTypeCaseCombination postionValue))
            {
                checkType = postionValue;
            }
            return checkType;
        }

        private static string[] GetCondition(XElement rule)
        {
            var condition = rule?.Attribute("Condition");
            return !string.IsNullOrEmpty(condition?.Value) ? condition.Value.Split(',') : Array.Empty<string>();
        }

        private static int GetCount(XElement rule)
        {
            var attribute = rule?.Attribute("MaxCount");
            // The fallback is 0. JumpRepetitionRuleResolver uses int.MaxValue for the same
            // attribute name.
            return ParseHelper.ParseInteger(attribute?.Value, 0);
        }

        private static bool GetIsRequired(XElement rule)
        {
            var attribute = rule?.Attribute("Required");
            // Only the exact text "Yes" gives true, so "yes", "No" and a missing attribute all
            // give false.
            return attribute?.Value.Equals("Yes") == true;
        }

        private static int GetMaxJumps(XElement rule)
        {
            var attribute = rule?.Attribute("MaxJumps");
            // When MaxJumps is absent, 2 is passed as the fallback.
            return ParseHelper.ParseInteger(attribute?.Value, 2);
        }

        private static int[] GetMaxRevolutions(XElement rule)
        {
            var maxRevolutions = new List<int>();

            // Always five entries, from Revolution1 to Revolution5, each parsed with fallback 0. A
            // missing attribute and "0" therefore look alike, unlike the -1 marker in
            // JumpRepetitionRuleResolver.
            for (int i = 1; i <= 5; i++)
            {
                var att = rule?.Attribute($"Revolution{i}");
                var rev = ParseHelper.ParseInteger(att?.Value, 0);

                maxRevolutions.Add(rev);
            }
            return maxRevolutions.ToArray();
        }

        private static string[] GetOrRules(XElement rule)
        {
            IEnumerable<XElement> orCasesFlat;
            // An element with no child elements uses its own text as the single case. For example,
            // an element whose text is "ABC" gives ["ABC"], and an empty element gives [""].
            // JumpCombination without children gives no cases.
            if (!rule.HasElements)
            {
                if (!string.Equals(rule.Name.LocalName, "JumpCombination"))
                {
                    // The temporary Case element only carries the text, and its Value is returned
                    // at once.
                    var orCaseFlat = new XElement("Case")
                    {
                        Value = rule.Value
                    };
                    return new[] { orCaseFlat.Value };
                }
                return Array.Empty<string>();
            }
            // MaxJump and JumpCombination keep their cases under the first Or child, and an absent
            // Or gives an empty array. Other rule types list Case children directly.
            if (string.Equals(rule.Name.LocalName, "MaxJump") || string.Equals(rule.Name.LocalName, "JumpCombination"))
            {
                orCasesFlat = rule.Element("Or")?.Elements("Case") ?? new List<XElement>();
            }
            else
            {
                orCasesFlat = rule.Elements("Case");
            }
            return orCasesFlat.Select(xElement => xElement.Value).ToArray();
        }
    }
}
