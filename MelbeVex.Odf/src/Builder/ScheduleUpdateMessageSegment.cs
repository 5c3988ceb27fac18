/*
 * Builds the body of a schedule-update document for a single segment. The header is generated for
 * the event that owns the segment's category, the document code is taken at discipline level, and
 * the competition element holds only the units made for the segment. OdfHeader, ResultSystemCode
 * and Unit must be assigned before CreateCompleteXml runs, and no sessions are ever added here.
 */
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder
{
    public class ScheduleUpdateMessageSegment : ISegmentCreator
    {
        private readonly OdfMessageParameter _odfMessageParameter;

        private bodyType _body;

        /// <summary>
        ///     Gets or sets the Odf Header.
        /// </summary>
        public IOdfHeader OdfHeader { get; set; }

        public IResultSystemCode ResultSystemCode { get; set; }
        public IUnit Unit { get; set; }

        public ScheduleUpdateMessageSegment(OdfMessageParameter odfMessageParameter)
        {
            _odfMessageParameter = odfMessageParameter;
        }

        /// <summary>
        ///     CreateCompleteXml.
        /// </summary>
        /// <param name="segment"></param>
        /// <returns>The Body Xml.</returns>
        public bodyType CreateCompleteXml(Segment segment)
        {
            // The header needs a competition event, which is reached through
            // segment.ParentCategory.ParentEvent, so both links must be set on the segment.
            _body = OdfHeader.GenerateHeader(documentTypeType.DT_SCHEDULE_UPDATE, _odfMessageParameter, segment.ParentCategory.ParentEvent);
            _body.DocumentCode = ResultSystemCode.GetFrom(segment, Level.Discipline);

            var unitTypes = Unit.CreateUnitsFor(segment);

            var projectedItem =
                unitTypes.Cast<object>().ToList();
            // One Unit element name per unit keeps ItemsElementName the same length and order as
            // Items.
            var projectedItemName =
                unitTypes.Select(resultType => ItemsChoiceType.Unit).ToList();

            _body.Competition = new competitionType
            {
                Items = projectedItem.ToArray(),
                ItemsElementName = projectedItemName.ToArray()
            };

            return _body;
        }
    }
}
