using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;
using System.Linq;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices
{
	/// <summary>
	/// Without force, only state packages valid in the past are removed; with force, packages valid
	/// in the future are removed too. Topic and type overloads narrow the scope, and the type
	/// overloads need a data handler for that type to have been used on this participant.
	/// </summary>
	public interface IStateInfoCleanHandler
	{
		/// <summary>
		/// Clean this publisher's state packages on all topics, valid from the past.
		/// </summary>
		IResult Clean();
		/// <summary>
		/// Clean this publisher's state packages on all topics. (valid from the past, when force is false)
		/// </summary>
		/// <param name="force">Also remove state packages valid in the future.</param>
		IResult Clean(bool force);
		/// <summary>
		/// Clean this publisher's state packages on the spdcified topic, valid from the past. (topic must be on tsf transport stack)
		/// </summary>
		/// <param name="topicName"></param>
		IResult Clean(string topicName);
		/// <summary>
		/// Clean this publisher's state packages on the spdcified topic. (valid from the past, when force is false) (topic must be on tsf transport stack)
		/// </summary>
		/// <param name="topicName"></param>
		/// <param name="force"></param>
		IResult Clean(string topicName, bool force);

		/// <summary>
		/// Clean this publisher's state packages on the given transport type, valid from the past. (transport type must be on tsf transport stack and data handler for that datatype has been used on this participant)
		/// </summary>
		/// <param name="transportType"></param>
		IResult Clean(Type transportType);
		/// <summary>
		/// Clean this publisher's state packages on the given transport type. (valid from the past, when force is false) (transport type must be on tsf transport stack and data handler for that datatype has been used on this participant)
		/// </summary>
		/// <param name="transportType"></param>
		/// <param name="force"></param>
		IResult Clean(Type transportType, bool force);

		/// <summary>
		/// Clean this publisher's state packages on the given transport type, valid from the past. (transport type must be on tsf transport stack and data handler for that datatype has been used on this participant)
		/// </summary>
		/// <typeparam name="TTransport">Type of transport</typeparam>
		IResult Clean<TTransport>() where TTransport : IDataTransportType;
		/// <summary>
		/// Clean this publisher's state packages on the given transport type. (valid from the past, when force is false) (transport type must be on tsf transport stack and data handler for that datatype has been used on this participant)
		/// </summary>
		IResult Clean<TTransport>(bool force) where TTransport : IDataTransportType;

	}
}
