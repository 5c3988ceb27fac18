/*
 * Looks up name generators by name, optionally with a generateOnly flag, and takes a generator
 * back through Dispose.
 */
using MelbeVex.Infrastructure.Common.NamesGenerators;

namespace MelbeVex.People.AdditionalNames
{
    public interface INamesGeneratorFactory
    {
        void Dispose(INamesGenerator generator);

        INamesGenerator GetById(string generatorName);

        INamesGenerator GetById(string generatorName, bool generateOnly);
    }
}
