/*
 * Request naming its segment through a settings Identifier object.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.TextOutput
{
    public class CreateStartListTextFileRequest : Request
    {
        public Identifier SegmentIdentifier { get; set; }
    }
}
