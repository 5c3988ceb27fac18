/*
 * Typed signal hub where subscribers register callbacks taking a signal context, and Notify passes
 * such a context carrying data and connection state.
 */
using DradeZa.Feed.Publisher.Infrastructure.Models;
using System;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices
{
	internal interface IInternalSignalHub<T>
	{
		void Notify(GenericSignalContext<T> signalContext);
		void Subscribe(Action<GenericSignalContext<T>> subscribtion);
		void Unsubscribe(Action<GenericSignalContext<T>> subscribtion);
	}
}
