using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Odf.Builder.Helper;

/// <summary>
/// The codes the participant messages name without a level: a competition stands for its
/// discipline, a category for its event.
/// </summary>
public static class OdfResultSystemCodeExtension
{
    public static string GetFrom(this IResultSystemCode resultSystemCode, CompetitionEvent competitionEvent) =>
        resultSystemCode.GetFrom(competitionEvent, Level.Discipline);

    public static string GetFrom(this IResultSystemCode resultSystemCode, Category category) =>
        resultSystemCode.GetFrom(category, Level.Event);
}
