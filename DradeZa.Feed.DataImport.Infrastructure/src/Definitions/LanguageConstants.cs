/*
 * Groups language code constants. Because they are const, their values are copied into each
 * calling assembly at compile time.
 */
using System.Diagnostics.CodeAnalysis;

namespace DradeZa.Feed.DataImport.Infrastructure.Definitions
{
    public abstract class LanguageConstants
    {
        [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "We need access to the constants.")]
        public const string ENGLISH = "ENG";

        protected LanguageConstants()
        {
        }
    }
}
