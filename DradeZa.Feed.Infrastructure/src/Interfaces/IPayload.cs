namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Marks a type that can travel as the payload of a remote command.
/// </summary>
public interface IPayload
{
}
