using DradeZa.Feed.Infrastructure.Interfaces;
using System;

namespace DradeZa.Feed.Infrastructure.Interfaces.RemoteAdmin
{
    /// <summary>
    /// Represents a service that supports the remote administration notifications via heartbeat mechanism.
    /// </summary>
    public interface IRemoteAdminNotificationService : IExtendedService, IInitializable
    {
        /// <summary>
        /// Raises a remote administration notification with the given command.
        /// </summary>
        /// <typeparam name="TCommand">The type of the remote administration command.</typeparam>
        /// <param name="command">The remote administration command to notify.</param>
        void RaiseNotification<TCommand>(TCommand command) where TCommand : IRemoteAdminCommand;

        /// <summary>
        /// Subscribes to remote administration notifications with the given callback.
        /// </summary>
        /// <typeparam name="TCommand">The type of the remote administration command to subscribe.</typeparam>
        /// <param name="onNext">The callback to invoke when a notification with the subscribed command type is arrived.</param>
        /// <returns>An <see cref="IDisposable"/> object that can be used to unsubscribe from notifications.</returns>
        IDisposable SubscribeNotification<TCommand>(Action<TCommand> onNext) where TCommand : IRemoteAdminCommand;
    }

    /// <summary>
    /// Represents a remote administration command.
    /// </summary>
    public interface IRemoteAdminCommand
    {
        /// <summary>
        /// Gets the identifier of the participant the command applies to.
        /// </summary>
        string ParticipantId { get; }
    }
}
