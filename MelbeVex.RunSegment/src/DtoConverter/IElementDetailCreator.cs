/*
 * Turns a domain ExecutedProgram into a list of ElementJudgeDetail contract objects, returning the
 * whole list from one call.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Publisher.ElementJudgeDetails;
using System.Collections.Generic;

namespace MelbeVex.RunSegment.DtoConverter
{
    public interface IElementDetailCreator
    {
        IList<ElementJudgeDetail> CreateJudgesDetails(ExecutedProgram executedProgram);
    }
}
