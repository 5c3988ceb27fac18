/*
 * Adds a single judge index to the global judge-expert message request.
 */
namespace ServiceContracts.ExpertLegacy
{
    public class JudgeExpertMessageRequest : JudgeExpertGlobalMessageRequest
    {
        public int JudgeIndex { get; set; }
    }
}
