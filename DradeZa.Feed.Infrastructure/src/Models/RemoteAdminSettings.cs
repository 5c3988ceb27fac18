namespace DradeZa.Feed.Infrastructure.Models;

/// <summary>
/// Remote administration of a participant; missing settings count as enabled. The request and
/// reply channels use the multicast group (1 unless set) and the command lifespan in milliseconds
/// (5000 unless set).
/// </summary>
public class RemoteAdminSettings
{
    public bool Enabled { get; set; } = true;

    public int? MulticastGroup { get; set; }

    public int? TimeToLive { get; set; }
}
