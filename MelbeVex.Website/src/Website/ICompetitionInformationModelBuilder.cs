/*
 * Builds a CompetitionInformationModel from a competition setting; the call is synchronous.
 */
using MelbeVex.Website.Models;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Website.Website;

public interface ICompetitionInformationModelBuilder
{
    CompetitionInformationModel BuildCompetitionInformationModel(CompetitionSetting competitionSetting);
}
