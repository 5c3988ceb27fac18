namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Provides access to the additional participant handlers.
/// </summary>
internal interface IAdditionalHandlerFactory
{
    /// <summary>
    /// Returns the additional handler of the given type.
    /// </summary>
    /// <typeparam name="TAdditionalHandler"></typeparam>
    /// <returns></returns>
    TAdditionalHandler Get<TAdditionalHandler>() where TAdditionalHandler : class, IAdditionalParticipantHandler;
}
