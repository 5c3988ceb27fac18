/*
 * Turns each child of the "danceLiftBoxConfig" XML argument into one lift special validation rule,
 * resolved from the container by the child's local name. Each rule gets two arguments: "rule"
 * holds the element's text and "orRules" holds its Case children's text. The resulting array is
 * injected as the lift special rules, and it is empty when no config element is passed.
 */
using System.Xml.Linq;
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Context;
using Castle.MicroKernel.Resolvers.SpecializedResolvers;
using MelbeVex.Validator.Basic.Boxes.ElementValidation;

namespace MelbeVex.Validator.Installer;

public class DanceLiftSpecialValidationResolver : ArrayResolver
{
    public DanceLiftSpecialValidationResolver(IKernel kernel) : base(kernel)
    {
    }

    public DanceLiftSpecialValidationResolver(IKernel kernel, bool allowEmptyArray) : base(kernel, allowEmptyArray)
    {
    }

    public override object Resolve(CreationContext context, ISubDependencyResolver contextHandlerResolver,
        ComponentModel model, DependencyModel dependency)
    {
        List<IDanceLiftSpecialValidationRule> specialRules = [];
        // A missing argument and a non-XElement value both end here with an empty array.
        if (context.AdditionalArguments["danceLiftBoxConfig"] is not XElement danceLiftBoxConfig)
        {
            // no config defined for danceLiftBox -> return empty List
            return specialRules.ToArray();
        }

        foreach (XElement rule in danceLiftBoxConfig.Elements())
        {
            Arguments elementEdgeResolverContextArgument = [];
            // XElement.Value joins the text of all descendants, so any Case text is part of "rule"
            // too.
            elementEdgeResolverContextArgument.Add("rule", rule.Value);
            // E.g. two Case children holding "A" and "B" give orRules ["A","B"]; with no Case
            // children the array is empty.
            elementEdgeResolverContextArgument.Add("orRules", GetOrSettings(rule));

            IDanceLiftSpecialValidationRule currentRule =
                kernel.Resolve<IDanceLiftSpecialValidationRule>(rule.Name.LocalName,
                    elementEdgeResolverContextArgument);

            specialRules.Add(currentRule);
        }

        return specialRules.ToArray();
    }

    protected override bool CanSatisfy(Type itemType)
    {
        return itemType == typeof(IDanceLiftSpecialValidationRule);
    }

    protected override bool HasParameter(DependencyModel dependency)
    {
        // False only for the "danceLiftSpecialRules" dependency; paired with CanSatisfy this
        // narrows which dependencies this resolver handles.
        return !dependency.DependencyKey.Equals("danceLiftSpecialRules");
    }

    private static string[] GetOrSettings(XContainer rule)
    {
        return rule.Elements("Case").Select(xElement => xElement.Value).ToArray();
    }
}
