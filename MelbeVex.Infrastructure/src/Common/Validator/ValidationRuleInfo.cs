/*
 * Holds five string properties naming a validation rule, its category, its code index and its
 * standard and custom difficulty names.
 */
namespace MelbeVex.Infrastructure.Common.Validator
{
    public class ValidationRuleInfo
    {
        public string CategoryName { get; set; }

        public string CodeIndex { get; set; }
      
        public string CustomDifficultyName { get; set; }

        public string DifficultyName { get; set; }

        public string Name { get; set; }
    }
}
