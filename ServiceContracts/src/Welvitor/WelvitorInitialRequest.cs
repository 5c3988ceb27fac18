/*
 * Names the current segment by an Identifier object.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Welvitor
{
    public class WelvitorInitialRequest
    {
        public Identifier CurrentSegmentIdentifier { get; set; }
    }
}
