/*
 * Contract for building a complete schema body for a competition event.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder;

public interface ICompetitionCreator
{
    bodyType CreateCompleteXml(CompetitionEvent competitionEvent);
}
