/*
 * Contract that produces display names of persons and competitors in long, short,
 * additional-language and list forms. WithTruncation returns an INamesGenerator, so it can be
 * chained in front of any of the name methods.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using ServiceContracts.Names;

namespace MelbeVex.Infrastructure.Common.NamesGenerators;

public interface INamesGenerator
{
    string GetNameAdditionalLanguageFrom(Person person);
    string GetNameLongFrom(Competitor competitor);
    string GetNameLongFrom(Person person);
    List<OutputName> GetNamesFrom(Person person);
    List<OutputName> GetNamesFrom(Competitor competitor);
    string GetNameShortFrom(Competitor competitor);
    string GetNameShortFrom(Person person);

    INamesGenerator WithTruncation();
}
