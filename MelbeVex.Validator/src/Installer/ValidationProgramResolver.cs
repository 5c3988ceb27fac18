/*
 * Supplies the box validator dependencies of a validation program while Castle builds it, using
 * the arguments the factory prepared. A box whose config argument is present but null becomes
 * null. Otherwise a registered implementation is chosen by matching its class name against the
 * segment type and category. If none matches, jump and spin boxes use their free or short
 * interfaces, and other boxes use a plain resolve.
 */
using System;
using System.Linq;
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Context;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Extensions;
using MelbeVex.Validator.Basic.Boxes;
using MelbeVex.Validator.Basic.Boxes.Free;
using MelbeVex.Validator.Basic.Boxes.Short;

namespace MelbeVex.Validator.Installer;

public class ValidationProgramResolver : ISubDependencyResolver
{
    #region Fields

    private readonly IKernel _containerKernel;

    #endregion

    #region Constructors

    public ValidationProgramResolver(IKernel containerKernel)
    {
        _containerKernel = containerKernel;
    }

    #endregion

    #region ISubDependencyResolver Members

    /// <summary>
    /// Applies only while the container builds an IValidationProgram and the dependency is one of
    /// the six box validator interfaces.
    /// </summary>
    public bool CanResolve(
        CreationContext context,
        ISubDependencyResolver contextHandlerResolver,
        ComponentModel model,
        DependencyModel dependency)
    {
        bool canResolveJumpValidatorTemp = dependency.TargetType == typeof(IJumpBoxValidator);
        bool canResolveSpinBoxValidatorTemp = dependency.TargetType == typeof(ISpinBoxValidator);
        bool canResolveDanceLiftBoxValidatorTemp = dependency.TargetType == typeof(IDanceLiftBoxValidator);
        bool canResolveEdgeElementBoxValidatorTemp = dependency.TargetType == typeof(IEdgeElementBoxValidator);
        bool canResolveTypedBoxValidatorTemp = dependency.TargetType == typeof(ITypedBoxValidator);
        bool canResolvePatternDanceBoxValidatorTemp = dependency.TargetType == typeof(IPatternDanceBoxValidator);

        return (canResolveSpinBoxValidatorTemp || canResolveDanceLiftBoxValidatorTemp ||
               canResolveJumpValidatorTemp || canResolveTypedBoxValidatorTemp ||
               canResolvePatternDanceBoxValidatorTemp || canResolveEdgeElementBoxValidatorTemp) &&
               context.RequestedType == typeof(IValidationProgram);
    }

    public object Resolve(
        CreationContext context,
        ISubDependencyResolver contextHandlerResolver,
        ComponentModel model,
        DependencyModel dependency)
    {
        var segment = context.AdditionalArguments["segment"] as Segment;
        IHandler[] validators = _containerKernel.GetHandlers(dependency.TargetType);

        // Each check fires only when the key exists, its value is null and the dependency is the
        // matching interface. The program then receives a null box; a missing key does not count.
        if (CheckBoxValidatorIsNull(context, dependency, "jumpBoxConfig", typeof(IJumpBoxValidator)))
        {
            return null;
        }

        if (CheckBoxValidatorIsNull(context, dependency, "spinBoxConfig", typeof(ISpinBoxValidator)))
        {
            return null;
        }

        if (CheckBoxValidatorIsNull(context, dependency, "patternDanceConfig", typeof(IPatternDanceBoxValidator)))
        {
            return null;
        }

        if (CheckBoxValidatorIsNull(context, dependency, "DanceLiftBox", typeof(IDanceLiftBoxValidator)))
        {
            return null;
        }

        if (CheckBoxValidatorIsNull(context, dependency, "EdgeElementBox", typeof(IEdgeElementBoxValidator)))
        {
            return null;
        }

        if (validators.Length != 0)
        {
            foreach (IHandler validator in validators)
            {
                // Without a segment no name can be matched, so resolution drops to the fallbacks
                // below.
                if (segment == null)
                {
                    break;
                }

                string segmentType = segment.SegmentType.ToString();
                // The first handler whose class name starts with the segment type text wins, and
                // for pairs the name must also contain Pairs. For example, for a pairs segment of
                // type Free the name must start with Free and contain Pairs.
                bool rule1 = !validator.ComponentModel.Implementation.Name.StartsWith(segmentType);
                bool rule2 = segment.ParentCategory.Type == Category.Types.Pairs &&
                             !validator.ComponentModel.Implementation.Name.Contains("Pairs");

                if (rule1 || rule2)
                {
                    continue;
                }

                return validator.ResolveAndHandleDuplicateKey(context);
            }
        }

        // The free interface is used only for a free segment; a short or null segment gets the
        // short interface.
        if (dependency.TargetType == typeof(IJumpBoxValidator))
        {
            return _containerKernel.Resolve(
                (segment != null && segment.IsFreeSegment()) ? typeof(IFreeJumpBoxValidator) : typeof(IShortJumpBoxValidator),
                context.AdditionalArguments);
        }

        if (dependency.TargetType == typeof(ISpinBoxValidator))
        {
            return _containerKernel.Resolve(
                (segment != null && segment.IsFreeSegment()) ? typeof(IFreeSpinBoxValidator) : typeof(IShortSpinBoxValidator),
                context.AdditionalArguments);
        }

        // Other box types resolve their own interface with the same arguments.
        return _containerKernel.Resolve(dependency.TargetType, context.AdditionalArguments);
    }

    private static bool CheckBoxValidatorIsNull(CreationContext context, DependencyModel dependency, string argument, Type validator)
    {
        if (!context.AdditionalArguments.Contains(argument))
        {
            return false;
        }

        return context.AdditionalArguments[argument] == null && dependency.TargetType == validator;
    }

    #endregion
}
