/*
 * Runs a ReceiveDelegate for each received sample unless the ignore predicate, given that sample's
 * info reader, says to skip it. In parallel mode the call is queued as a task continuation and
 * reported as success at once. Otherwise it runs inline, and any exception it throws is passed to
 * the error delegate and turned into an ErrorResult.
 */
using System;
using System.Threading.Tasks;
using DradeZa.Feed.Infrastructure;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.CallbackWrappers;
using DradeZa.Feed.Infrastructure.Interfaces.SampleInfoReader;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.ResultTypes;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.Internal.CallbackWrappers
{
	internal class GeneralReceiveCallbackWrapper : IGeneralReceiveCallbackWrapper
	{
		private readonly Func<ISampleInfoReader, bool> _ignoreMessagePredicate;

		public GeneralReceiveCallbackWrapper(ReceiveDelegate generalCallbackDelegate, bool parallel, Func<ISampleInfoReader, bool> ignoreMessagePredicate)
		{
			_ignoreMessagePredicate = ignoreMessagePredicate;

			IsParallel = parallel;
			GeneralCallbackDelegate = generalCallbackDelegate;

			// TaskPipelineElement is set only in parallel mode, the only mode that reads it;
			// otherwise it stays null.
			if (parallel)
				TaskPipelineElement = Task.CompletedTask;
		}
		
		private IResult Proceed(IDataTransportType sample, Action<Exception> reportError)
		{
			try
			{
				GeneralCallbackDelegate(sample);
				return new SuccessResult();
			}
			catch(Exception e)
			{
				reportError(e);
				return new ErrorResult(e.Message);
			}
		}

		private IResult ProceedAsync(IDataTransportType sample, Action<Exception> reportError)
		{
			// The pipeline task is always the completed task, so each sample's continuation is
			// scheduled at once and on its own, and nothing orders one sample's call against
			// another's.
			TaskPipelineElement.ContinueWith(formerTask =>
			{
				try
				{
					GeneralCallbackDelegate(sample);
				}
				catch (Exception e)
				{
					reportError(e);
				}
			});

			return new SuccessResult();
		}

		public IResult Invoke(IDataTransportType sample, ISampleInfoReader sampleInfoReader, Action<Exception> reportErrorDelegate)
		{
			var ignoreMessage = _ignoreMessagePredicate(sampleInfoReader);

			// An ignored sample counts as success and never reaches the delegate.
			if (ignoreMessage)
				return new SuccessResult();

			if (IsParallel)
				return ProceedAsync(sample, reportErrorDelegate);

			return Proceed(sample, reportErrorDelegate);
		}
		
		public Task TaskPipelineElement { get; }
		public bool IsParallel { get; }
		public ReceiveDelegate GeneralCallbackDelegate { get; }
	}
}
