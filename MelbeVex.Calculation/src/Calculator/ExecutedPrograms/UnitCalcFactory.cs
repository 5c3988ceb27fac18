/*
 * Builds one score calculator per unit of a performance. SecondHalfBonusUnitsCalc marks which
 * units earn the second-half bonus. Each unit's name is resolved into performed elements through
 * ElementCache and PerformedElementFactory. These are packed with the competition's trimming rule
 * and the segment rule's factors into a UnitCalcParameter, and UnitCalcFactory2 creates the
 * calculator that fits the category. All injected properties must be set before
 * GetUnitCalculatorsFor or Dispose is called.
 */
using System;
using System.Collections.Generic;
using MelbeVex.Calculation.Calculator.ExecutedPrograms.Units;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Calculation.Calculator.ExecutedPrograms
{
    /// <summary>
    ///     Factory to create an <see cref="IUnitCalc" />.
    /// </summary>
    public class UnitCalcFactory : IUnitCalcFactory
    {
        /// <summary>
        /// Segment whose category, competition setting and rules feed every calculator this factory
        /// builds; it is fixed once the constructor has run.
        /// </summary>
        private readonly Segment _segment;

        /// <see cref="IUnitCalcFactory.ElementCache" />.
        public IElementCache ElementCache { get; set; }

        /// <see cref="IUnitCalcFactory.NameFinder" />.
        public INameFinder NameFinder { get; set; }

        /// <see cref="IUnitCalcFactory.PerformedElementFactory" />.
        public IPerformedElementFactory PerformedElementFactory { get; set; }

        /// <see cref="IUnitCalcFactory.SecondHalfBonusUnitsCalc" />.
        public ISecondHalfBonusUnitsCalc SecondHalfBonusUnitsCalc { get; set; }

        /// <see cref="IUnitCalcFactory.SegmentRuleFactory" />.
        public ISegmentRuleFactory SegmentRuleFactory { get; set; }

        /// <see cref="IUnitCalcFactory2" />.
        public IUnitCalcFactory2 UnitCalcFactory2 { get; set; }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="executedProgram"><see cref="ExecutedProgram" />.</param>
        public UnitCalcFactory(ExecutedProgram executedProgram)
        {
            // A program whose Result is null throws a NullReferenceException here, before any
            // property is injected.
            _segment = executedProgram.Result.ParentSegment;
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="segment"><see cref="Segment" />.</param>
        public UnitCalcFactory(Segment segment)
        {
            _segment = segment;
        }

        /// <see cref="IUnitCalcFactory.Dispose" />
        public void Dispose(IList<IUnitCalc> unitCalcList)
        {
            // Calculators are released one by one through UnitCalcFactory2, the same object that
            // created them in CreateUnitCalcFrom.
            foreach (var unitCalc in unitCalcList)
            {
                UnitCalcFactory2.Dispose(unitCalc);
            }
        }

        /// <see cref="IUnitCalcFactory.GetUnitCalculatorsFor" />
        public IList<IUnitCalc> GetUnitCalculatorsFor(IList<Unit> units)
        {
            return GetAllUnits(units);
        }

        /// <summary>
        ///     Get list of calculator for all the units from the given unit list.
        /// </summary>
        /// <param name="units">Unit list.</param>
        /// <returns>List of calculator for all the units.</returns>
        private List<IUnitCalc> GetAllUnits(ICollection<Unit> units)
        {
            var result = new List<IUnitCalc>();

            // Pairs each unit with a flag telling whether it gets the second-half bonus. One
            // calculator is made per pair, so the result follows the pairs returned here, not the
            // input list.
            var secondHalfBonusUnits = SecondHalfBonusUnitsCalc.GetSecondHalfBonusUnits(units, _segment);

            var category = _segment.ParentCategory;

            foreach (var unitAndBonusPair in secondHalfBonusUnits)
            {
                var elementAbbreviation = new[] {unitAndBonusPair.Key.ElementName};

                // Outside synchronized skating a combined name is split at each '+', so "3T+2T"
                // becomes two element names; synchronized skating names are looked up whole.
                if (category.Type != Category.Types.SynchronizedSkating)
                {
                    elementAbbreviation = unitAndBonusPair.Key.ElementName.Split('+');
                }

                var performedElements = GetPerformedElements(elementAbbreviation);

                var trimmedMean = category.ParentEvent.CompetitionSetting.TrimmedMean;

                // A rule is fetched for every unit and disposed right after its bonus, repetition
                // and sequence factors are copied, so no calculator keeps a reference to it.
                var segmentRule = SegmentRuleFactory.FindRuleFrom(_segment);

                var unitCalcParameter = new UnitCalcParameter
                {
                    Elements = performedElements,
                    UnitName = unitAndBonusPair.Key.ElementName,
                    TrimmedMean = trimmedMean,
                    IsSecondHalf = unitAndBonusPair.Value,
                    SecondHalfBonusFactor = segmentRule.CreditForHighlight,
                    RepetitionFactor = segmentRule.RepetitionFactor,
                    SequenceFactor = segmentRule.SequenceFactor
                };

                SegmentRuleFactory.Dispose(segmentRule);

                // The calculator type is only consulted for the US categories; all other
                // categories are chosen by type alone.
                var calculator = CreateUnitCalcFrom(category.Type, category.CalculatorType, unitCalcParameter);

                result.Add(calculator);
            }

            return result;
        }

        /// <summary>
        ///     Create an <see cref="IUnitCalc" /> from the given element type.
        /// </summary>
        /// <param name="elementType"><see cref="Category.Types" />.</param>
        /// <param name="calculatorType">
        ///     <see cref="Category.CalculatorTypes" />.
        /// </param>
        /// <param name="unitCalcParameter">
        ///     <see cref="UnitCalcParameter" />.
        /// </param>
        /// <returns><see cref="IUnitCalc" />.</returns>
        private IUnitCalc CreateUnitCalcFrom(Category.Types elementType, Category.CalculatorTypes? calculatorType,
            UnitCalcParameter unitCalcParameter)
        {
            // Ice dance, solo ice dance, synchronized skating and the singles and pairs group each
            // map to a fixed calculator. Any category type not listed throws
            // ArgumentOutOfRangeException.
            switch (elementType)
            {
                case Category.Types.IceDance:
                    return UnitCalcFactory2.GetUnitCalcIceDance(unitCalcParameter);

                case Category.Types.SoloIceDance:
                    return UnitCalcFactory2.GetUnitCalcSoloIceDance(unitCalcParameter);

                case Category.Types.Pairs:
                case Category.Types.Men:
                case Category.Types.Ladies:
                    return UnitCalcFactory2.GetUnitCalcSinglesAndPairs(unitCalcParameter);

                case Category.Types.SynchronizedSkating:
                    return UnitCalcFactory2.GetUnitCalcSynchronizedSkating(unitCalcParameter);

                case Category.Types.UsSingles:
                case Category.Types.UsTeams:
                case Category.Types.UsCouples:
                    // US categories choose by calculator type, and Default is treated like
                    // SinglesAndPairs. A null calculator type reaches the default branch and
                    // throws.
                    switch (calculatorType)
                    {
                        case Category.CalculatorTypes.SinglesAndPairs:
                        case Category.CalculatorTypes.Default:
                            return UnitCalcFactory2.GetUnitCalcSinglesAndPairs(unitCalcParameter);

                        case Category.CalculatorTypes.IceDance:
                            return UnitCalcFactory2.GetUnitCalcIceDance(unitCalcParameter);

                        case Category.CalculatorTypes.SynchronizedSkating:
                            return UnitCalcFactory2.GetUnitCalcSynchronizedSkating(unitCalcParameter);

                        case Category.CalculatorTypes.SoloIceDance:
                            return UnitCalcFactory2.GetUnitCalcSoloIceDance(unitCalcParameter);

                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        ///     Get  <see cref="IPerformedElement" /> from the given element name.
        /// </summary>
        /// <param name="elementNames">Element names.</param>
        /// <returns>
        ///     <see cref="IPerformedElement" /> of the given element name.
        /// </returns>
        private List<IPerformedElement> GetPerformedElements(IEnumerable<string> elementNames)
        {
            var result = new List<IPerformedElement>();

            foreach (var elementName in elementNames)
            {
                // Empty pieces, such as the one a trailing '+' leaves after splitting, and names
                // that IsInvalid rejects are skipped without a trace.
                if (string.IsNullOrEmpty(elementName) || elementName.IsInvalid())
                {
                    continue;
                }

                var element = ElementCache.FindElement(elementName, _segment);

                // Names the cache cannot resolve are dropped, so the list may be shorter than the
                // names or even empty. For an empty list the base value sums to 0, and the
                // calculators then return a score of 0.
                if (element == null)
                {
                    continue;
                }

                var performedElement = PerformedElementFactory.Create(element);
                result.Add(performedElement);
            }

            return result;
        }
    }
}
