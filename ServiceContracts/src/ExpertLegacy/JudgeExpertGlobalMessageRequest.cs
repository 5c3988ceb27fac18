/*
 * Message request typed by JudgeExpertMessageType and scoped by a category type and a segment
 * type; JudgeExpertMessageRequest extends it with a judge index.
 */
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;

namespace ServiceContracts.ExpertLegacy
{
    public class JudgeExpertGlobalMessageRequest : Request
    {
        public CategoryTypeDto CategoryType { get; set; }
        public SegmentTypeDto SegmentType { get; set; }
        public JudgeExpertMessageType Type { get; set; }
    }
}
