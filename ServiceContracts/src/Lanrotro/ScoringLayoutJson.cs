using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ServiceContracts.Lanrotro
{
    /// <summary>
    /// Helpers for preparing LANROTRO custom scoring-panel JSON.
    /// </summary>
    public static class ScoringLayoutJson
    {
        /// <summary>
        /// The accepted "behaviour" values. Matching is case-insensitive; a matching value is
        /// written back lowercase.
        /// </summary>
        static readonly HashSet<string> BehaviourValues = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "once", "hot", "multi", "replace"
        };

        /// <summary>
        /// Accepted "type" values, matched case-insensitively and written back lowercase.
        /// </summary>
        static readonly HashSet<string> TypeValues = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "row", "group"
        };

        /// <summary>
        /// Parses the layout JSON, lowercases its known "type" and "behaviour" values and returns it
        /// indented. Empty or invalid JSON is returned unchanged.
        /// </summary>
        public static string ToExpertLayoutJson(string json)
        {
            // Null, empty or whitespace input is returned as given, so a null stays null rather
            // than failing in the parser.
            if (string.IsNullOrWhiteSpace(json))
            {
                return json;
            }

            // Only JsonReaderException is caught; any other exception from parsing or rewriting
            // reaches the caller.
            try
            {
                var root = JToken.Parse(json);
                LowercaseExpertEnums(root);
                // The output is always indented, so valid input comes back reformatted even when
                // no value was changed.
                return root.ToString(Formatting.Indented);
            }
            catch (JsonReaderException)
            {
                // Not valid JSON — hand the raw content to the caller unchanged.
                return json;
            }
        }

        /// <summary>
        /// Lowercases the two closed-set JSON fields
        /// (<c>"type": "Row" -&gt; "row"</c>, <c>"behaviour": "Once" -&gt; "once"</c>), but only when the value
        /// already matches one of the canonical members case-insensitively. A value outside the set is
        /// left untouched rather than guessed at.
        ///
        /// Scoped to the exact property NAME and the two known value SETS so element names,
        /// free-text labels, and group titles can never be altered.
        /// </summary>
        public static void LowercaseExpertEnums(JToken token)
        {
            // Only objects and arrays are walked; scalar tokens pass through unchanged.
            switch (token)
            {
                case JObject obj:
                    foreach (JProperty prop in obj.Properties())
                    {
                        // A property that is rewritten is not recursed into, which is harmless
                        // because a string value has no children.
                        if (prop.Value.Type == JTokenType.String
                            && TryLowercase(prop.Name, prop.Value.ToString(), out var lowered))
                        {
                            // The value is replaced in place and the set of properties stays the
                            // same, so the loop over Properties can continue.
                            prop.Value = lowered;
                        }
                        else
                        {
                            // Non-string values and unmatched strings are descended into, so
                            // nested layouts at any depth get rewritten.
                            LowercaseExpertEnums(prop.Value);
                        }
                    }
                    break;
                case JArray arr:
                    foreach (JToken child in arr)
                    {
                        LowercaseExpertEnums(child);
                    }
                    break;
            }
        }

        static bool TryLowercase(string propertyName, string value, out string lowered)
        {
            lowered = null;
            // Property names match case-insensitively, so "Type" and "TYPE" are rewritten just
            // like "type".
            if (propertyName.Equals("type", StringComparison.OrdinalIgnoreCase))
            {
                if (!TypeValues.Contains(value))
                {
                    return false;
                }
            }
            else if (propertyName.Equals("behaviour", StringComparison.OrdinalIgnoreCase)
                     || propertyName.Equals("behavior", StringComparison.OrdinalIgnoreCase))
            {
                // Both spellings of the property name share one value set.
                if (!BehaviourValues.Contains(value))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            // Invariant lowercasing keeps the result the same whatever the current culture.
            lowered = value.ToLowerInvariant();
            return true;
        }
    }
}
