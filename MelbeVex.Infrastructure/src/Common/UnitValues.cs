/*
 * Groups, as public mutable fields, an index with decimal base value, bonus, base with bonus, GOE
 * score list, average GOE and total.
 */
using System;
using System.Collections.Generic;

namespace MelbeVex.Infrastructure.Common
{
    public class UnitValues
    {
        public int Index;

        public decimal UnitAverageGoeValue;

        public decimal UnitBaseValue;

        public decimal UnitBaseValueWithBonus;

        public decimal UnitBonus;

        public IList<decimal> UnitGoeScores;

        public decimal UnitTotalScore;
    }
}
