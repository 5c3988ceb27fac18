/*
 * Factory contract that hands out a long name selector per element group, with Release for giving
 * each one back.
 */
using MelbeVex.Infrastructure.BasicComponents;

namespace MelbeVex.Settings.Helpers
{
    public interface ILongNameSelectorFactory
    {
        ILongNameSelector Create(ElementGroup elementGroup);
        void Release(ILongNameSelector longNameSelector);
    }
}
