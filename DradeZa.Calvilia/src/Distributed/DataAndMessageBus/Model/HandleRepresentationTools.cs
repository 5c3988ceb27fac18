/*
 * Turns DDS keys and handles into strings, and changes handle strings so they can be used as
 * names.
 */
using System.Text.RegularExpressions;
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal static class HandleRepresentationTools
    {
        public static string GetHandleString(this BuiltinTopicKey key)
        {
            return key.ToString();
        }

        public static string GetHandleString(this DDSMonitoring.BuiltinTopicKey_t key)
        {
            return key.ToString();
        }

        public static string GetHandleString(this InstanceHandle handle)
        {
            return handle.ToString();
        }

        /// <summary>
        /// Replaces each dot that follows a digit with a comma. For example, "1.2.3" becomes
        /// "1,2,3", while "a.b" is left as it is because no digit comes before the dot.
        /// </summary>
        public static string SanitizeHandleString(string handleString)
        {
            return Regex.Replace(handleString, @"(?<=\d)\.", match => ",");
        }
    }
}
