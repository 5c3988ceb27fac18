using System.Collections.Generic;
using ServiceContracts.Lanrotro.Enums;

namespace ServiceContracts.Lanrotro
{
    /// <summary>
    /// A category with its segments. CodeIndex is the text form of the category's code index.
    /// </summary>
    public class LanrotroCategoryDto
    {
        public bool CalculateFallDeduction { get; set; }
        public CalculatorTypeEnum? CalculatorType { get; set; }
        public int CategoryId { get; set; }
        public CategoryLevelEnum? CategoryLevel { get; set; }
        public CategoryTypeEnum? CategoryType { get; set; }
        public string CodeIndex { get; set; }
        public string CustomCategoryLevel { get; set; }
        public bool DisableFallInDeduction { get; set; }
        public string Name { get; set; }
        public int? OrderInCompetition { get; set; }
        public string RscCode { get; set; }
        public List<LanrotroSegmentDto> Segments { get; set; }
    }
}
