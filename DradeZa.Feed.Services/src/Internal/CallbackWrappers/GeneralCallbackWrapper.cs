/*
 * Holds a ReceiveDelegate behind IGeneralCallbackWrapper. Invoke passes each data item straight to
 * it, with no filtering, error handling or threading, so any exception reaches the caller.
 */
using DradeZa.Feed.Infrastructure.Interfaces.CallbackWrappers;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.Internal.CallbackWrappers
{
	internal class GeneralCallbackWrapper : IGeneralCallbackWrapper
	{
		public GeneralCallbackWrapper(ReceiveDelegate generalCallbackDelegate)
		{
			GeneralCallbackDelegate = generalCallbackDelegate;
		}

		public void Invoke(IDataTransportType dataItem)
		{
			GeneralCallbackDelegate(dataItem);
		}

		public ReceiveDelegate GeneralCallbackDelegate { get;  }
	}
	
}
