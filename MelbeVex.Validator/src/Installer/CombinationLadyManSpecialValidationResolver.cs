/*
 * Builds the array of combination special validation rules that the container injects, from an XML
 * config passed in as an additional creation argument. Each child element of that config becomes
 * one rule. Its local name picks the named component to resolve, its Case children become the
 * "orRules" argument, and "noJumps" is set to true for every rule. With no config element the
 * array is empty.
 */
using System.Xml.Linq;
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Context;
using Castle.MicroKernel.Resolvers.SpecializedResolvers;
using MelbeVex.Validator.Basic.Boxes.ElementValidation;

namespace MelbeVex.Validator.Installer;

public class CombinationLadyManSpecialValidationResolver : ArrayResolver
{
    public CombinationLadyManSpecialValidationResolver(IKernel kernel) : base(kernel)
    {
    }

    public CombinationLadyManSpecialValidationResolver(IKernel kernel, bool allowEmptyArray) : base(kernel, allowEmptyArray)
    {
    }

    public override object Resolve(CreationContext context, ISubDependencyResolver contextHandlerResolver,
        ComponentModel model, DependencyModel dependency)
    {
        List<ICombinationLadyManSpecialValidationRule> specialRules = [];
        // The `is not` pattern covers both a missing argument and a value of another type, and
        // either one yields an empty array rather than a failure.
        if (context.AdditionalArguments["combinationLadyManBoxConfig"] is not XElement combinationLadyManBoxConfig)
        {
            // no config defined for combinationLadyManBox -> return empty List
            return specialRules.ToArray();
        }

        // The rules keep the order of the child elements. E.g. <X><Case>A</Case><Case>B</Case></X>
        // resolves component "X" with orRules ["A","B"].
        foreach (XElement orConfig in combinationLadyManBoxConfig.Elements())
        {
            Arguments orResolverContextArgument = [];
            orResolverContextArgument.Add("orRules", GetOrSettings(orConfig));
            orResolverContextArgument.Add("noJumps", true);

            ICombinationLadyManSpecialValidationRule currentRule =
                kernel.Resolve<ICombinationLadyManSpecialValidationRule>(orConfig.Name.LocalName,
                    orResolverContextArgument);

            specialRules.Add(currentRule);
        }

        return specialRules.ToArray();
    }

    protected override bool CanSatisfy(Type itemType)
    {
        return itemType == typeof(ICombinationLadyManSpecialValidationRule);
    }

    protected override bool HasParameter(DependencyModel dependency)
    {
        // Returns false only for the dependency keyed "combinationLadyManSpecialRules"; together
        // with CanSatisfy this limits which dependencies this resolver takes on.
        return !dependency.DependencyKey.Equals("combinationLadyManSpecialRules");
    }

    private static string[] GetOrSettings(XContainer rule)
    {
        return rule.Elements("Case").Select(xElement => xElement.Value).ToArray();
    }
}
