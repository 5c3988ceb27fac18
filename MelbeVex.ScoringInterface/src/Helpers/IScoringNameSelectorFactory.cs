/*
 * Creates a scoring name selector for an element group and takes it back through Release once the
 * caller is done.
 */
using MelbeVex.Infrastructure.BasicComponents;

namespace MelbeVex.ScoringInterface.Helpers
{
    public interface IScoringNameSelectorFactory
    {
        IScoringNameSelector Create(ElementGroup elementGroup);

        void Release(IScoringNameSelector longNameSelector);
    }
}
