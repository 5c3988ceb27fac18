/*
 * Pong side of the ping/pong pair, initialized with a participant id and exposing nothing more.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IPongService : IInitializable
{
    void Initialize(string participantId);
}
