/*
 * Contract for building a complete schema body from competition settings.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder;

public interface IPdfCreator
{
    bodyType CreateCompleteXml(CompetitionSetting competitionSetting);
}
