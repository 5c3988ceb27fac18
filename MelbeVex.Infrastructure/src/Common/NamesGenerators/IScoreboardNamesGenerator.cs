/*
 * Extends the names generator with a medium-length name form for competitors and persons, next to
 * the inherited long and short forms.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.Infrastructure.Common.NamesGenerators;

public interface IScoreboardNamesGenerator : INamesGenerator
{
    string GetNameMediumFrom(Competitor competitor);
    string GetNameMediumFrom(Person person);
}
