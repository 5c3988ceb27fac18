/*
 * Returns additional names as a list of GetNameEntry objects.
 */
using System.Collections.Generic;

namespace ServiceContracts.Names
{
    public class GetAdditionalNamesResponse
    {
        public IList<GetNameEntry> Names { get; set; }
    }
}
