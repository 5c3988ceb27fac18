/*
 * Internal hub manager initialized with a topic group name, where callbacks for transport-type
 * messages are registered and removed, plus per-type change checks.
 */
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices
{
	internal interface IInternalHubManager : I_InternalService, IInitializable
	{
		void Initialize(string topicGroupName);

		/// <summary>
		/// Each generic overload has a Type-based twin taking a ReceiveDelegate, for callers that
		/// only know the transport type at run time.
		/// </summary>
		void Subscribe<T>(Action<T> callback) where T : IDataTransportType;
		void Unsubscribe<T>(Action<T> callback) where T : IDataTransportType;
		void Subscribe(Type transportType, ReceiveDelegate callback);
		void Unsubscribe(Type transportType, ReceiveDelegate callback);

		/// <summary>
		/// Same subscribe and unsubscribe pairs as above, but for the Remove variants of the
		/// callbacks.
		/// </summary>
		void SubscribeRemove<T>(Action<T> callback) where T : IDataTransportType;
		void UnsubscribeRemove<T>(Action<T> callback) where T : IDataTransportType;
		void SubscribeRemove(Type transportType, ReceiveDelegate callback);
		void UnsubscribeRemove(Type transportType, ReceiveDelegate callback);

		/// <summary>
		/// Registers a predicate on T that reports whether a given value counts as changed.
		/// </summary>
		void AddChangeCheck<T>(Func<T, bool> hasChanged);
	}
}
