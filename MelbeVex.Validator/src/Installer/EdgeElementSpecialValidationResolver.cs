/*
 * Resolves the edge element special validation rules from the XML passed as the
 * "edgeElementBoxConfig" creation argument. Every child element yields one rule, resolved by its
 * local name as the component key. The element's text goes in as "rule" and its Case children's
 * texts go in as "orRules". Rules keep the document order, and without a config the injected array
 * is empty.
 */
using System.Xml.Linq;
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Context;
using Castle.MicroKernel.Resolvers.SpecializedResolvers;
using MelbeVex.Validator.Basic.Boxes.ElementValidation;

namespace MelbeVex.Validator.Installer;

public class EdgeElementSpecialValidationResolver : ArrayResolver
{
    public EdgeElementSpecialValidationResolver(IKernel kernel) : base(kernel)
    {
    }

    public EdgeElementSpecialValidationResolver(IKernel kernel, bool allowEmptyArray) : base(kernel, allowEmptyArray)
    {
    }

    public override object Resolve(CreationContext context, ISubDependencyResolver contextHandlerResolver,
        ComponentModel model, DependencyModel dependency)
    {
        List<IEdgeElementSpecialValidationRule> specialRules = [];

        // Both an absent argument and one of another type return an empty array here.
        if (context.AdditionalArguments["edgeElementBoxConfig"] is not XElement edgeElementBoxConfig)
        {
            // no config defined for edgeElementBox -> return empty List
            return specialRules.ToArray();
        }

        foreach (XElement rule in edgeElementBoxConfig.Elements())
        {
            Arguments elementEdgeResolverContextArgument = [];
            // Value concatenates all descendant text, Case children included.
            elementEdgeResolverContextArgument.Add("rule", rule.Value);
            // E.g. <X><Case>A</Case></X> passes rule "A" and orRules ["A"].
            elementEdgeResolverContextArgument.Add("orRules", GetOrSettings(rule));

            IEdgeElementSpecialValidationRule currentRule =
                kernel.Resolve<IEdgeElementSpecialValidationRule>(rule.Name.LocalName,
                    elementEdgeResolverContextArgument);

            specialRules.Add(currentRule);
        }

        return specialRules.ToArray();
    }

    protected override bool CanSatisfy(Type itemType)
    {
        return itemType == typeof(IEdgeElementSpecialValidationRule);
    }

    protected override bool HasParameter(DependencyModel dependency)
    {
        // Returns false only for "edgeElementSpecialRules", which together with CanSatisfy
        // restricts this resolver to that dependency.
        return !dependency.DependencyKey.Equals("edgeElementSpecialRules");
    }

    private static string[] GetOrSettings(XContainer rule)
    {
        return rule.Elements("Case").Select(xElement => xElement.Value).ToArray();
    }
}
