using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Osis.Extensions
{
    public static class OsisStatusExtension
    {
        /// <summary>
        /// Reads a feed status as the entry status whose description it is ("WD", "DSQ", "DQB",
        /// "NQ"); any other text, "OK" included, is an active entry.
        /// </summary>
        public static EntryStatus GetEntryStatus(this string status)
        {
            foreach (var value in Enum.GetValues<EntryStatus>())
            {
                var description = typeof(EntryStatus).GetField(value.ToString())?.GetCustomAttribute<DescriptionAttribute>()?.Description;
                if (value != EntryStatus.Active && string.Equals(description, status, StringComparison.OrdinalIgnoreCase))
                {
                    return value;
                }
            }

            return EntryStatus.Active;
        }
    }
}
