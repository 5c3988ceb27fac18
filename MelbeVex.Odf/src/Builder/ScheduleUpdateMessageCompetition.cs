/*
 * Builds the body of a schedule-update document for a whole competition. The header comes from
 * OdfHeader, and the document code is taken at discipline level. The competition element is then
 * filled with the session and unit entries made by the injected Session and Unit builders.
 * OdfHeader, ResultSystemCode, Session and Unit are set through properties and must all be
 * assigned before CreateCompleteXml runs. Each call replaces the stored body with a new one.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder
{
    public class ScheduleUpdateMessageCompetition : ICompetitionCreator
    {
        private readonly OdfMessageParameter _odfMessageParameter;

        private bodyType _body;

        /// <summary>
        ///     Gets or sets the Odf Header.
        /// </summary>
        public IOdfHeader OdfHeader { get; set; }

        public IResultSystemCode ResultSystemCode { get; set; }

        public ISession Session { get; set; }
        public IUnit Unit { get; set; }

        public ScheduleUpdateMessageCompetition(OdfMessageParameter odfMessageParameter)
        {
            _odfMessageParameter = odfMessageParameter;
        }

        /// <summary>
        ///     CreateCompleteXml.
        /// </summary>
        /// <param name="competitionEvent">The selected competition.</param>
        /// <returns>The Body Xml.</returns>
        public bodyType CreateCompleteXml(CompetitionEvent competitionEvent)
        {
            _body = OdfHeader.GenerateHeader(documentTypeType.DT_SCHEDULE_UPDATE, _odfMessageParameter, competitionEvent);
            _body.DocumentCode = ResultSystemCode.GetFrom(competitionEvent, Level.Discipline);

            var unitTypes = Unit.CreateUnitsFor(competitionEvent);
            var sessionTypes = Session.CreateSessionsFor(competitionEvent);

            // Items and ItemsElementName are parallel arrays: the element name at an index tells
            // the serializer which choice the item at that index is, so both lists must grow in
            // the same order and keep the same length.
            var projectedItem =
                sessionTypes.Cast<object>().ToList();
            var projectedItemName =
                sessionTypes.Select(resultType => ItemsChoiceType.Session).ToList();

            // With WithSessions on, the sessions come first and the units follow. With it off,
            // both lists are replaced by the units alone, so the sessions built above are dropped
            // from the output.
            if (_odfMessageParameter.WithSessions)
            {
                projectedItem.AddRange(unitTypes.Cast<object>().ToList());
                projectedItemName.AddRange(unitTypes.Select(resultType => ItemsChoiceType.Unit).ToList());
            }
            else
            {
                projectedItem = unitTypes.Cast<object>().ToList();
                projectedItemName = unitTypes.Select(resultType => ItemsChoiceType.Unit).ToList();
            }

            _body.Competition = new competitionType
            {
                Items = projectedItem.ToArray(),
                ItemsElementName = projectedItemName.ToArray()
            };

            return _body;
        }
    }
}
