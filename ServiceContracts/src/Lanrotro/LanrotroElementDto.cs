using ServiceContracts.Lanrotro.Enums;

namespace ServiceContracts.Lanrotro
{
    /// <summary>
    /// An element of the federation's element list. A custom element without a BaseValue brings
    /// eleven CustomValues: the grades -5 to -1, the base value, then +1 to +5. Group is the name
    /// of the element group.
    /// </summary>
    public class LanrotroElementDto
    {
        public decimal? BaseValue { get; set; }
        public decimal? CalcBaseValue { get; set; }
        public decimal[] CustomValues { get; set; }
        public string Group { get; set; }
        public string Id { get; set; }
        public bool IsCustom { get; set; }
        public string Name { get; set; }
        public LanrotroRegularElementTypeEnum? RegularType { get; set; }
        public string ShortName { get; set; }
        public string SortString { get; set; }
        public string[] SynchronizedDifficultyCombinations { get; set; }
        public LanrotroSynchronizedElementTypeEnum? SynchronizedType { get; set; }
    }
}
