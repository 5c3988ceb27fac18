/*
 * Builds a teams-update message body for a competition event. It works like the plain teams
 * builder, except that the modification indicator for every team comes from the constructor and
 * the header uses the teams-update document type. The same instance always produces the same
 * indicator for every event it handles.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder;

public class ParticTeamsUpdateMessageCompetition : ICompetitionCreator {
    public  IOdfHeader        OdfHeader        { get; set; }
    public  IResultSystemCode ResultSystemCode { get; set; }
    public  ITeam             Team             { get; set; }

    /// <summary>
    /// Fixed at construction and passed unchanged to each team request.
    /// </summary>
    private readonly Helper.ModificationIndicatorType _modificationIndicator;
    private bodyType                                 _body;
    private readonly OdfMessageParameter              _odfMessageParameter;

    /// <summary>
    /// Both values are stored for later calls to CreateCompleteXml. Nothing is built here.
    /// </summary>
    public ParticTeamsUpdateMessageCompetition(OdfMessageParameter                       odfMessageParameter,
                                               Helper.ModificationIndicatorType modificationIndicator) {
        _odfMessageParameter          = odfMessageParameter;
        _modificationIndicator = modificationIndicator;
    }

    public bodyType CreateCompleteXml(CompetitionEvent competitionEvent) {
        _body = OdfHeader.GenerateHeader(documentTypeType.DT_PARTIC_TEAMS_UPDATE,
                                         _odfMessageParameter,
                                         competitionEvent);
        // The code is set only on the body, after the header, and the shared parameter is not
        // changed.
        _body.DocumentCode = ResultSystemCode.GetFrom(competitionEvent, Level.Event, false);

        // Passes the stored indicator to the team helper for this event.
        IList<teamType> teams = Team.CreateTeamsFor(competitionEvent, _modificationIndicator);

        // One Team tag per team keeps Items and ItemsElementName the same length. No teams gives
        // two empty arrays.
        _body.Competition = new competitionType {
            Items            = teams.Cast<object>().ToArray(),
            ItemsElementName = teams.Select(resultType => ItemsChoiceType.Team).ToArray()
        };

        return _body;
    }
}
