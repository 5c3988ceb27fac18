/*
 * Television name generator that adds family and team names; its WithTruncation hides the base
 * method and returns the television type, so a chained call keeps these members.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.Infrastructure.Common.NamesGenerators;

public interface ITelevisionNamesGenerator : INamesGenerator
{
    string GetFamilyNameFrom(Person person);
    string GetTeamNameFrom(Competitor competitor);
    new ITelevisionNamesGenerator WithTruncation();
}
