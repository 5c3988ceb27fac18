/*
 * Takes the cached data units and sorts them by SortOrder, then by Rank, comparing both as
 * zero-padded strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataUnits
{
    [OrisCode(PrintTable.ocQuCombinedSegmentResults)]
    public class DataUnitsCombinedResultLists : IDataUnitsSectionCreator
    {
        public IDataUnitCache DataUnitCache { get; set; }

        public IList<dataUnits> CreateDataUnits()
        {
            var units = DataUnitCache.GetUnits();
            // An empty cache gives an empty list rather than null.
            if (units == null || units.Count <= 0)
                return new List<dataUnits>();

            var maxLengthSortOrder = units.Max(units1 => units1.SortOrder.Length);
            var maxLengthRank = units.Max(units1 => units1.Rank.Length);

            // Left-padding to the longest length makes numeric text sort as numbers. With a
            // maximum length of 2, "9" becomes "09" and sorts before "10".
            var list = units.OrderBy(units1 => units1.SortOrder.PadLeft(maxLengthSortOrder, '0')).ThenBy(units1 => units1.Rank.PadLeft(maxLengthRank, '0'));
            return list.ToList();
        }
    }
}
