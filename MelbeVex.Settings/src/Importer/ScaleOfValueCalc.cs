/*
 * Fills the five negative and five positive grade-of-execution steps of an Element with point
 * values derived from its base value. Each public method first makes sure both step objects exist.
 * It then takes BaseValueCalc when that is positive and otherwise BaseValue, and writes base value
 * times a per-step factor, rounded to two places, onto the same element it returns. The ice dance
 * and singles/pairs methods choose their factor table through TypeFinder, which must be set before
 * they run. The synchronized method uses one fixed table.
 */
using System;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Settings.Importer
{
    public class ScaleOfValueCalc : IScaleOfValueCalc
    {
        /// <summary>
        /// Assigned from outside; if it is null, the ice dance and singles/pairs methods throw on
        /// their type lookup.
        /// </summary>
        public ITypeFinder TypeFinder { get; set; }
 
        public Element SovForIceDanceElement(Element element, Season season)
        {
            InitGoe(element);

            SkatingElementType elementType = TypeFinder.GetSkatingElementType(element.Abbreviation);
            // A BaseValueCalc of zero or below falls back to BaseValue.
            decimal baseValue = element.BaseValueCalc > 0 ? element.BaseValueCalc : element.BaseValue;
            if (elementType == SkatingElementType.ChoreographicElement)
            {
                // Minus steps for choreographic elements run from 20% to 100% of base; with base
                // 1.1 they are 1.10, 0.88, 0.66, 0.44 and 0.22.
                element.GoeMinus.Five = GetScaleOfValue(baseValue, (decimal) 1.0);
                element.GoeMinus.Four = GetScaleOfValue(baseValue, (decimal) 0.8);
                element.GoeMinus.Three = GetScaleOfValue(baseValue, (decimal) 0.6);
                element.GoeMinus.Two = GetScaleOfValue(baseValue, (decimal) 0.4);
                element.GoeMinus.One = GetScaleOfValue(baseValue, (decimal) 0.2);
                // The abbreviation is upper-cased first, so "ChRs" also matches. With base 1.1 the
                // plus steps come to 0.83, 1.65, 2.48, 3.30 and 4.13, because midpoints such as
                // 0.825 round up.
                if (element.Abbreviation.ToUpper().Contains("CHRS"))
                {
                    element.GoePlus.One = GetScaleOfValue(baseValue, (decimal) 0.75);
                    element.GoePlus.Two = GetScaleOfValue(baseValue, (decimal) 1.5);
                    element.GoePlus.Three = GetScaleOfValue(baseValue, (decimal) 2.25);
                    element.GoePlus.Four = GetScaleOfValue(baseValue, (decimal) 3);
                    element.GoePlus.Five = GetScaleOfValue(baseValue, (decimal) 3.75);
                }
                else
                {
                    // With the same base 1.1, these factors give 0.83, 1.66, 2.49, 3.32 and 4.15,
                    // so the results differ from the CHRS table from the second step on.
                    element.GoePlus.One = GetScaleOfValue(baseValue, 0.7545454545454545454545454545m);
                    element.GoePlus.Two = GetScaleOfValue(baseValue, 1.5090909090909090909090909091m);
                    element.GoePlus.Three = GetScaleOfValue(baseValue, 2.2636363636363636363636363636m);
                    element.GoePlus.Four = GetScaleOfValue(baseValue, 3.0181818181818181818181818182m);
                    element.GoePlus.Five = GetScaleOfValue(baseValue, 3.7727272727272727272727272727m);
                }
            }
            else
            {
                // Non-choreographic ice dance elements use a symmetric table of 15% to 75% of
                // base. With base 4.0, both sides come to 0.60, 1.20, 1.80, 2.40 and 3.00.
                element.GoeMinus.Five = GetScaleOfValue(baseValue, (decimal) 0.75);
                element.GoeMinus.Four = GetScaleOfValue(baseValue, (decimal) 0.6);
                element.GoeMinus.Three = GetScaleOfValue(baseValue, (decimal) 0.45);
                element.GoeMinus.Two = GetScaleOfValue(baseValue, (decimal) 0.3);
                element.GoeMinus.One = GetScaleOfValue(baseValue, (decimal) 0.15);
                element.GoePlus.One = GetScaleOfValue(baseValue, (decimal) 0.15);
                element.GoePlus.Two = GetScaleOfValue(baseValue, (decimal) 0.3);
                element.GoePlus.Three = GetScaleOfValue(baseValue, (decimal) 0.45);
                element.GoePlus.Four = GetScaleOfValue(baseValue, (decimal) 0.6);
                element.GoePlus.Five = GetScaleOfValue(baseValue, (decimal) 0.75);
            }

            return element;
        }

        /// <summary>
        /// Choreographic elements get fixed point steps when their abbreviation passes
        /// IsChoreographic or the season is earlier than Season2223. Every other element gets a
        /// symmetric table of 10% to 50% of base.
        /// </summary>
        public Element SovForSinglesAndPairsElement(Element element, Season season)
        {
            InitGoe(element);
            SkatingElementType elementType = TypeFinder.GetSkatingElementType(element.Abbreviation);
            decimal baseValue = element.BaseValueCalc > 0 ? element.BaseValueCalc : element.BaseValue;
            if ((elementType == SkatingElementType.ChoreographicElement && element.Abbreviation.IsChoreographic()) ||
                (elementType == SkatingElementType.ChoreographicElement && season < Season.Season2223))
            {
                // Each factor is a fixed amount divided by the base, so multiplying back gives
                // that amount whatever the base is. With base 3.0, 2.5/3 times 3 is 2.4999…9,
                // which rounds to 2.50. For a base of zero or below the divisor is 1, so the steps
                // become base times 0.5 to 2.5, all zero for a zero base.
                decimal temp = baseValue > 0 ? baseValue : 1;
                element.GoeMinus.Five = GetScaleOfValue(baseValue, (decimal) 2.5 / temp);
                element.GoeMinus.Four = GetScaleOfValue(baseValue, (decimal) 2 / temp);
                element.GoeMinus.Three = GetScaleOfValue(baseValue, (decimal) 1.5 / temp);
                element.GoeMinus.Two = GetScaleOfValue(baseValue, 1 / temp);
                element.GoeMinus.One = GetScaleOfValue(baseValue, (decimal) 0.5 / temp);
                element.GoePlus.One = GetScaleOfValue(baseValue, (decimal) 0.5 / temp);
                element.GoePlus.Two = GetScaleOfValue(baseValue, 1 / temp);
                element.GoePlus.Three = GetScaleOfValue(baseValue, (decimal) 1.5 / temp);
                element.GoePlus.Four = GetScaleOfValue(baseValue, (decimal) 2 / temp);
                element.GoePlus.Five = GetScaleOfValue(baseValue, (decimal) 2.5 / temp);
            }
            else
            {
                // With base 5.0, both sides run 0.50, 1.00, 1.50, 2.00 and 2.50.
                element.GoeMinus.Five = GetScaleOfValue(baseValue, (decimal) 0.5);
                element.GoeMinus.Four = GetScaleOfValue(baseValue, (decimal) 0.4);
                element.GoeMinus.Three = GetScaleOfValue(baseValue, (decimal) 0.3);
                element.GoeMinus.Two = GetScaleOfValue(baseValue, (decimal) 0.2);
                element.GoeMinus.One = GetScaleOfValue(baseValue, (decimal) 0.1);
                element.GoePlus.One = GetScaleOfValue(baseValue, (decimal) 0.1);
                element.GoePlus.Two = GetScaleOfValue(baseValue, (decimal) 0.2);
                element.GoePlus.Three = GetScaleOfValue(baseValue, (decimal) 0.3);
                element.GoePlus.Four = GetScaleOfValue(baseValue, (decimal) 0.4);
                element.GoePlus.Five = GetScaleOfValue(baseValue, (decimal) 0.5);
            }

            return element;
        }

        /// <summary>
        /// Uses no type lookup or season: every element gets the same ±10% to 50% table as
        /// non-choreographic singles and pairs elements.
        /// </summary>
        public Element SovForSynchronizedSkatingElement(Element element)
        {
            InitGoe(element);
            decimal baseValue = element.BaseValueCalc > 0 ? element.BaseValueCalc : element.BaseValue;
            element.GoeMinus.Five = GetScaleOfValue(baseValue, (decimal) 0.5);
            element.GoeMinus.Four = GetScaleOfValue(baseValue, (decimal) 0.4);
            element.GoeMinus.Three = GetScaleOfValue(baseValue, (decimal) 0.3);
            element.GoeMinus.Two = GetScaleOfValue(baseValue, (decimal) 0.2);
            element.GoeMinus.One = GetScaleOfValue(baseValue, (decimal) 0.1);
            element.GoePlus.One = GetScaleOfValue(baseValue, (decimal) 0.1);
            element.GoePlus.Two = GetScaleOfValue(baseValue, (decimal) 0.2);
            element.GoePlus.Three = GetScaleOfValue(baseValue, (decimal) 0.3);
            element.GoePlus.Four = GetScaleOfValue(baseValue, (decimal) 0.4);
            element.GoePlus.Five = GetScaleOfValue(baseValue, (decimal) 0.5);
            return element;
        }

        private static decimal GetScaleOfValue(decimal baseValueCalc, decimal factor)
        {
            // Rounds to two decimals with midpoints away from zero, so 0.825 becomes 0.83.
            // GoeMinus steps are stored as positive magnitudes, just like GoePlus.
            return Math.Round(baseValueCalc * factor, 2, MidpointRounding.AwayFromZero);
        }

        private static void InitGoe(Element element)
        {
            // Existing step objects are kept and overwritten in place; only missing ones are
            // created.
            element.GoeMinus ??= new ScaleOfValueGradeOfExecution();
            element.GoePlus ??= new ScaleOfValueGradeOfExecution();
        }
    }
}
