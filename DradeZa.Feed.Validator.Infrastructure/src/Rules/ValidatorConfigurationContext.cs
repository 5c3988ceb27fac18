/*
 * Carries what is needed to load a validator configuration: the validation context, the target
 * type and the file path with its directory and file name; ToString shows the path, or an empty
 * string when it is null.
 */
using System;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;

namespace DradeZa.Feed.Validator.Infrastructure.Rules
{
    public class ValidatorConfigurationContext
    {
        public IValidationContext ValidationContext { get; set; }

        public Type Type { get; set; }

        public string FilePath { get; set; }

        public string Directory { get; set; }

        public string FileName { get; set; }

        public override string ToString()
        {
            return FilePath ?? "";
        }
    }
}
