using System.Collections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Welvitor.WelvitorHandling;

namespace MelbeVex.Welvitor.Builder.Interfaces;

/// <summary>
/// Builds session messages; the segment is passed per call rather than held.
/// </summary>
public interface ISessionSts
{
    /// <summary>
    /// Returns a collection of WelvitorModels.
    /// </summary>
    /// <returns></returns>
    IList CreateMessage(Segment segment);
}
