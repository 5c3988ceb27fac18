/*
 * Request type with no members, so it carries no parameters.
 */
namespace ServiceContracts.Lanrotro
{
    public class GenerateCompetitionResultsFileRequest
    {
    }
}
