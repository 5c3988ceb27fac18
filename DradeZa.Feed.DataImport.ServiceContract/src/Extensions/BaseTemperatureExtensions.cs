/*
 * Appends one temperature entry to a list. The code and unit text become enum values, while the
 * value and position text are copied unchanged. A null list makes the call return before any entry
 * is built.
 */
using System;
using System.Collections.Generic;
using DradeZa.Feed.ServiceContract;

namespace DradeZa.Feed.DataImport.ServiceContract.Extensions
{
    internal static class BaseTemperatureExtensions
    {
        public static void Add(this IList<BaseTemperature> enumerable, string code, string unit, string value, string pos)
        {
            if (enumerable == null)
            {
                return;
            }

            var entry = new BaseTemperature();

            BaseTemperatureCodeKind extensionCode;
            // Parsing ignores case; blank or unknown text falls back to UNDEFINED rather than failing.
            if (!string.IsNullOrWhiteSpace(code)
                && Enum.TryParse(code, ignoreCase: true, out extensionCode))
            {
                entry.Code = extensionCode;
            }
            else
            {
                entry.Code = BaseTemperatureCodeKind.UNDEFINED;
            }

            // The unit is parsed the same way as the code but on its own, so a valid code with
            // unknown unit text still gives an entry; only its Unit becomes UNDEFINED.
            BaseTemperatureUnitKind temperatureCelsiusStatus;
            if (!string.IsNullOrWhiteSpace(unit)
                && Enum.TryParse(unit, ignoreCase: true, out temperatureCelsiusStatus))
            {
                entry.Unit = temperatureCelsiusStatus;
            }
            else
            {
                entry.Unit = BaseTemperatureUnitKind.UNDEFINED;
            }

            entry.Pos = pos;
            entry.Value = value;

            enumerable.Add(entry);
        }
    }
}
