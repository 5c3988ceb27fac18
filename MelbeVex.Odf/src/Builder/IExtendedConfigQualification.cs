/*
 * Contract that returns the qualification config entries for a segment, with an optional flag for
 * phase messages.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder;

public interface IExtendedConfigQualification    
{
    List<extendedConfigType> GetQualificationConfig(Segment segment, bool isPhaseMessage = false);
}
