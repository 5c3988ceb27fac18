namespace DradeZa.Feed.Infrastructure.Models;

/// <summary>
/// Remote administration of a participant; missing settings count as enabled.
/// </summary>
public class RemoteAdminSettings
{
    public bool Enabled { get; set; } = true;
}
