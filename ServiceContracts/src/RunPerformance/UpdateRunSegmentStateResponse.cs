/*
 * An empty reply that carries only what the Response base class provides.
 */
namespace ServiceContracts.RunPerformance
{
    public class UpdateRunSegmentStateResponse : Response
    {
    }
}
