namespace MelbeVex.Ui.Infrastructure.Common
{
    using System;

    /// <summary>
    /// Sorting helpers for grid columns.
    /// </summary>
    public static class DataGridExtensions
    {
        /// <summary>
        /// Compares ID-like strings: two whole numbers compare by value, so "9" comes before "10";
        /// otherwise the texts compare ordinally, ignoring case. Null and empty come first.
        /// </summary>
        public static int CustomStringSort(string value1, string value2)
        {
            var empty1 = string.IsNullOrEmpty(value1);
            var empty2 = string.IsNullOrEmpty(value2);
            if (empty1 || empty2)
            {
                return empty1 == empty2 ? 0 : empty1 ? -1 : 1;
            }

            if (long.TryParse(value1, out var number1) && long.TryParse(value2, out var number2))
            {
                return number1.CompareTo(number2);
            }

            return string.Compare(value1, value2, StringComparison.OrdinalIgnoreCase);
        }
    }
}
