/*
 * Builds a participants message body for a competition event. It sets a header and an event-level
 * document code, then adds one Participant item per participant returned by the participant
 * helper. Every participant is requested with modification indicator U. The update variant takes
 * its indicator from the constructor instead.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder;

public class ParticMessageCompetition : ICompetitionCreator {
    public  IOdfHeader        OdfHeader        { get; set; }
    public  IParticipant      Participant      { get; set; }
    public  IResultSystemCode ResultSystemCode { get; set; }
    private bodyType         _body;
    private readonly OdfMessageParameter _odfMessageParameter;

    public ParticMessageCompetition(OdfMessageParameter odfMessageParameter) {
        _odfMessageParameter = odfMessageParameter;
    }


    public bodyType CreateCompleteXml(CompetitionEvent competitionEvent) {
        _body = OdfHeader.GenerateHeader(documentTypeType.DT_PARTIC, _odfMessageParameter, competitionEvent);
        // The code is set only on the body, after the header, and the shared parameter is not
        // changed.
        _body.DocumentCode = ResultSystemCode.GetFrom(competitionEvent, Level.Event, false);
        
        // The indicator is fixed to U here, whatever the caller wants.
        IList<participantType> participants = Participant.CreateParticipantsFor(competitionEvent, Helper.ModificationIndicatorType.U);

        // One Participant tag per participant keeps Items and ItemsElementName the same length. No
        // participants gives two empty arrays.
        _body.Competition = new competitionType {
            Items            = participants.Cast<object>().ToArray(),
            ItemsElementName = participants.Select(resultType => ItemsChoiceType.Participant).ToArray()
        };

        return _body;
    }
}
