/*
 * Empty request; the type alone asks for the environment state.
 */
namespace ServiceContracts.Odf
{
    public class GetEnvironmentStateRequest
    {
    }
}
