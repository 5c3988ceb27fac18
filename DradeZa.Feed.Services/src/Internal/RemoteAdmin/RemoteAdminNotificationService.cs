/*
 * Relays remote admin commands through one shared subject. Each subscriber receives only the
 * commands whose runtime type matches the type it asked for.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.RemoteAdmin;

namespace DradeZa.Feed.Services.Internal.RemoteAdmin
{
    // ReSharper disable once UnusedMember.Global // Created by dependency injection framework
    public class RemoteAdminNotificationService : 
        IRemoteAdminNotificationService
    {
        private readonly Subject<IRemoteAdminCommand> _notificationSubject = new Subject<IRemoteAdminCommand>();

        public bool Initialized { get; } = true;

        /// <inheritdoc />
        public void RaiseNotification<TCommand>(TCommand command) where TCommand : IRemoteAdminCommand
        {
            // Current subscribers receive the command synchronously, and those who subscribe later
            // never see it.
            _notificationSubject.OnNext(command);
        }

        /// <inheritdoc />
        public IDisposable SubscribeNotification<TCommand>(
            Action<TCommand> onNext) where TCommand : IRemoteAdminCommand
        {
            // The filter uses the runtime type, so subscribing with a base type receives every
            // derived command. Disposing the result ends the subscription.
            return _notificationSubject
                .Where(x => x is TCommand)
                .Subscribe(x => onNext((TCommand)x));
        }
    }
}
