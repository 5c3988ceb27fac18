/*
 * Answers one category's rule questions: fall deduction handling, bonus option display and the
 * level map index. Every method first asks the setup manager for the category's custom level. When
 * the category's level is Custom, the answer comes from that custom level, falling back to false
 * or null when none is set up. Otherwise it comes from a fixed table keyed on the built-in level
 * and category type. Only the category and setup manager from construction are held, so the
 * methods can be called in any order.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Parameter;
using MelbeVex.Infrastructure.DomainModel.Competition;
using Category = MelbeVex.Infrastructure.DomainModel.Competition.Category;

namespace MelbeVex.RunSegment.Rules
{
    public class CategoryRule : ICategoryRule
    {
        /// <summary>
        /// The category whose level and type drive every answer.
        /// </summary>
        private readonly Category _subject;
        /// <summary>
        /// Supplies the custom level setup read for Custom categories.
        /// </summary>
        private readonly ISetupManager _setupManager;

        public CategoryRule(Category category, ISetupManager setupManager)
        {
            _subject = category;
            _setupManager = setupManager;
        }

        public bool GetCalculateFallDeduction()
        {
            // Fetched for every level, but only read when the level is Custom.
            var customLevel = _setupManager.GetCustomLevel(_subject);

            // A Custom level with no custom setup yields false; built-in levels apply it only to
            // Senior Men and Ladies categories.
            return _subject.Level == Category.Levels.Custom
                       ? customLevel?.CalculateFallDeduction ?? false
                       : _subject.Level == Category.Levels.Senior && _subject.Type <= Category.Types.Ladies;
        }

        public bool GetDisableFallInDeduction()
        {
            var customLevel = _setupManager.GetCustomLevel(_subject);

            // A Custom level with no custom setup yields false; otherwise it applies only to
            // novice Men, Ladies and Pairs categories.
            return _subject.Level == Category.Levels.Custom
                       ? customLevel?.DisableFallInDeduction ?? false
                       : _subject.Type <= Category.Types.Pairs && _subject.IsNoviceCategory();
        }

        /// <summary>
        /// A Custom category with no custom setup yields null here, not an empty string. A built-in
        /// level outside the listed nine yields an empty string.
        /// </summary>
        public string GetLevelMapIndex()
        {
            var customLevel = _setupManager.GetCustomLevel(_subject);

            return _subject.Level == Category.Levels.Custom
                       ? customLevel?.MapIndex
                       : _subject.Level switch
                             {
                                 Category.Levels.Senior => "S",
                                 Category.Levels.Junior => "J",
                                 Category.Levels.Novice => "R",
                                 Category.Levels.IntermediateNovice => "I",
                                 Category.Levels.Adult => "V",
                                 Category.Levels.AdvancedNovice => "A",
                                 Category.Levels.Masters => "M",
                                 Category.Levels.Open => "L",
                                 Category.Levels.BasicNovice => "E",
                                 _ => string.Empty
                             };
        }

        /// <summary>
        /// For built-in levels this is true only at Adult level and only for the Men, Ladies, Pairs
        /// and IceDance types. For example, Adult Pairs yields true and Senior Pairs yields false.
        /// </summary>
        public bool GetShowBonusOption()
        {
            var customLevel = _setupManager.GetCustomLevel(_subject);

            return _subject.Level == Category.Levels.Custom
                       ? customLevel?.ShowBonusOption ?? false
                       : _subject.Level == Category.Levels.Adult
                         && (_subject.Type == Category.Types.Men || _subject.Type == Category.Types.Ladies
                             || _subject.Type == Category.Types.Pairs
                             || _subject.Type == Category.Types.IceDance);
        }
    }
}
