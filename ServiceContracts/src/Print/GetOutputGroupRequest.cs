/*
 * Lists output groups. The request has no fields of its own, and the reply returns a list of
 * OutputGroupDto.
 */
using ServiceContracts.Settings;
using System.Collections.Generic;

namespace ServiceContracts.Print
{
   

    public class GetOutputGroupsRequest : Request
    {
    }

    public class GetOutputGroupsResponse : Request
    {
        public IList<OutputGroupDto> OutputGroups { get; set; }
    }
}
