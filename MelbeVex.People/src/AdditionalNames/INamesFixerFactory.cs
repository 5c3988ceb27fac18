/*
 * Hands out name fixers for a person or a competitor, and takes a fixer back through Dispose.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.People.AdditionalNames
{
    public interface INamesFixerFactory
    {
        INamesFixer GetPersonNamesFixer(Person person);

        INamesFixer GetCompetitorNamesFixer(Competitor competitor);

        void Dispose(INamesFixer fixer);
    }
}
