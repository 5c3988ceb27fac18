/*
 * Yields output name entries, either from a supplied list of saved name entries or with no input
 * at all.
 */
using System.Collections.Generic;
using ServiceContracts.Names;

namespace MelbeVex.People.AdditionalNames
{
    public interface INamesFixer
    {
        IEnumerable<GetNameEntry> GetOutputNames(IList<SaveNameEntry> names);

        IEnumerable<GetNameEntry> GetOutputNames();
    }
}
