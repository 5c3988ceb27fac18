/*
 * Builds a result book for a whole competition event, returning nothing.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Print.ResultBook
{
    public interface IResultBookCreator
    {
        void CreateResultBook(CompetitionEvent competitionEvent);
    }
}
