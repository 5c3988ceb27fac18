/*
 * Holds the fixed string flags and the settable collaborator properties of ElementGroupCreator,
 * which implements IElementGroupCreator.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.ScoringInterface.Helpers
{
    public partial class ElementGroupCreator : IElementGroupCreator
    {
        #region Fields
        /// <summary>
        /// Private constants are compile-time literals, so they can serve as switch case labels and
        /// hold the same value for every instance.
        /// </summary>
        private const string COMBINATION_FLAG = "COMBO";
        private const string DED3 = "d3";
        private const string DED4 = "d4";
        private const string SEQUENCE_FLAG = "SEQ";
        private const string TO_BE_CLARIFIED = "TBC";
        private const string TRANSITION = "TRANS";
        private const string TRANSITION_SHORT = "T";
        #endregion

        #region Properties
        /// <summary>
        /// Each property has a public setter and no initializer, so it stays null until something
        /// assigns it, and dereferencing it before then throws a NullReferenceException.
        /// </summary>
        public ICategoryRuleFactory CategoryRuleFactory { get; set; }
        public IElementCache ElementCache { get; set; }
        public IErrorNames ErrorNames { get; set; }
        public ILoggingWrapper LoggingWrapper { get; set; }
        public ILongNameFinder LongNameFinder { get; set; }
        public INameFinder NameFinder { get; set; }
        public IScoringNameFinder ScoringNameFinder { get; set; }
        public ITypeFinder TypeFinder { get; set; }
        #endregion
    }
}
