/*
 * Builds the list of category type entries for selection controls, in the same EnumerationMember
 * shape that EnumerationExtension yields, optionally leaving out the three US category types that
 * IsUsCategoryType recognises.
 */
using ServiceContracts.Events.Categories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Ui.Infrastructure.BasicComponents
{
    public static class CategoryTypeHelper
    {
        /// <summary>
        /// The three US types (singles, couples, teams) form the set that GetCategoryTypeOptions drops
        /// when US categories are excluded.
        /// </summary>
        public static bool IsUsCategoryType(CategoryTypeDto type)
        {
            return type == CategoryTypeDto.UsSingles || type == CategoryTypeDto.UsCouples || type == CategoryTypeDto.UsTeams;
        }

        public static IEnumerable<EnumerationExtension.EnumerationMember> GetCategoryTypeOptions(bool includeUsCategories)
        {
            // Entries come out in Enum.GetValues order, which is ascending by underlying value;
            // Description falls back to the split PascalCase name when no DescriptionAttribute is
            // set, and ToArray runs the filter once rather than on every enumeration.
            return Enum.GetValues(typeof(CategoryTypeDto))
                       .Cast<CategoryTypeDto>()
                       .Where(type => includeUsCategories || !IsUsCategoryType(type))
                       .Select(type => new EnumerationExtension.EnumerationMember
                       {
                           Value = type,
                           IntValue = (int)type,
                           Key = Enum.GetName(typeof(CategoryTypeDto), type),
                           Description = type.Description()
                       })
                       .ToArray();
        }
    }
}
