using System;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DtoConverter;

namespace MelbeVex.Print
{
    /// <summary>
    /// Short forms of infrastructure helpers as the report creators call them; the values are the
    /// ones printed reports show.
    /// </summary>
    public static class InfrastructureExt
    {
        /// <summary>
        /// The text of the value's Description attribute (its name when it has none).
        /// </summary>
        public static string GetDescriptionValue(this Enum value)
        {
            return value.GetDescription();
        }

        /// <summary>
        /// The invalid result mark (WD, DSQ, ...) as printed; empty for an active status.
        /// </summary>
        public static string GetInvalidResultMarkName(this IOutputNames outputNames, PerformanceStatus? status)
        {
            return outputNames.GetInvalidResultMarkName(status, OutputDescriptionType.Print);
        }

        public static string GetInvalidResultMarkName(this IOutputNames outputNames, EntryStatus? status)
        {
            return outputNames.GetInvalidResultMarkName(status, OutputDescriptionType.Print);
        }
    }
}
