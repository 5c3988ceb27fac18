/*
 * Turns typed-factory requests for a validation program into constructor arguments read from the
 * segment's XML rules. GetArguments takes the caller's arguments and uses a resolved validation
 * manager to find the segment's year rule and segment rule. It then overlays values derived from
 * that XML. The free and short builders start from shared defaults, add parsed jump and spin
 * settings, and add box validators, each resolved from the kernel together with its XML node.
 * BuildFactoryComponent falls back to AllValidValidationProgram when the final argument set has at
 * most one entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Castle.Core;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Validator;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Extensions;
using MelbeVex.Validator.Basic;
using MelbeVex.Validator.Basic.Boxes;
using static MelbeVex.Validator.Basic.Boxes.JumpBox;
using MelbeVex.Validator.Basic.Boxes.Short;

namespace MelbeVex.Validator.Installer;

/// <summary>
/// Acts as a typed factory's component selector; Castle passes the result of GetArguments to
/// BuildFactoryComponent as additionalArguments.
/// </summary>
public class ValidationFactory : DefaultTypedFactoryComponentSelector
{
    #region Public Properties

    /// <summary>
    /// Must be assigned before GetArguments runs, because the XML lookup and every box validator
    /// are resolved through it.
    /// </summary>
    public IKernel Kernel { get; set; }

    #endregion

    #region Methods

    protected override Func<IKernelInternal, IReleasePolicy, object> BuildFactoryComponent(MethodInfo method, string componentName, Type componentType, Arguments additionalArguments)
    {
        // When the arguments hold at most one entry, the requested type is replaced by
        // AllValidValidationProgram. An example is a segment alone, either because its validation
        // year is None or because no XML configuration was found. When XML-derived entries are
        // present, the requested component type is built as usual.
        return base.BuildFactoryComponent(method, componentName, additionalArguments.Count <= 1 ? typeof(AllValidValidationProgram) : componentType, additionalArguments);
    }

    protected override Arguments GetArguments(MethodInfo method, object[] arguments)
    {
        // An empty set stands in when the base returns null, so the indexing and merging below
        // still work.
        Arguments argsFromBase = base.GetArguments(method, arguments) ?? new Arguments();
        // A missing key, or a value of another type, leaves segment null.
        var segment = argsFromBase.Contains("segment") ? argsFromBase["segment"] as Segment : null;
        // A segment without a validation year skips the XML lookup, so only the caller's arguments
        // reach the program.
        if (segment != null && segment.ValidationYear == ValidationYear.None)
        {
            return argsFromBase;
        }

        IDictionary<string, object> args = ObtainConfigurationFromXml(segment);

        // Null means there is no year rule and no pattern dance configuration applies, so the
        // caller's arguments are used unchanged.
        if (args == null)
        {
            return argsFromBase;
        }

        // XML-derived values overwrite caller arguments with the same name; for example, a
        // caller-supplied validationYear is replaced by the segment's own value.
        foreach (KeyValuePair<string, object> argument in args)
        {
            argsFromBase[argument.Key] = argument.Value;
        }

        return argsFromBase;
    }

    /// <summary>
    /// Builds arguments for a free segment. It starts from the free defaults, overrides them from
    /// JumpBox or, failing that, JumpBoxPairs, then adds spin settings and every box validator.
    /// Keys added with Add must not already be among the defaults, or Add throws.
    /// </summary>
    private IDictionary<string, object> GetAdditionalArgumentsForFree(XElement segmentRule, Segment segment)
    {
        IDictionary<string, object> args;

        // Without a segment rule only the defaults are returned, so no box config or box validator
        // keys exist.
        if (segmentRule == null)
        {
            return GetBasicArguments(segment);
        }

        args = GetBasicArguments(segment);

        XElement jumpBoxNode = segmentRule.Element("JumpBox");

        // JumpBoxPairs is read only when there is no JumpBox. Its node then also becomes
        // jumpBoxConfig and the source of the Check attribute.
        if (jumpBoxNode == null)
        {
            jumpBoxNode = segmentRule.Element("JumpBoxPairs");

            if (jumpBoxNode != null)
            {
                string attrVal = jumpBoxNode.Attribute("CombinationWith2Jumps")?.Value,
                    attrVal1 = jumpBoxNode.Attribute("CombinationWith3Jumps")?.Value;
                // A missing or unparsable flag counts as true: no attribute gives 1, "False" gives
                // 0 and "True" gives 1.
                bool repeat =
                    !bool.TryParse(jumpBoxNode.Attribute("CombinationRepetitionFlag")?.Value, out bool aux) || aux;

                // The array holds the two-jump count, the three-jump count and the repetition
                // flag. Here absent counts become -1, so CombinationWith2Jumps="2" alone yields
                // {2, -1, 1}.
                args["remainingJumpCombination"] = new[]
                {
                    ParseHelper.ParseInteger(attrVal, -1), ParseHelper.ParseInteger(attrVal1, -1), repeat ? 1 : 0
                };
            }
        }
        else
        {
            string attrVal = jumpBoxNode.Attribute("NoOfJumps")?.Value;

            // jumpCount, sequenceCount, firstJumpDifferent and sameTypeOfJumps are overwritten
            // only when their attribute is present; otherwise the defaults 0, 1, false and
            // int.MaxValue remain.
            if (attrVal != null)
            {
                args["jumpCount"] = ParseHelper.ParseInteger(attrVal, 0);
            }

            attrVal = jumpBoxNode.Attribute("CombinationWith2Jumps")?.Value;

            string attrVal1 = jumpBoxNode.Attribute("CombinationWith3Jumps")?.Value;

            bool repeat = !bool.TryParse(jumpBoxNode.Attribute("CombinationRepetitionFlag")?.Value, out bool aux) || aux;

            string attrVal2 = jumpBoxNode.Attribute("SequenceCount")?.Value;

            if (attrVal2 != null)
            {
                args["sequenceCount"] = ParseHelper.ParseInteger(attrVal2, 0);
            }

            if (bool.TryParse(jumpBoxNode.Attribute("FirstJumpDifferent")?.Value, out bool firstJumpDifferent))
            {
                args["firstJumpDifferent"] = firstJumpDifferent;
            }

            // In this branch absent counts parse to 0, so a JumpBox without combination attributes
            // yields {0, 0, 1}, the same as the default.
            args["remainingJumpCombination"] = new[]
            {
                ParseHelper.ParseInteger(attrVal, 0), ParseHelper.ParseInteger(attrVal1, 0), repeat ? 1 : 0
            };

            attrVal = jumpBoxNode.Attribute("SameTypeOfJumps")?.Value;

            if (attrVal != null)
            {
                args["sameTypeOfJumps"] = ParseHelper.ParseInteger(attrVal, 0);
            }
        }

        // With neither node present, checkTypeJumpBox keeps its default of None.
        if (jumpBoxNode != null)
        {
            args["checkTypeJumpBox"] = GetCheckTypeJumpBox(jumpBoxNode);
        }

        Category.Types categoryType = segment.ParentCategory.Type;
        ValidationYear year = segment.ValidationYear;

        // A null node is still stored; the program resolver treats a present but null
        // jumpBoxConfig as a request for no jump box validator.
        args.Add("jumpBoxConfig", jumpBoxNode);

        XElement spinBoxNode = segmentRule.Element("SpinBox");

        // Fly entrance and change-of-foot requirements are read only on this free path; a missing
        // attribute gives 0.
        if (spinBoxNode != null)
        {
            object flyEntrance = GetRequiredFlyEntrance(spinBoxNode);
            object changeOfFoot = GetRequiredChangeOfFoot(spinBoxNode);
            args.Add("requiredFlyEntrance", flyEntrance);
            args.Add("requiredChangeOfFoot", changeOfFoot);
        }

        // Stored even when null, which makes the resolver supply no spin box validator.
        args.Add("spinBoxConfig", spinBoxNode);

        // Null when the rule has no DanceLiftBox, which makes the resolver supply no dance lift
        // validator.
        IDanceLiftBoxValidator danceLiftBox = ObtainDanceBox(segmentRule);
        args.Add("DanceLiftBox", danceLiftBox);

        IEdgeElementBoxValidator edgeElementBox = ObtainEdgeElementBox(segmentRule);
        args.Add("EdgeElementBox", edgeElementBox);

        IEnumerable<ITypedBoxValidator> typedBoxValidators = ObtainTypedBoxes(segmentRule, year, categoryType);
        args.Add("TypedBoxValidators", typedBoxValidators.ToArray());

        // Simple, lady/man combination and synchronized boxes are merged into one array in that
        // order.
        var otherValidators = ObtainSimpleBoxes(segmentRule).ToList();
        otherValidators.AddRange(ObtainCombinationLadyManBoxes(segmentRule));
        otherValidators.AddRange(ObtainSynchronizedBoxes(segmentRule, year, categoryType));
        args.Add("OtherValidators", otherValidators.ToArray());



        return args;
    }

    /// <summary>
    /// Builds arguments for every segment that is not free. Unlike the free path, it reads only the
    /// Check attribute from JumpBox, ignores JumpBoxPairs and spin requirements, and starts from
    /// the three-key short defaults.
    /// </summary>
    private IDictionary<string, object> GetAdditionalArgumentsForShort(XElement segmentRule, Segment segment)
    {
        IDictionary<string, object> args;

        // Pattern dance segments and missing rules get only the defaults; the caller adds the
        // pattern dance config afterwards.
        if (segment.IsPatternDanceSegment() || segmentRule == null)
        {
            return GetBasicArguments(segment);
        }

        args = GetBasicArguments(segment);

        XElement jumpBoxNode = segmentRule.Element("JumpBox");

        if (jumpBoxNode != null)
        {
            args["checkTypeJumpBox"] = GetCheckTypeJumpBox(jumpBoxNode);
        }

        // Both configs are stored even when null, which tells the resolver to leave the matching
        // box out.
        args.Add(new KeyValuePair<string, object>("jumpBoxConfig", jumpBoxNode));
        args.Add(new KeyValuePair<string, object>("spinBoxConfig", segmentRule.Element("SpinBox")));

        Category.Types categoryType = segment.ParentCategory.Type;
        ValidationYear year = segment.ValidationYear;
        IDanceLiftBoxValidator danceLiftBox = ObtainDanceBox(segmentRule);
        args.Add("DanceLiftBox", danceLiftBox);

        IEdgeElementBoxValidator edgeElementBox = ObtainEdgeElementBox(segmentRule);
        args.Add("EdgeElementBox", edgeElementBox);

        IEnumerable<ITypedBoxValidator> typedBoxValidators = ObtainTypedBoxes(segmentRule, year, categoryType);
        args.Add("TypedBoxValidators", typedBoxValidators.ToArray());

        var otherValidators = ObtainSimpleBoxes(segmentRule).ToList();
        otherValidators.AddRange(ObtainCombinationLadyManBoxes(segmentRule));
        otherValidators.AddRange(ObtainSynchronizedBoxes(segmentRule, year, categoryType));
        args.Add("OtherValidators", otherValidators.ToArray());

        return args;
    }

    /// <summary>
    /// Both paths share these defaults: no jump box check, the segment's year, and noJumps set only
    /// for ice dance. Short segments stop here; all other segments also get the jump defaults that
    /// the free builder may override.
    /// </summary>
    private static IDictionary<string, object> GetBasicArguments(Segment segment)
    {
        var args =
            new Dictionary<string, object>
            {
                { "checkTypeJumpBox", CheckTypeJumpBox.None },
                {"validationYear", segment.ValidationYear },
                {"noJumps",  segment.ParentCategory.Type == Category.Types.IceDance }
            };

        if (segment.IsShortSegment())
        {
            return args;
        }

        args.Add("jumpCount", 0);
        args.Add("remainingJumpCombination", new[] { 0, 0, 1 });
        args.Add("sequenceCount", 1);
        args.Add("sameTypeOfJumps", int.MaxValue);
        args.Add("firstJumpDifferent", false);
        return args;
    }

    /// <summary>
    /// An absent or unrecognised Check attribute yields None; the value is returned boxed for the
    /// argument dictionary.
    /// </summary>
    private static object GetCheckTypeJumpBox(XElement rule)
    {
        CheckTypeJumpBox value = CheckTypeJumpBox.None;
        if (Enum.TryParse(rule.Attribute("Check")?.Value, out CheckTypeJumpBox temp))
        {
            value = temp;
        }

        return value;
    }

    /// <summary>
    /// A missing element, a missing attribute or unparsable text falls back to 0.
    /// </summary>
    private static int GetCount(XElement rule)
    {
        return ParseHelper.ParseInteger(rule?.Attribute("MaxCount")?.Value, 0);
    }

    private static object GetRequiredChangeOfFoot(XElement rule)
    {
        return ParseHelper.ParseInteger(rule?.Attribute("RequiredChangeOfFoot")?.Value, 0);
    }

    private static object GetRequiredFlyEntrance(XElement rule)
    {
        return ParseHelper.ParseInteger(rule?.Attribute("RequiredFly")?.Value, 0);
    }

    /// <summary>
    /// Maps the ElementDeduction attribute. Any other value, including none, gives Yes for
    /// synchronized skating and No for every other category; for example, a pairs rule without the
    /// attribute returns No.
    /// </summary>
    private static TriState GetTriStateElementDeduction(XElement element, Category.Types categoryType)
    {
        switch (element.Attribute("ElementDeduction")?.Value)
        {
            case "Yes":
                return TriState.Yes;
            case "No":
                return TriState.No;
            case "Optional":
                return TriState.Optional;
            default:
                if (categoryType == Category.Types.SynchronizedSkating)
                {
                    return TriState.Yes;
                }

                break;
        }

        return TriState.No;
    }

    /// <summary>
    /// Resolves one validator per CombinationLadyManBox. A text-only element passes its text as
    /// identificationName, while an element with children passes an empty string. An unrecognised
    /// Type falls back to the enum's zero value. ToList resolves everything now, so enumerating the
    /// result again does not resolve new instances.
    /// </summary>
    private IEnumerable<IBoxValidator> ObtainCombinationLadyManBoxes(XContainer thisRule)
    {
        IEnumerable<XElement> nodes = thisRule.Elements("CombinationLadyManBox");

        return nodes.Select(
            combinationLadyManBox => Kernel.Resolve<IBoxValidator>(
                new Arguments
                {
                    { "combinationLadyManBoxConfig", combinationLadyManBox },
                    { "identificationName", combinationLadyManBox.HasElements ? string.Empty : combinationLadyManBox.Value },
                    { "combinationLadyManType", (CombinationLadyManType)(Enum.TryParse(combinationLadyManBox.Attribute("Type")?.Value, out CombinationLadyManType type) ? (int)type : 0) }
                })).ToList();
    }

    /// <summary>
    /// Uses the validation manager for three chained lookups: the document, the rule for the
    /// segment's year, and the rule for this segment. The manager is released before any arguments
    /// are built.
    /// </summary>
    private IDictionary<string, object> ObtainConfigurationFromXml(Segment segment)
    {
        IValidationManager? manager = Kernel.Resolve<IValidationManager>();

        XDocument? doc = manager?.GetValidation(segment);

        XElement? yearRule = manager?.GetRulesForOneYear(doc, segment.ValidationYear);

        XElement? rule = manager?.GetRuleForSegment(yearRule, segment);

        // Released right after the lookups; the XML elements it returned stay in use below.
        Kernel.ReleaseComponent(manager);

        var patternDanceConfig = new KeyValuePair<string, object>("patternDanceConfig", doc?.Root?.Element("PatternDances"));

        // Without a year rule, only a pattern dance segment in a document with a PatternDances
        // section gets arguments: the defaults plus that section. Everything else returns null.
        if (yearRule == null)
        {
            if (patternDanceConfig.Value == null)
            {
                return null;
            }

            if (!segment.IsPatternDanceSegment())
            {
                return null;
            }

            var basicArguments = GetBasicArguments(segment);
            basicArguments.Add(new KeyValuePair<string, object>(patternDanceConfig.Key, patternDanceConfig.Value));
            return basicArguments;
        }

        // Free segments use the free builder, and every other segment, pattern dance included,
        // uses the short builder; rule may be null here.
        IDictionary<string, object> args = segment.IsFreeSegment()
            ? GetAdditionalArgumentsForFree(rule, segment)
            : GetAdditionalArgumentsForShort(rule, segment);

        // Added even when null, so the resolver supplies no pattern dance validator in that case.
        args.Add(patternDanceConfig.Key, patternDanceConfig.Value);

        return args;
    }

    private IDanceLiftBoxValidator ObtainDanceBox(XContainer thisRule)
    {
        XElement danceNode = thisRule.Element("DanceLiftBox");

        if (danceNode == null)
        {
            return null;
        }

        // Only the exact, case-sensitive text "Yes" turns the combination check on; "yes" or a
        // missing attribute gives false.
        bool combination = danceNode.Attribute("Combination")?.Value.Equals("Yes") ?? false;

        return Kernel.Resolve<IDanceLiftBoxValidator>(
            new Arguments
            {
                { "danceLiftBoxConfig", danceNode },
                { "checkCombinationLift", combination }
            });
    }

    private IEdgeElementBoxValidator ObtainEdgeElementBox(XContainer thisRule)
    {
        XElement edgeNode = thisRule.Element("EdgeElementBox");

        if (edgeNode == null)
        {
            return null;
        }

        // Same rule as the dance lift box: only "Yes" turns the combination check on.
        bool combination = edgeNode.Attribute("Combination")?.Value.Equals("Yes") ?? false;

        return Kernel.Resolve<IEdgeElementBoxValidator>(
            new Arguments
            {
                { "edgeElementBoxConfig", edgeNode },
                { "checkEdgeElementCombination", combination }
            });
    }

    /// <summary>
    /// Resolves the component named SimpleBox once per SimpleBox element, in document order.
    /// </summary>
    private IEnumerable<IBoxValidator> ObtainSimpleBoxes(XContainer thisRule)
    {
        IList<IBoxValidator> result = new List<IBoxValidator>();

        foreach (XElement simpleBox in thisRule.Elements("SimpleBox"))
        {
            // A text-only box such as <SimpleBox>X</SimpleBox> gains a child
            // <Or><Case>X</Case></Or> inside the loaded document, and its text node stays. After
            // that change it has child elements, so a later pass over the same element does not
            // wrap it again.
            if (!simpleBox.HasElements)
            {
                var newOr = new XElement("Or");
                var newCase = new XElement("Case");
                newOr.Add(newCase);
                newCase.Value = simpleBox.Value;
                simpleBox.Add(newOr);
            }

            // A missing or unrecognised Check attribute keeps None.
            CheckTypeBox checkType = CheckTypeBox.None;

            if (Enum.TryParse(simpleBox.Attribute("Check")?.Value, out CheckTypeBox value))
            {
                checkType = value;
            }

            IBoxValidator simpleBoxValidator = Kernel.Resolve<IBoxValidator>(
                "SimpleBox", new Arguments
                {
                    { "jumpBoxConfig", simpleBox },
                    { "checkType", checkType }
                });
            result.Add(simpleBoxValidator);
        }

        return result;
    }

    /// <summary>
    /// Resolves one synchronized validator per SynchronizedTypedBox whose first listed type parses;
    /// all other boxes are skipped.
    /// </summary>
    private IEnumerable<IBoxValidator> ObtainSynchronizedBoxes(
        XContainer thisRule,
        ValidationYear validationYear,
        Category.Types categoryType)
    {
        IList<ISynchronizedBoxValidator> result = new List<ISynchronizedBoxValidator>();

        foreach (XElement synchronizedTypedBoxNode in thisRule.Elements("SynchronizedTypedBox"))
        {
            string[] types = synchronizedTypedBoxNode.Attribute("Type")?.Value.Split(',');

            if (types == null || types.Length < 1 || !Enum.TryParse(types[0], out SynchronizedType type))
            {
                continue;
            }

            // The remaining comma-separated names are combined with OR, and unparsable ones are
            // ignored; for example, with valid names X and Y, "X,bogus,Y" yields X | Y.
            for (int i = 1; i < types.Length; i++)
            {
                if (Enum.TryParse(types[i], out SynchronizedType nextType))
                {
                    type |= nextType;
                }
            }

            // A missing or unknown RepetitionType becomes None.
            if (!Enum.TryParse(synchronizedTypedBoxNode.Attribute("RepetitionType")?.Value, out RepetitionType repetitionType))
            {
                repetitionType = RepetitionType.None;
            }

            TriState elementDeduction = GetTriStateElementDeduction(synchronizedTypedBoxNode, categoryType);

            // maxCount is the MaxCount attribute, or 0 when it is absent.
            ISynchronizedBoxValidator validator = Kernel.Resolve<ISynchronizedBoxValidator>(
                new Arguments
                {
                    { "jumpBoxConfig", synchronizedTypedBoxNode },
                    { "synchronizedType", type },
                    { "repetitionType", repetitionType },
                    { "validationYear", validationYear },
                    { "elementDeduction", elementDeduction },
                    { "noJumps", categoryType == Category.Types.IceDance },
                    { "maxCount", GetCount(synchronizedTypedBoxNode) }
                });
            result.Add(validator);
        }

        return result;
    }

    /// <summary>
    /// Resolves one typed validator per TypedBox whose Type names a NonJumpType; other boxes are
    /// skipped. The Groups text is passed as rule, or an empty string when it is absent.
    /// </summary>
    private IEnumerable<ITypedBoxValidator> ObtainTypedBoxes(
        XContainer thisRule,
        ValidationYear validationYear,
        Category.Types categoryType)
    {
        IList<ITypedBoxValidator> result = new List<ITypedBoxValidator>();

        foreach (XElement typedBox in thisRule.Elements("TypedBox"))
        {
            if (!Enum.TryParse(typedBox.Attribute("Type")?.Value, out NonJumpType nonJumpType))
            {
                continue;
            }

            if (!Enum.TryParse(typedBox.Attribute("RepetitionType")?.Value, out RepetitionType repetitionType))
            {
                repetitionType = RepetitionType.None;
            }

            TriState elementDeduction = GetTriStateElementDeduction(typedBox, categoryType);

            var validator =
                Kernel.Resolve<ITypedBoxValidator>(
                    new Arguments
                    {
                        {
                            "jumpBoxConfig",
                            typedBox
                        },
                        {
                            "noneJumpType",
                            nonJumpType
                        },
                        {
                            "repetitionType",
                            repetitionType
                        },
                        {
                            "validationYear",
                            validationYear
                        },
                        {
                            "elementDeduction",
                            elementDeduction
                        },
                        {
                            "rule",
                            typedBox.Attribute("Groups")?.Value ?? string.Empty
                        },
                        { "noJumps",  categoryType == Category.Types.IceDance }
                    });
            result.Add(validator);
        }

        return result;
    }

    #endregion
}
