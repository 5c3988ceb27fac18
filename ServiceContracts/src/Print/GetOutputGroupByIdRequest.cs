/*
 * Fetches one output group by its int id, and the reply wraps a single OutputGroupDto.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Print
{
    public class GetOutputGroupByIdRequest : Request
    {
        public int GroupId { get; set; }
    }

    public class GetOutputGroupByIdResponse : Request
    {
        public OutputGroupDto OutputGroup { get; set; }
    }
}
