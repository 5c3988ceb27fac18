/*
 * Pairs a short modification code with the text shown for it, and offers the fixed set of codes.
 */
using System.Collections.Generic;

namespace MelbeVex.Ui.Infrastructure
{
    public class ModificationIndicatorInfo
    {
        public ModificationIndicatorInfo(string code, string displayValue)
        {
            Code = code;
            DisplayValue = displayValue;
        }
        
        public string Code { get; set; }

        public string DisplayValue { get; set; }

        private static readonly List<ModificationIndicatorInfo> _values;
        /// <summary>
        /// Yields three entries in order: an empty code and text, N for New, and U for Updated.
        /// </summary>
        public static List<ModificationIndicatorInfo> Values => _values ?? new List<ModificationIndicatorInfo>
        {
            new ModificationIndicatorInfo(string.Empty, string.Empty), 
            new ModificationIndicatorInfo("N", "New"), 
            new ModificationIndicatorInfo("U", "Updated")
        };
    }
}
