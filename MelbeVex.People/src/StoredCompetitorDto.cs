/*
 * Holds a competitor together with the category level and type it is stored under; either category
 * value may be null.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using static MelbeVex.Infrastructure.DomainModel.Competition.Category;

namespace MelbeVex.People
{
    public class StoredCompetitorDto
    {
        public Competitor Competitor { get; set; }

        public Levels? CategoryLevel { get; set; }

        public Types? CategoryType { get; set; }
    }
}
