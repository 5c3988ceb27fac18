using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Odf.Builder.Helper;

/// <summary>
/// The feed's invalid result marks: the output names in their data feed wording.
/// </summary>
public static class OdfOutputNamesExtension
{
    public static string GetInvalidResultMarkName(this IOutputNames outputNames, PerformanceStatus? status) =>
        outputNames.GetInvalidResultMarkName(status, OutputDescriptionType.Odf);

    public static string GetInvalidResultMarkName(this IOutputNames outputNames, EntryStatus? status) =>
        outputNames.GetInvalidResultMarkName(status, OutputDescriptionType.Odf);
}
