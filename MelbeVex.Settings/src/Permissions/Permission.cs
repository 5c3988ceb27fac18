using System;
using System.Globalization;
using MelbeVex.Infrastructure.Common.Permissions;

namespace MelbeVex.Settings.Permissions
{
    /// <summary>
    /// One line of a permission file: the feature, the day it starts and how long it lasts, as
    /// "Feature;yyyy-MM-dd;days".
    /// </summary>
    public class Permission
    {
        public TimeSpan Duration { get; set; }
        public PermissionForFeature Feature { get; set; }
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Reads a line written by ToString; a line in any other form is rejected and leaves the
        /// permission unchanged.
        /// </summary>
        public bool ToPermission(string content)
        {
            var parts = content?.Split(';');
            if (parts == null || parts.Length != 3
                || !Enum.TryParse(parts[0], out PermissionForFeature feature)
                || !DateTime.TryParseExact(parts[1], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var startDate)
                || !int.TryParse(parts[2], NumberStyles.None, CultureInfo.InvariantCulture, out var days))
            {
                return false;
            }

            Feature = feature;
            StartDate = startDate;
            Duration = TimeSpan.FromDays(days);
            return true;
        }

        public override string ToString()
        {
            return string.Join(";", Feature, StartDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                ((int)Duration.TotalDays).ToString(CultureInfo.InvariantCulture));
        }
    }
}
