/*
 * Adds nothing to GenerateSegmentResultsFileResponse, so it carries exactly the same fields.
 */
namespace ServiceContracts.Lanrotro
{
    public class GenerateCompetitionResultsFileResponse : GenerateSegmentResultsFileResponse
    {
    }
}
