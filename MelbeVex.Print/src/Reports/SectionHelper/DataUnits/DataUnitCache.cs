/*
 * Holds dataUnits rows in insertion order until Clear is called, so rows added in one place can be
 * read back later through GetUnits, as DataUnitsCombinedResultLists does.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.DataUnits
{
    public class DataUnitCache : IDataUnitCache
    {
        private readonly IList<dataUnits> _dataUnits;

        public DataUnitCache()
        {
            _dataUnits = new List<dataUnits>();
        }

        public void AddUnit(dataUnits dataUnit)
        {
            _dataUnits.Add(dataUnit);
        }

        public void Clear()
        {
            _dataUnits.Clear();
        }

        /// <summary>
        /// Returns the internal list itself, so later additions or a Clear change what a caller
        /// already holds.
        /// </summary>
        public IList<dataUnits> GetUnits()
        {
            return _dataUnits;
        }
    }
}
