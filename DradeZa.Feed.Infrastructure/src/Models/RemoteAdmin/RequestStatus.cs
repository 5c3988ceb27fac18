namespace DradeZa.Feed.Infrastructure.Models.RemoteAdmin
{
    /// <summary>
    /// Asks a participant for its current endpoint status; it needs no processing beyond the reply.
    /// </summary>
    public class RequestStatus : RemoteAdminCommand
    {
    }
}
