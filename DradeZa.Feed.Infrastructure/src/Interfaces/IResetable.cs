/*
 * Objects with a single Reset method; IQueryHandler.RegisterCallbackOnChange accepts them to wire
 * change callbacks.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IResetable
{
    void Reset();
}
