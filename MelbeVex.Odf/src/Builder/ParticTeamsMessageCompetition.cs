/*
 * Builds a teams message body for a competition event. It sets a header and an event-level
 * document code, then adds one Team item per team returned by the team helper. Teams are requested
 * with modification indicator U. The update variant uses an indicator supplied at construction.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder;

public class ParticTeamsMessageCompetition : ICompetitionCreator {
    public  IOdfHeader        OdfHeader        { get; set; }
    public  IResultSystemCode ResultSystemCode { get; set; }
    public  ITeam             Team             { get; set; }
    private bodyType         _body;
    private readonly OdfMessageParameter _odfMessageParameter;

    public ParticTeamsMessageCompetition(OdfMessageParameter odfMessageParameter) {
        _odfMessageParameter = odfMessageParameter;
    }

    public bodyType CreateCompleteXml(CompetitionEvent competitionEvent) {
        _body = OdfHeader.GenerateHeader(documentTypeType.DT_PARTIC_TEAMS, _odfMessageParameter, competitionEvent);
        // The code is set only on the body, after the header, and the shared parameter is not
        // changed.
        _body.DocumentCode = ResultSystemCode.GetFrom(competitionEvent, Level.Event, false);

        // The indicator is fixed to U here and cannot be chosen by the caller.
        IList<teamType> teams = Team.CreateTeamsFor(competitionEvent, Helper.ModificationIndicatorType.U);

        // One Team tag per team keeps both arrays the same length. No teams gives two empty
        // arrays.
        _body.Competition = new competitionType {
            Items            = teams.Cast<object>().ToArray(),
            ItemsElementName = teams.Select(resultType => ItemsChoiceType.Team).ToArray()
        };

        return _body;
    }
}
