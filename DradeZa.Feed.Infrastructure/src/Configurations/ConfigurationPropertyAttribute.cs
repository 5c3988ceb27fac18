/*
 * Attribute holding optional metadata for a configuration property; every value stays null unless
 * set in the attribute usage.
 */
using System;
using System.Collections.Generic;

namespace DradeZa.Feed.Infrastructure.Configurations
{
    class ConfigurationPropertyAttribute : Attribute
    {
        public string? Name { get; set;} = null;
        public string? DefaultValue { get; set; } = null;
        public string? Description { get; set; } = null;
        public IEnumerable<string>? Tags { get; set; } = null;

        /// <summary>
        /// Returns the empty string instead of null when Name is unset.
        /// </summary>
        public override string? ToString()
        {
            return Name ?? "";
        }
    }
}
