/*
 * Returns an int session number for a segment.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common;
public interface ISessionNumberCalc
{
	int GetSessionNumber(Segment segment);
}
