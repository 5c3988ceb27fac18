/*
 * Lookups over sport reference lists. GetNewSportCode maps a legacy code to its replacement,
 * ignoring case, and falls back to the old code when the list is null or has no match.
 * GetOrganization returns the organization for a code, or null.
 */
using DradeZa.Feed.DataImport.Infrastructure.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZa.Feed.DataImport.Infrastructure.Extensions
{
    public static class SportCodeExtensions
    {
        public static string GetNewSportCode(this IReadOnlyList<SportCode> list, string oldCode)
            => list?.Where(p => p.OldSportCode.Equals(oldCode, StringComparison.InvariantCultureIgnoreCase))
                .Select(p => p.NewSportCode)
                .DefaultIfEmpty(oldCode)
                .SingleOrDefault()
                ?? oldCode;

        /// <summary>
        /// This match is case-sensitive, unlike GetNewSportCode, and more than one matching row
        /// makes SingleOrDefault throw.
        /// </summary>
        public static string GetOrganization(this IReadOnlyList<OrganizationSportRelation> list, string sportCode2Chars)
            => list?.Where(p => p.SportOrDiscipline == sportCode2Chars)
                .Select(p => p.Organization)
                .SingleOrDefault();
    }
}
