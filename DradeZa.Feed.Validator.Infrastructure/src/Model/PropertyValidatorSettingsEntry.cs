/*
 * Describes one setting that a property validator accepts: its name, type, description and a regex
 * pattern kept as text.
 */
using System;

namespace DradeZa.Feed.Validator.Infrastructure.Model
{
    public class PropertyValidatorSettingsEntry
    {
        public string Name { get; set; }

        public Type Type { get; set; }

        public string Description { get; set; }

        public string Regex { get; set; }

        public override string ToString()
        {
            // The output is the name, a colon, the type name, then the description after a double
            // slash.
            return Name + ": " + Type.Name + " // " + Description;
        }
    }
}
