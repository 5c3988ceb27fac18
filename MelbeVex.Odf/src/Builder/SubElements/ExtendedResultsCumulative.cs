/*
 * Creates single ER entries used in cumulative results: one naming a competitor, with an optional
 * discard flag, a fixed FNR flag, and one carrying team qualification points. Each method builds
 * and returns a new entry and keeps no state of its own beyond the message parameter handed to the
 * base class.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements
{
    #region Using

    #endregion Using

    public class ExtendedResultsCumulative : SubElementBase, IExtendedResultCumulative
    {

        /// <summary>
        /// The message parameter is only passed on to the base class.
        /// </summary>
        public ExtendedResultsCumulative(OdfMessageParameter odfMessageParameter)
            : base(odfMessageParameter)
        {
        }

        /// <summary>
        /// Gets the extended result.
        /// </summary>
        /// <param name="segment">The segment.</param>
        /// <param name="competitor">The competitor.</param>
        /// <param name="valueCounted">if set to <c>true</c> [value counted].</param>
        /// <returns></returns>
        public extendedResultsDataType GetExtendedResult(Segment segment, Infrastructure.DomainModel.Athletes.Competitor competitor, bool valueCounted = true)
        {
            // Discard stays null, and so is left out, when the value counts, and is "Y" when
            // valueCounted is false. The competitor code comes from the inherited GetCode with the
            // event's competition setting.
            return new extendedResultsDataType
            {
                Type = "ER",
                Code = "COMPETITOR",
                Value = GetCode(competitor, segment.ParentCategory.ParentEvent.CompetitionSetting),
                Discard = valueCounted ? null : "Y",
            };
        }

        /// <summary>
        /// Gets the extended result by FNR.
        /// </summary>
        /// <returns></returns>
        public extendedResultsDataType GetExtendedResultByFnr()
        {
            // A constant flag entry; no input changes it.
            return new extendedResultsDataType
            {
                Type = "ER",
                Code = "FNR",
                Value = "Y",
            };
        }

        /// <summary>
        /// Gets the extended result by qualification points.
        /// </summary>
        /// <param name="qualificationTotalTeamPoints">The qualification total team points.</param>
        /// <returns></returns>
        public extendedResultsDataType? GetExtendedResultByQualificationPoints(int qualificationTotalTeamPoints)
        {
            // Zero points return null instead of an entry, so callers must handle a null result;
            // any other value, including a negative one, is formatted as points.
            if (qualificationTotalTeamPoints == 0)
            {
                return null;
            }
            return new extendedResultsDataType
            {
                Type = "ER",
                Code = "QUAL_POINTS",
                Value = qualificationTotalTeamPoints.ToOdfPoints(),
            };
        }
    }
}
