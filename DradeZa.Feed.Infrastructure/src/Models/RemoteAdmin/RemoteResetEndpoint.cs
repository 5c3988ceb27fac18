
/*
 * Adds no members; it only gives ResetEndpoint a distinct remote-admin type.
 */
namespace DradeZa.Feed.Infrastructure.Models.RemoteAdmin
{
    public class RemoteResetEndpoint: ResetEndpoint
    {
    }
}
