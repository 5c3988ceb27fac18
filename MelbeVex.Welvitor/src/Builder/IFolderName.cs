/*
 * Contract for deriving event-level, session-level and full path folder names from a segment.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Welvitor.Builder;

public interface IFolderName
{
    string GetEventLevel(Segment segment);
    string GetPath(Segment segment);
    string GetSessionLevel(Segment segment);
}
