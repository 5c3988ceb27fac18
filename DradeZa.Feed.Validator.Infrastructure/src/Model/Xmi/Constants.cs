/*
 * Holds the tag names that mark model elements as included or excluded for tag configuration
 * values. The classes are abstract with protected constructors, so they serve only to hold these
 * constants.
 */
namespace DradeZa.Feed.Validator.Infrastructure.Model.Xmi
{
    public abstract class Constants
    {
        protected Constants()
        {
        }

        public abstract class TagConstants
        {
            protected TagConstants()
            {
            }

            public const string SPORT_INCL = "SPORT";
            public const string SPORT_EXCL = "SPORT_EXCLUDED";
        }
    }
}
