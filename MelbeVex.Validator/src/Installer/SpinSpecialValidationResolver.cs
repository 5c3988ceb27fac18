/*
 * Creates one ISpinSpecialValidationRule for each child of the "spinBoxConfig" element from the
 * resolution context. Unlike the jump resolvers, it resolves by service type alone, so the
 * element's name does not select the implementation. The NoPositionSpinAllowed flag is read once
 * from the configuration root and shared by every rule. Each rule also gets fly-entrance and
 * change-of-foot tri-states and a combined SpinType value built from its Move children. A missing
 * configuration gives an empty array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Context;
using Castle.MicroKernel.Resolvers.SpecializedResolvers;
using MelbeVex.Validator.Basic;
using MelbeVex.Validator.Basic.Boxes.ElementValidation;
using static MelbeVex.Validator.Basic.Boxes.ElementValidation.Spin;

namespace MelbeVex.Validator.Installer
{
    public class SpinSpecialValidationResolver : ArrayResolver
    {
        public SpinSpecialValidationResolver(IKernel kernel) : base(kernel)
        {
        }

        public SpinSpecialValidationResolver(IKernel kernel, bool allowEmptyArray) : base(kernel, allowEmptyArray)
        {
        }

        public override object Resolve(CreationContext context, ISubDependencyResolver contextHandlerResolver,
            ComponentModel model, DependencyModel dependency)
        {
            var specialValidationRules = new List<ISpinSpecialValidationRule>();
            var spinBoxConfig = context.AdditionalArguments["spinBoxConfig"] as XElement;
            if (spinBoxConfig == null)
            {
                return specialValidationRules.ToArray();
            }

            // Read once before the loop, so every rule gets the same root-level value.
            var npsa = GetNoPositionSpinAllowed(spinBoxConfig);

            // Every child element is used whatever its name; nothing is excluded here.
            foreach (var specialValidationRuleElement in spinBoxConfig.Elements())
            {
                // A new Arguments instance is built for each element, so values from one rule
                // never carry over to the next.
                var arguments = new Arguments
                {
                    { "noPositionSpinAllowed", npsa }
                };
                var flyEntrance = GetTriStateAttribute(specialValidationRuleElement, "Fly");
                arguments.Add("flyEntrance", flyEntrance);
                var changeOfFoot = GetTriStateAttribute(specialValidationRuleElement, "ChangeOfFoot");
                arguments.Add("changeOfFoot", changeOfFoot);
                var move = GetSpinTypeAttribute(specialValidationRuleElement);
                arguments.Add("move", move);
                var rule =
                    kernel.Resolve<ISpinSpecialValidationRule>(arguments);
                specialValidationRules.Add(rule);
            }
            return specialValidationRules.ToArray();
        }

        protected override bool CanSatisfy(Type itemType)
        {
            return itemType == typeof(ISpinSpecialValidationRule);
        }

        protected override bool HasParameter(DependencyModel dependency)
        {
            // Returns false only for the dependency keyed "specialValidationRules"; together with
            // CanSatisfy this narrows which dependencies this resolver answers.
            return !dependency.DependencyKey.Equals("specialValidationRules");
        }

        private static object GetNoPositionSpinAllowed(XElement rule)
        {
            // Returns a boxed bool. A missing attribute gives true, while a present attribute
            // gives true only for the exact text "Yes", so "No" and "yes" both give false.
            return rule.Attribute("NoPositionSpinAllowed")?.Value.Equals("Yes") ?? true;
        }

        private static SpinType GetSpinTypeAttribute(XContainer spin)
        {
            var moveVariations = spin.Elements("Move");
            var allowedTypes = SpinType.None;
            // Each Move text that parses is OR-ed into the result, so two parsable values A and B
            // give A | B. Text that does not parse is skipped. Enum.TryParse also accepts a
            // comma-separated list inside one Move.
            foreach (var moveVariation in moveVariations)
            {
                if (Enum.TryParse(moveVariation.Value, out SpinType type))
                {
                    allowedTypes |= type;
                }
            }

            // If no Move child parsed to a non-None value, including when none are present, the
            // rule allows SpinType.All instead of nothing.
            if (allowedTypes == SpinType.None)
            {
                allowedTypes = SpinType.All;
            }
            return allowedTypes;
        }

        private static TriState GetTriStateAttribute(XElement spin, string name)
        {
            var attr = spin.Attribute(name)?.Value;
            // Matching is exact and case-sensitive. A missing attribute or any text other than
            // "Yes" or "No" gives Optional.
            switch (attr)
            {
                case "Yes":
                    return TriState.Yes;
                case "No":
                    return TriState.No;
                default:
                    return TriState.Optional;
            }
        }
    }
}
