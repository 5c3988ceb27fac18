/*
 * Category details for an import: index, custom level name, an optional level and a non-nullable
 * type.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.People.Importer
{
    public class ImportInformationCategory
    {
        public int CodeIndex { get; set; }
        public string CustomLevelName { get; set; }
        public Category.Levels? Level { get; set; }
        public Category.Types Type { get; set; }
    }
}
