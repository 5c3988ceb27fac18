/*
 * Creates scoring unit info objects and disposes of them through the same factory.
 */
using MelbeVex.Infrastructure.Common;

namespace MelbeVex.ScoringInterface.Interfaces
{
    public interface IScoringUnitInfosFactory
    {
        IScoringUnitInfos Create();

        void Dispose(IScoringUnitInfos input);
    }
}
