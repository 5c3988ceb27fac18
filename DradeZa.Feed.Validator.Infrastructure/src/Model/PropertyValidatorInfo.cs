/*
 * Describes one property validator by its name, its type and its settings entries.
 */
using System;

namespace DradeZa.Feed.Validator.Infrastructure.Model
{
    public class PropertyValidatorInfo
    {
        public Type Type { get; set; }

        public string Name { get; set; }

        public PropertyValidatorSettingsEntry[] Settings { get; set; }

        public override string ToString()
        {
            // A null Settings array is shown as zero settings.
            return $"{Name}: {Type.Name} ({Settings?.Length ?? 0} settings)";
        }
    }
}
