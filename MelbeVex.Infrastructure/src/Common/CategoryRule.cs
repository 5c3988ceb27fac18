/*
 * Contracts for category rules. The factory looks up the rule for a category and takes it back
 * through Dispose, and the rule exposes scoring and display options.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common
{
    public interface ICategoryRuleFactory
    {
        void Dispose(ICategoryRule rule);
        ICategoryRule FindRuleFrom(Category category);
    }

    public interface ICategoryRule
    {
        bool GetCalculateFallDeduction();
        bool GetDisableFallInDeduction();
        string GetLevelMapIndex();
        bool GetShowBonusOption();
    }
}
