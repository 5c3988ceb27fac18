/*
 * Normalises planned elements against an element catalogue for a given element group. Each
 * '+'-joined part of a unit name is looked up in ElementCache after its invalid signs are removed,
 * and the part is rewritten to the catalogue abbreviation, marked with "*" when invalid. Base
 * values are summed from the same lookups. Synchronized skating groups treat the whole unit as one
 * element and map it to its difficulty combination names.
 */
namespace MelbeVex.People.PlannedElements
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Infrastructure.BasicComponents;
    using Infrastructure.Common;
    using Infrastructure.DomainModel.Performance;
    using ServiceContracts.Athletes.PerformanceDetails;

    public class PlannedElementsConverter : IPlannedElementsConverter
    {
        /// <summary>
        /// The three finder properties must be set before any conversion, because every lookup goes
        /// through them.
        /// </summary>
        public IElementCache ElementCache { get; set; }
        public ILongNameFinder LongNameFinder { get; set; }
        public ITypeFinder TypeFinder { get; set; }

        /// <summary>
        /// Rewrites names and transitions but copies BaseValue unchanged and sets no ElementNo or
        /// LongName.
        /// </summary>
        public IList<PlannedElement> CheckElements(ElementGroup group, IList<PlannedElement> plannedElements)
        {
            return plannedElements.Select(unit => new PlannedElement
                {
                    UnitName = GetValidAbbreviation(unit.UnitName, group),
                    Transition = GetValidTransition(unit.Transition),
                    ElementGroup = unit.ElementGroup,
                    BaseValue = unit.BaseValue
                }).ToList();
        }

        /// <summary>
        /// Builds fresh elements numbered from 1 in list order, recomputing the long name and the
        /// base value from the catalogue.
        /// </summary>
        public IList<PlannedElement> CreateFromElements(ElementGroup group, IList<PlannedElement> plannedElements)
        {
            return plannedElements.Select((unit, index) => new PlannedElement
            {
                UnitName = GetValidAbbreviation(unit.UnitName, group),
                ElementNo = index + 1,
                LongName = GetUnitLongName(unit.UnitName, group),
                Transition = GetValidTransition(unit.Transition),
                BaseValue = GetValidBaseValue(unit.UnitName, group),
                ElementGroup = unit.ElementGroup
            }).ToList();
        }

        /// <summary>
        /// A null or empty unit returns an empty string.
        /// </summary>
        public string GetValidAbbreviation(string unit, ElementGroup group)
        {
            var validUnit = string.Empty;
            if (string.IsNullOrEmpty(unit))
            {
                return validUnit;
            }

            // For synchronized skating the whole unit is looked up at once, and the result can be
            // null when no difficulty combination matches.
            if (CheckSynchronizedSkating(group))
            {
                return GetAbbreviation(unit, group);
            }

            // Each part is rewritten and re-joined, so "P+Q" becomes "P'+Q'", and a part not in
            // the catalogue keeps its typed text.
            validUnit = unit.Split('+').Aggregate(validUnit, (current, s) => current + GetAbbreviation(s, group) + "+");
            validUnit = validUnit.TrimEnd('+');
            return validUnit;
        }

        public decimal GetValidBaseValue(string unit, ElementGroup @group)
        {
            if (string.IsNullOrEmpty(unit))
            {
                return 0;
            }

            // If a no-value element has neither a "B" nor a "1" variant, control falls through to
            // the per-part sum below.
            if (CheckSynchronizedSkating(group))
            {
                var element = GetElement(unit, group);
                if (TypeFinder.IsNoValueElement(element))
                {
                    var basicElement = GetElement(unit + "B", group);
                    if (basicElement != null)
                    {
                        return basicElement.BaseValue;
                    }

                    var firstLevelElement = GetElement(unit + "1", group);
                    if (firstLevelElement != null)
                    {
                        return firstLevelElement.BaseValue;
                    }
                }
                else
                {
                    return element?.BaseValue ?? 0;
                }
            }

            decimal baseValue = 0;
            // Parts add up independently; parts that are unknown or have no usable variant add 0,
            // e.g. parts valued 1.5 and 2.0 plus an unknown part give 3.5.
            foreach (var abbreviation in unit.Split('+'))
            {
                var element = GetElement(abbreviation, group);
                if (element != null)
                {
                    if (!TypeFinder.IsNoValueElement(element))
                    {
                        baseValue += element.BaseValue;
                        continue;
                    }

                    // A no-value jump takes the value of its "1"-prefixed form; other no-value
                    // elements try the suffixes "B", "WB" and then "1", and the first one found is
                    // used.
                    if (element.Abbreviation.IsJump())
                    {
                        var jump = GetElement("1" + abbreviation, group);
                        if (jump != null)
                        {
                            baseValue += jump.BaseValue;
                        }
                    }
                    else
                    {
                        var spin = GetElement(abbreviation + "B", group);
                        if (spin != null)
                        {
                            baseValue += spin.BaseValue;
                        }
                        else
                        {
                            var step = GetElement(abbreviation + "WB", group);
                            if (step != null)
                            {
                                baseValue += step.BaseValue;
                            }
                            else
                            {
                                var choreoSeq = GetElement(abbreviation + "1", group);
                                if (choreoSeq != null)
                                {
                                    baseValue += choreoSeq.BaseValue;
                                }
                            }
                        }
                    }
                }
            }

            return baseValue;
        }

        private static bool CheckSynchronizedSkating(ElementGroup @group) =>
            @group.HasFlag(ElementGroup.SynchronizedSkatingShortProgram) || @group.HasFlag(ElementGroup.SynchronizedSkatingFreeSkating);

        /// <summary>
        /// Catalogue lookup ignores invalid signs, but the invalid mark on the typed text decides
        /// whether "*" is appended.
        /// </summary>
        private string GetAbbreviation(string abbreviation, ElementGroup @group)
        {
            var element = GetElement(abbreviation.RemoveInvalidSigns(), group);
            if (element == null)
            {
                return abbreviation;
            }

            if (CheckSynchronizedSkating(group))
            {
                return GetDifficultyGroupName(abbreviation, element);
            }

            // Key points keep their typed spelling, while other elements are replaced by the
            // catalogue's abbreviation.
            if (abbreviation.IsInvalid())
            {
                return element.Abbreviation.IsKeyPoint()
                    ? abbreviation + "*"
                    : element.Abbreviation + "*";
            }

            return element.Abbreviation.IsKeyPoint()
                ? abbreviation
                : element.Abbreviation;
        }

        /// <summary>
        /// Returns null when the element is not a synchronized skating element or when no
        /// combination name matches the cleaned abbreviation case-insensitively.
        /// </summary>
        private static string GetDifficultyGroupName(string abbreviation, Element element)
        {
            if (!(element is ElementSynchronizedSkating synchronizedSkating))
            {
                return null;
            }

            var name = synchronizedSkating.DifficultyCombinations.FirstOrDefault(combination =>
                string.Equals(combination.Name?.ToLower(), abbreviation.RemoveInvalidSigns().ToLower()))?.Name;
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }

            var result = string.Empty;
            var names = name.Split('+');
            var units = abbreviation.Split('+');
            // Each typed part is swapped for the combination part at the same position, and "*" is
            // kept on the parts that were invalid, e.g. "a+b*" matching combination "A+B" gives
            // "A+B*".
            for (var index = 0; index < units.Length; index++)
            {
                var unit = units[index];
                var difficultyGroupName = names[index];
                result += unit.IsInvalid() ? $"{difficultyGroupName}*" : difficultyGroupName;
                result += "+";
            }

            return result.TrimEnd('+');
        }

        private Element GetElement(string abbreviation, ElementGroup group)
        {
            // Removing invalid signs here means the suffixed lookups in GetValidBaseValue also
            // search cleaned text.
            return ElementCache.FindElement(abbreviation.RemoveInvalidSigns(), group);
        }

        private string GetUnitLongName(string unit, ElementGroup group)
        {
            return string.IsNullOrEmpty(unit) ? string.Empty : LongNameFinder.GetLongNameFrom(unit, group);
        }

        private static string GetValidTransition(string transition)
        {
            // Normalises a null transition to an empty string and passes every other value through
            // unchanged.
            return !string.IsNullOrEmpty(transition) ? transition : string.Empty;
        }
    }
}
