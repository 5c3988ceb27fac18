/*
 * Names one segment by Identifier and carries that segment's type.
 */
using ServiceContracts.Events.Segments;
using ServiceContracts.Settings;

namespace ServiceContracts.Odf
{
    public class SetOfficialRequest
    {
        public Identifier SegmentIdentifier { get; set; }
        public SegmentTypeDto SegmentType { get; set; }
    }
}
