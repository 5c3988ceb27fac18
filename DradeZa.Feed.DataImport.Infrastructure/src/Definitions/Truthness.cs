/*
 * Holds the constant string that marks a yes flag value.
 */
namespace DradeZa.Feed.DataImport.Infrastructure.Definitions
{
    public abstract class Truthness
    {
        public const string YES = "Y";

        protected Truthness()
        {
        }
    }
}
