/*
 * Resolves element abbreviations, possibly joined with '+', into printable long names. The
 * GetLongNameFrom overloads look each part up in ElementCache. They use the element's
 * "PrintNamesGenerator" long name when there is one, and otherwise call GetGeneratedLongName,
 * which asks a selector from LongNameSelectorFactory to build the name from the abbreviation text.
 * Parts that cannot be resolved become the marker "Non valid Elm.", which GetLongNameOdfFrom
 * rewrites as "Invalid element". ElementCache and LongNameSelectorFactory are settable properties
 * and must be assigned before any method that uses them.
 */
using System.Text;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Mapping.Performance;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Settings.Helpers
{
    public class LongNameFinder : ILongNameFinder
    {
        /// <summary>
        /// Exact, case-sensitive codes that may stand as their own '+'-separated part in ice dance
        /// or synchronized skating even when the cache has no name for them. They are printed
        /// unchanged.
        /// </summary>
        private readonly string[] _difficultyGroups =
        {
            "s", "sB", "s1", "s2", "s3", "s4", "pi", "piB", "pi1", "pi2", "pi3", "pi4", "fm", "fmB", "fm1", "fm2", "fm3",
            "fm4", "piv", "tr", "cd", "d1", "d2", "d3", "d4"
        };

        public IElementCache ElementCache { get; set; }
        public ILongNameSelectorFactory LongNameSelectorFactory { get; set; }

        /// <summary>
        /// Unlike the GetLongNameFrom overloads, one invalid part here turns the whole result into
        /// the marker. Parts that produce no name are skipped without adding a '+'. For "3Lz+2T",
        /// if the selector's creators name both parts, the result is the two names joined by '+'.
        /// </summary>
        public string GetGeneratedLongName(string abbreviation, ElementGroup elementGroup)
        {
            var sb = new StringBuilder();
            var split = abbreviation.Split('+');

            foreach (var s in split)
            {
                if (CheckForInvalidElement(s))
                {
                    return GetNoValidElement();
                }

                var longNameFrom = GetLongName(s, elementGroup);

                if (!string.IsNullOrEmpty(longNameFrom))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append('+');
                    }

                    sb.Append(longNameFrom);
                }
            }

            // When no part produced a name, a non-empty abbreviation becomes the marker. Reaching
            // this point with an empty abbreviation returns empty.
            if (sb.Length <= 0 && abbreviation.Length > 0)
            {
                return GetNoValidElement();
            }

            return sb.ToString();
        }

        public string GetLongNameFrom(string abbreviation, ElementGroup elementGroup)
        {
            var sb = new StringBuilder();
            // For ice dance and synchronized skating, the whole abbreviation, '+' included, must
            // be a known element before the parts are examined.
            if (CheckSynchronizedSkating(elementGroup) && ElementCache.FindElement(abbreviation, elementGroup) == null)
            {
                return GetNoValidElement();
            }

            var split = abbreviation.Split('+');
            foreach (var s in split)
            {
                if (sb.Length > 0)
                {
                    sb.Append('+');
                }

                // Each part is resolved on its own and a failure does not stop the loop. A result
                // can therefore mix names and markers, such as a name followed by "+Non valid
                // Elm.".
                var element = ElementCache.FindElementName(s, elementGroup);
                if (element == null)
                {
                    // A part missing from the cache survives only as a difficulty-group code in
                    // ice dance or synchronized skating. Anything else becomes the marker.
                    sb.Append(CheckDifficultyGroup(s, elementGroup) ? s : GetNoValidElement());
                }
                else if (CheckForInvalidElement(s))
                {
                    sb.Append(GetNoValidElement());
                }
                else
                {
                    // A stored "PrintNamesGenerator" entry wins. Otherwise the name is generated
                    // from the cached element's abbreviation, not from the part as typed.
                    if (!element.AdditionalNames.TryGetValue("PrintNamesGenerator", out var value))
                    {
                        sb.Append(GetGeneratedLongName(element.Abbreviation, elementGroup));
                    }
                    else
                    {
                        sb.Append(value.LongName);
                    }
                }
            }

            return sb.ToString();
        }

        public string GetLongNameFrom(string abbreviation, Segment segment)
        {
            // Follows the same steps as the ElementGroup overload, with three differences. An
            // empty abbreviation returns empty at once, the group comes from the segment, and
            // parts are looked up by segment.
            if (string.IsNullOrEmpty(abbreviation))
            {
                return string.Empty;
            }
            var sb = new StringBuilder();

            var elementGroup = segment.GetElementGroup();
            if (CheckSynchronizedSkating(elementGroup) && ElementCache.FindElement(abbreviation, elementGroup) == null)
            {
                return GetNoValidElement();
            }

            var split = abbreviation.Split('+');
            foreach (var s in split)
            {
                if (sb.Length > 0)
                {
                    sb.Append('+');
                }

                var element = ElementCache.FindElementName(s, segment);
                if (element == null)
                {
                    sb.Append(CheckDifficultyGroup(s, elementGroup) ? s : GetNoValidElement());
                }
                else if (CheckForInvalidElement(s))
                {
                    sb.Append(GetNoValidElement());
                }
                else
                {
                    if (!element.AdditionalNames.TryGetValue("PrintNamesGenerator", out var value))
                    {
                        sb.Append(GetGeneratedLongName(element.Abbreviation, elementGroup));
                    }
                    else
                    {
                        sb.Append(value.LongName);
                    }
                }
            }

            return sb.ToString();
        }

        public string GetLongNameFrom(Element element)
        {
            // A null element, or one whose abbreviation IsInvalid flags, yields the marker instead
            // of a name.
            if (element == null || CheckForInvalidElement(element.Abbreviation))
            {
                return GetNoValidElement();
            }

            if (!element.AdditionalNames.TryGetValue("PrintNamesGenerator", out var value))
            {
                return GetGeneratedLongName(element.Abbreviation, element.Group);
            }

            return value.LongName;
        }

        public string GetLongNameOdfFrom(string abbreviation, Segment segment)
        {
            var longNameFrom = GetLongNameFrom(abbreviation, segment);
            // Every occurrence of the marker is replaced, so each bad part in a '+' list becomes
            // "Invalid element".
            if (longNameFrom.Contains(GetNoValidElement()))
            {
                longNameFrom = longNameFrom.Replace(GetNoValidElement(), "Invalid element");
            }

            return longNameFrom;
        }

        private bool CheckDifficultyGroup(string abbreviation, ElementGroup group)
        {
            // True only for ice dance or synchronized skating groups with an exact match, so "s1"
            // passes and "S1" does not.
            return CheckSynchronizedSkating(group) && Array.Exists(_difficultyGroups, s => s.Equals(abbreviation));
        }

        private static bool CheckForInvalidElement(string abbreviation)
        {
            return abbreviation.IsInvalid();
        }

        private static bool CheckSynchronizedSkating(ElementGroup group)
        {
            // True when the group contains the whole ice dance flag set or the whole synchronized
            // skating flag set.
            return group.HasFlag(ElementGroup.AllIceDance) || group.HasFlag(ElementGroup.AllSynchronizedSkating);
        }

        private string GetLongName(string abbreviation, ElementGroup elementGroup)
        {
            // A selector is created for the group on each call and handed back to the factory
            // right after use.
            var longNameSelector = LongNameSelectorFactory.Create(elementGroup);
            var longName = longNameSelector.GetLongName(abbreviation);
            LongNameSelectorFactory.Release(longNameSelector);
            return longName;
        }

        private static string GetNoValidElement()
        {
            return "Non valid Elm.";
        }
    }
}
