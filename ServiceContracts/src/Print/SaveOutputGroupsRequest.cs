/*
 * Request, based on Request, carrying a list of output groups to save.
 */
using System.Collections.Generic;

namespace ServiceContracts.Print
{
    public class SaveOutputGroupsRequest : Request
    {
        public IList<OutputGroupDto> OutputGroups { get; set; }
    }
}
