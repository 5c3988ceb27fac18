/*
 * Creates an ICommonCodes for a competition type and takes that instance back through Dispose.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.CommonCodes;

public interface ICommonCodesFactory
{
    ICommonCodes CreateCommonCodes(CompetitionType competitionType);

    void Dispose(ICommonCodes creator);
}
