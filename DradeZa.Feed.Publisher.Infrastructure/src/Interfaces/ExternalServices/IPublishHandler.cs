using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;
using System.Linq;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices
{
	/// <summary>
	/// The interface to a publish handler which performs Publish-, Remove- and Update-Methods
	/// </summary>
	public interface IPublishHandler
	{
		/// <summary>
		/// Publish a TransportType message to the TsfDataBus.
		/// </summary>
		/// <remarks>
		/// Make sure, that the TransportType has been added to the CustomTimeStampFilter via <code>CustomTimestampFilter.RegisterTransportType<TransportType>()</code>.
		/// </remarks>
		/// <exception cref="ObjectDisposedException">
		/// The source <see cref="IPublishHandler"/> was already disposed and thus not able to publish any messages.
		/// </exception>
		/// <exception cref="TypeMissingException"> The type of given message is not supported. The type might be invalid or the type was not available at the time <see cref="CustomTimestampFilter.Initialize()"/> was called.</exception>
		/// <typeparam name="T"></typeparam>
		/// <param name="message"></param>
		/// <returns></returns>
		IResult<T> Publish<T>(T message) where T : class, IDataTransportType;
		/// <summary>
		/// Publish a TransportType message to the TsfDataBus.
		/// </summary>
		/// <remarks>
		/// Make sure, that the TransportType has been added to the CustomTimeStampFilter via <code>CustomTimestampFilter.RegisterTransportType<TransportType>()</code>.
		/// </remarks>
		/// <exception cref="ObjectDisposedException">
		/// The source <see cref="IPublishHandler"/> was already disposed and thus not able to publish any messages.
		/// </exception>
		/// <exception cref="TypeMissingException"> The type of given message is not supported. The type might be invalid or the type was not available at the time <see cref="CustomTimestampFilter.Initialize()"/> was called.</exception>
		/// <typeparam name="T"></typeparam>
		/// <param name="message"></param>
		/// <param name="onlyIfChanged">A flag indicating whether the data will be send on the TsfDataBus in any case. False will cause the data to be always send.</param>
		/// <returns></returns>
		IResult<T> Publish<T>(T message, bool onlyIfChanged) where T : class, IDataTransportType;
		/// <summary>
		/// Publish a TransportType message to the TsfDataBus.
		/// </summary>
		/// <remarks>
		/// Make sure, that the TransportType has been added to the CustomTimeStampFilter via <code>CustomTimestampFilter.RegisterTransportType<TransportType>()</code>.
		/// </remarks>
		/// <exception cref="ObjectDisposedException">
		/// The source <see cref="IPublishHandler"/> was already disposed and thus not able to publish any messages.
		/// </exception>
		/// <exception cref="TypeMissingException"> The type of given message is not supported. The type might be invalid or the type was not available at the time <see cref="CustomTimestampFilter.Initialize()"/> was called.</exception>
		/// <param name="message"></param>
		/// <returns></returns>
		IResult Publish(IDataTransportType message);
		/// <summary>
		/// Publish a TransportType message to the TsfDataBus.
		/// </summary>
		/// <remarks>
		/// Make sure, that the TransportType has been added to the CustomTimeStampFilter via <code>CustomTimestampFilter.RegisterTransportType<TransportType>()</code>.
		/// </remarks>
		/// <exception cref="ObjectDisposedException">
		/// The source <see cref="IPublishHandler"/> was already disposed and thus not able to publish any messages.
		/// </exception>
		/// <exception cref="TypeMissingException"> The type of given message is not supported. The type might be invalid or the type was not available at the time <see cref="CustomTimestampFilter.Initialize()"/> was called.</exception>
		/// <param name="message"></param>
		/// <param name="onlyIfChanged">A flag indicating whether the data will be send on the TsfDataBus in any case. False will cause the data to be always send.</param>
		/// <returns></returns>
		IResult Publish(IDataTransportType message, bool onlyIfChanged);

		/// <summary>
		/// Remove a TransportType message from the TsfDataBus.
		/// </summary>
		/// <remarks>
		/// Make sure, that the TransportType has been added to the CustomTimeStampFilter via <code>CustomTimestampFilter.RegisterTransportType<TransportType>()</code>.
		/// </remarks>
		/// <exception cref="ObjectDisposedException">
		/// The source <see cref="IPublishHandler"/> was already disposed and thus not able to publish or remove any messages.
		/// </exception>
		/// <exception cref="TypeMissingException"> The type of given message is not supported. The type might be invalid or the type was not available at the time <see cref="CustomTimestampFilter.Initialize()"/> was called.</exception>
		/// <typeparam name="T"></typeparam>
		/// <param name="message"></param>
		/// <returns></returns>
		IResult<T> Remove<T>(T message) where T : class, IDataTransportType;
		/// <summary>
		/// Remove a TransportType message from the TsfDataBus.
		/// </summary>
		/// <remarks>
		/// Make sure, that the TransportType has been added to the CustomTimeStampFilter via <code>CustomTimestampFilter.RegisterTransportType<TransportType>()</code>.
		/// </remarks>
		/// <exception cref="ObjectDisposedException">
		/// The source <see cref="IPublishHandler"/> was already disposed and thus not able to publish or remove any messages.
		/// </exception>
		/// <exception cref="TypeMissingException"> The type of given message is not supported. The type might be invalid or the type was not available at the time <see cref="CustomTimestampFilter.Initialize()"/> was called.</exception>
		/// <param name="message"></param>
		/// <returns></returns>
		IResult Remove(IDataTransportType message);

		/// <summary>
		/// Add a TransportType message to the TsfDataBus or Update it if it already exists.
		/// </summary>
		/// <remarks>
		/// <para>
		/// <see cref="AddOrUpdate{TMessage}(TMessage, Action{TMessage})" /> will cause a TransportType message to be added to the TsfDataBus if it does not already exists. If it does, it will be updated.
		/// </para>
		/// Make sure, that the TransportType has been added to the CustomTimeStampFilter via <code>CustomTimestampFilter.RegisterTransportType<TransportType>()</code>.
		/// </remarks>
		/// <exception cref="ObjectDisposedException">
		/// The source <see cref="IPublishHandler"/> was already disposed and thus not able to publish or remove any messages.
		/// </exception>
		/// <exception cref="TypeMissingException"> The type of given message is not supported. The type might be invalid or the type was not available at the time <see cref="CustomTimestampFilter.Initialize()"/> was called.</exception>
		/// <typeparam name="TMessage"></typeparam>
		/// <param name="message">The message to add or update.</param>
		/// <param name="updateDelegate">A instruction how the message shall be updated.</param>
		/// <returns></returns>
		IResult<TMessage> AddOrUpdate<TMessage>(TMessage message, Action<TMessage> updateDelegate) where TMessage : class, IDataTransportType;
		/// <summary>
		/// Add a TransportType message to the TsfDataBus or Update it if it already exists.
		/// </summary>
		/// <remarks>
		/// <para>
		/// <see cref="AddOrUpdate{TMessage}(TMessage, Action{TMessage})" /> will cause a TransportType message to be added to the TsfDataBus if it does not already exists. If it does, it will be updated.
		/// </para>
		/// Make sure, that the TransportType has been added to the CustomTimeStampFilter via <code>CustomTimestampFilter.RegisterTransportType<TransportType>()</code>.
		/// </remarks>
		/// <exception cref="ObjectDisposedException">
		/// The source <see cref="IPublishHandler"/> was already disposed and thus not able to publish or remove any messages.
		/// </exception>
		/// <exception cref="TypeMissingException"> The type of given message is not supported. The type might be invalid or the type was not available at the time <see cref="CustomTimestampFilter.Initialize()"/> was called.</exception>
		/// <typeparam name="TMessage"></typeparam>
		/// <param name="message">The message to add or update.</param>
		/// <param name="updateDelegate">A instruction how the message shall be updated.</param>
		/// <param name="onlyIfChanged">A flag indicating whether the data will be send on the TsfDataBus in any case. False will cause the data to be always send.</param>
		/// <returns></returns>
		IResult<TMessage> AddOrUpdate<TMessage>(TMessage message, Action<TMessage> updateDelegate, bool onlyIfChanged) where TMessage : class, IDataTransportType;

		/// <summary>
		/// Update a TransportType message on the TsfDataBus.
		/// </summary>
		/// <remarks>
		/// Make sure, that the TransportType has been added to the CustomTimeStampFilter via <code>CustomTimestampFilter.RegisterTransportType<TransportType>()</code>.
		/// </remarks>
		/// <exception cref="ObjectDisposedException">
		/// The source <see cref="IPublishHandler"/> was already disposed and thus not able to publish or remove any messages.
		/// </exception>
		/// <exception cref="TypeMissingException"> The type of given message is not supported. The type might be invalid or the type was not available at the time <see cref="CustomTimestampFilter.Initialize()"/> was called.</exception>
		/// <typeparam name="TMessage"></typeparam>
		/// <param name="message">The message to update.</param>
		/// <param name="updateDelegate">An instruction how the message shall be updated.</param>
		/// <returns></returns>
		IResult<TMessage> Update<TMessage>(TMessage message, Action<TMessage> updateDelegate) where TMessage : class, IDataTransportType;
		/// <summary>
		/// Update a TransportType message on the TsfDataBus.
		/// </summary>
		/// <remarks>
		/// Make sure, that the TransportType has been added to the CustomTimeStampFilter via <code>CustomTimestampFilter.RegisterTransportType<TransportType>()</code>.
		/// </remarks>
		/// <exception cref="ObjectDisposedException">
		/// The source <see cref="IPublishHandler"/> was already disposed and thus not able to publish or remove any messages.
		/// </exception>
		/// <exception cref="TypeMissingException"> The type of given message is not supported. The type might be invalid or the type was not available at the time <see cref="CustomTimestampFilter.Initialize()"/> was called.</exception>
		/// <typeparam name="TMessage"></typeparam>
		/// <param name="message">The message to update.</param>
		/// <param name="updateDelegate">An instruction how the message shall be updated.</param>
		/// <param name="onlyIfChanged">A flag indicating whether the data will be send on the TsfDataBus in any case. False will cause the data to be always send.</param>
		/// <returns></returns>
		IResult<TMessage> Update<TMessage>(TMessage message, Action<TMessage> updateDelegate, bool onlyIfChanged) where TMessage : class, IDataTransportType;

		/// <summary>
		/// Check if there is a publisher registered for given type in TsfDataBus.
		/// </summary>
		/// <param name="transportType"></param>
		/// <returns></returns>
		bool HasPublisher(Type transportType);
	}
}
