/*
 * Builds a participants-update message body for a competition event. It works like the plain
 * participants builder, except that the modification indicator comes from the constructor and the
 * header uses the participants-update document type. One instance applies the same indicator to
 * every event it handles.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder;

public class ParticUpdateMessageCompetition : ICompetitionCreator {
    public  IOdfHeader        OdfHeader        { get; set; }
    public  IParticipant      Participant      { get; set; }
    public  IResultSystemCode ResultSystemCode { get; set; }
    

    /// <summary>
    /// Fixed at construction and passed unchanged to every participant request.
    /// </summary>
    private readonly Helper.ModificationIndicatorType _modificationIndicator;
    private bodyType         _body;
    private readonly OdfMessageParameter _odfMessageParameter;

    /// <summary>
    /// Both values are stored for later calls to CreateCompleteXml. Nothing is built here.
    /// </summary>
    public ParticUpdateMessageCompetition(OdfMessageParameter        odfMessageParameter,
                                          Helper.ModificationIndicatorType modificationIndicator) {
        _odfMessageParameter          = odfMessageParameter;
        _modificationIndicator = modificationIndicator;
    }

    public bodyType CreateCompleteXml(CompetitionEvent competitionEvent) {
        _body = OdfHeader.GenerateHeader(documentTypeType.DT_PARTIC_UPDATE,
                                         _odfMessageParameter,
                                         competitionEvent);
        // The code is set only on the body, after the header, and the shared parameter is not
        // changed.
        _body.DocumentCode = ResultSystemCode.GetFrom(competitionEvent, Level.Event, false);

        // Passes the stored indicator to the participant helper for this event.
        IList<participantType> participants = Participant.CreateParticipantsFor(competitionEvent, _modificationIndicator);

        // One Participant tag per participant keeps both arrays aligned by index. No participants
        // gives two empty arrays.
        _body.Competition = new competitionType {
            Items            = participants.Cast<object>().ToArray(),
            ItemsElementName = participants.Select(resultType => ItemsChoiceType.Participant).ToArray()
        };

        return _body;
    }
}
