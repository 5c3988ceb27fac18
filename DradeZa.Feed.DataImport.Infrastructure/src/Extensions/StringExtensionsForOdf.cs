/*
 * Reads attribute values out of a document's header text and returns null when the header is empty
 * or the attribute is missing. GetDocumentSubType tries two spellings of the attribute name.
 */
using System.Text.RegularExpressions;

namespace DradeZa.Feed.DataImport.Infrastructure.Extensions
{
    internal static class StringExtensionsForOdf
    {
        public static string GetDocumentType(this string header)
            => GetAttribute(header, "DocumentType=");

        public static string GetDocumentSubType(this string header)
            => GetAttribute(header, "DocumentSubtype=") ?? GetAttribute(header, "DocumentSubType=");

        private static string GetAttribute(string header, string attributeExpr)
        {
            if (string.IsNullOrEmpty(header)) return null;

            // The pattern needs whitespace before the name, a quoted value with no whitespace in
            // it, and whitespace or '>' after it.
            var match = new Regex($@"\s{attributeExpr}\""\S+\""[\s\>]").Match(header);
            if (string.IsNullOrEmpty(match.Value)) return null;

            // For the match DocumentType="X">, which is 18 characters long, the substring starts
            // at 13+2=15 and takes 18-13-4=1 character, giving X.
            return match.Value.Substring(attributeExpr.Length + 2, match.Value.Length - attributeExpr.Length - 4); // all headers should have a trailing ">", so it's safe to ignore that last char in the header.
        }
    }
}
