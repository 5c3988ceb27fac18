/*
 * Empty response type derived from Response.
 */
namespace ServiceContracts.ExpertLegacy
{
    public class JudgeExpertMessageResponse : Response
    {
    }
}
