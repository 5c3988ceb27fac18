/*
 * Writes an OSIS element list into a competitor result's executed program. Map first pads gaps in
 * the element numbering with blank placeholders. It then walks the padded list by position,
 * reusing or appending one Unit per element, reports each element's review status to the
 * run-segment cache, and copies name, info, half, time and legacy scores. Units left over beyond
 * the list are removed, and a confirmation flag, when present, is forwarded to the cache.
 */
using ServiceContracts.Publisher.LiveScores;
using System;
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Osis.Dtos;

namespace MelbeVex.Osis.Mapper.SubMapper
{
    public class ElementsDataMapper : IElementsDataMapper
    {
        /// <summary>
        /// Must be set before Map runs, because both the review status and the confirmation calls
        /// go through it.
        /// </summary>
        public IRunSegmentCache RunSegmentCache { get; set; }

        public void Map(OsisElementList elementList, CompetitorResult competitorResult)
        {
            List<OsisElement> elements = AddEmptyOsisElements(elementList.Elements);

            // Unit i is paired with position i of the padded list, not with the element's OSIS
            // Index.
            for (int i = 0; i < elements.Count; i++)
            {
                OsisElement osisElementListelement = elements[i];
                Unit unit;

                if (competitorResult.ExecutedProgram.Units.Count >= i + 1)
                {
                    unit = competitorResult.ExecutedProgram.Units[i];
                }
                else
                {
                    unit = new Unit();
                    competitorResult.ExecutedProgram.Units.Add(unit);
                }

                // The review status is keyed by the zero-based position in the padded list.
                SetReviewStatus(i, osisElementListelement?.ElmReview);
                FillUnit(unit, osisElementListelement);
                FillUnitLegacy(unit, osisElementListelement);
            }

            // Trims the trailing units so their count equals the element count; for example, 12
            // units and 10 elements removes the unit at position 10 twice.
            while (competitorResult.ExecutedProgram.Units.Count > elements.Count)
            {
                competitorResult.ExecutedProgram.Units.RemoveAt(elements.Count);
            }

            if (elementList.Confirmed == null)
            {
                return;
            }

            // Only the exact value "1" counts as confirmed; any other non-null value reports
            // false.
            bool confirmed = elementList.Confirmed.Equals("1");
            RunSegmentCache.SetElementListConfirmation(confirmed);
        }

        /// <summary>
        /// The variable index holds the next expected element number, starting at 1. For incoming
        /// indices 1 and 3, element 1 is added and index becomes 2. Element 3 then triggers one
        /// placeholder, for i = 2, before it is added itself. Out-of-order or repeated indices add
        /// no placeholders, but the element is still appended.
        /// </summary>
        private static List<OsisElement> AddEmptyOsisElements(IEnumerable<OsisElement> elements)
        {
            int index = 1;
            List<OsisElement> result = new List<OsisElement>();

            foreach (OsisElement element in elements)
            {
                int itemElementIndex = Convert.ToInt32(element.Index);

                for (int i = index; i < itemElementIndex; i++)
                {
                    // Empty Elements. Numbering start with '1'
                    OsisElement emptyItem = new OsisElement
                    {
                        Index = (i + 1).ToString(),
                        ElmName = string.Empty,
                        ElmInfo = string.Empty
                    };

                    result.Add(emptyItem);
                    index++;
                }

                result.Add(element);
                index++;
            }

            return result;
        }

        /// <summary>
        /// A null or unparsable time gives null.
        /// </summary>
        private static TimeSpan? ConvertToTime(string elmTime)
        {
            if (elmTime == null)
            {
                return null;
            }

            // duration has the format mm:ss.ms and is completed with the hours
            elmTime = "00:" + elmTime;

            return TimeSpan.TryParse(elmTime, out TimeSpan result) ? (TimeSpan?)result : null;
        }

        private static void FillUnit(Unit unit, OsisElement elementListElement)
        {
            unit.ElementName = elementListElement?.ElmName;
            unit.Info = elementListElement?.ElmInfo;
            // Only the exact value "2" marks the second half, so a null element gives false.
            unit.IsSecondHalf = elementListElement?.ElmHalf == "2";
            unit.ExecutionTime = ConvertToTime(elementListElement?.ElmTime);
        }

        private static void FillUnitLegacy(Unit unit, OsisElement elementListElement)
        {
            if (unit.UnitScoreLegacy == null)
            {
                unit.UnitScoreLegacy = new UnitScoreLegacy { Unit = unit };
            }

            // Score and GOE are overwritten only when present, so a placeholder element keeps the
            // unit's earlier values, while both base values below are always assigned.
            if (elementListElement.Points != null)
            {
                unit.UnitScoreLegacy.Score = elementListElement.Points.ToOsisDecimal();
            }

            if (elementListElement.ElmXgoe != null)
            {
                unit.UnitScoreLegacy.Goe = elementListElement.ElmXgoe.ToOsisDecimal();
            }

            unit.UnitScoreLegacy.BaseValue = elementListElement.ElmXbvwb.ToOsisDecimal();
            unit.UnitScoreLegacy.BaseValueWithBonus = elementListElement.ElmXbv.ToOsisDecimal();
        }

        /// <summary>
        /// An unknown or null review code maps to None.
        /// </summary>
        private static ReviewStatus GetReviewStatus(string elmReview)
        {
            switch (elmReview)
            {
                case "0":
                    return ReviewStatus.Finished;
                case "1":
                    return ReviewStatus.Requested;
                case "2":
                    return ReviewStatus.UnderReview;
                default:
                    return ReviewStatus.None;
            }
        }

        private void SetReviewStatus(int elementIndex, string osisStatus)
        {
            RunSegmentCache.SetElementReviewStatus(elementIndex, GetReviewStatus(osisStatus));
        }
    }
}
