using SimpleInjector;

namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Pluggable module: Register fills the container, Initialize starts it and Release frees it.
/// </summary>
public interface ITsfModule
{
    /// <summary>
    /// Called ba the feed participant to fill the IOC-Container with the
    /// services required by this module or other services.
    /// <remarks>Modules can also request references to other modules by data injection.
    /// Therefore the AttachModule method of the <see cref="IParticipant"/> has to be called
    /// typically done in the Register method </remarks>
    /// </summary>
    /// <param name="container">IOC-container in which the required services have to be registered.</param>
    /// <returns>True in case this module provides extended services which should be available by <see cref="IExtendedServiceLocator.GetExtendedService{T}"/>, otherwise false.</returns>
    bool Register(Container container);

    /// <summary>
    /// Called by the feed participant for initialize the services and resources required by this module.
    /// <remarks>In case this module is an <see cref="IExtendedService"/> it is not garantueed that
    /// Initialize was called on those services by the feed participant at the time <see cref="IParticipant.ReinitFeed"/> or <see cref="IParticipant.InitFeed"/> is called</remarks>
    /// </summary>
    /// <param name="participantConfig"></param>
    void Initialize(IParticipantConfig participantConfig);

    /// <summary>
    /// Called by the feed participant to release the services and resources required by this module.
    /// <remarks><In case this module is an <see cref="IExtendedService"/> it is not garantueed that
    /// Release will be called on those services by the feed participant/ participant.Dispose.</remarks>
    /// </summary>
    void Release();
}
