/*
 * Builds a schedule document for a whole competition event. It writes a header, a discipline-level
 * document code, and then a competition element listing every session followed by every unit.
 * OdfHeader, ResultSystemCode, Session and Unit are property-injected and must be set before
 * CreateCompleteXml is called.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Infrastructure.Common;

namespace MelbeVex.Odf.Builder
{
    public class ScheduleMessageCompetition:ICompetitionCreator
    {
        private readonly OdfMessageParameter _odfMessageParameter;
        
        public IOdfHeader OdfHeader { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }
        public ISession Session { get; set; }
        public IUnit Unit { get; set; }
        private bodyType _body;

        public ScheduleMessageCompetition(OdfMessageParameter odfMessageParameter)
        {
            _odfMessageParameter = odfMessageParameter;

        }
        public bodyType CreateCompleteXml(CompetitionEvent competitionEvent)
        {
            // The header type is always DT_SCHEDULE, whatever MessageType the stored parameter
            // holds.
            _body = OdfHeader.GenerateHeader(documentTypeType.DT_SCHEDULE, _odfMessageParameter, competitionEvent);
            // The document code is taken at discipline level, as in the schedule updates.
            _body.DocumentCode = ResultSystemCode.GetFrom(competitionEvent, Level.Discipline);
            var scheduleUnitTypes = Unit.CreateUnitsFor(competitionEvent);
            var sessionTypes = Session.CreateSessionsFor(competitionEvent);

            // Sessions come before units in Items even though units are created first.
            var competitionItems = sessionTypes.Cast<object>().ToList();
            competitionItems.AddRange(scheduleUnitTypes.Cast<object>().ToList());
            
            // Names are built in the same order as items so the arrays stay aligned; for example,
            // two sessions and three units give Session, Session, Unit, Unit, Unit.
            var competitionItemsElementName = sessionTypes.Select(resultType => ItemsChoiceType.Session).ToList();
            competitionItemsElementName.AddRange(scheduleUnitTypes.Select(resultType => ItemsChoiceType.Unit).ToList());

            _body.Competition = new competitionType()
            {
                Items = competitionItems.ToArray(),
                ItemsElementName = competitionItemsElementName.ToArray()
            };
            return _body;
            
        }
        
    }
}
