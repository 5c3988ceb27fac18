using System;
using System.Collections.Generic;
using ServiceContracts.Print;

namespace MelbeVex.Print.Installer
{
    /// <summary>
    /// Marks a section creator with the reports (PrintTable codes) it builds a section for; the
    /// resolver picks, for a requested report, the creator whose codes contain it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class OrisCodeAttribute : Attribute
    {
        public OrisCodeAttribute(params PrintTable[] printTables)
        {
            PrintTables = printTables;
        }

        public IReadOnlyList<PrintTable> PrintTables { get; }
    }
}
