/*
 * Typed counterparts of the general wrappers, which cast each incoming IDataTransportType to T
 * before calling the caller's delegate. GenericReceiveCallbackWrapper filters samples, runs them
 * inline or as task continuations, and returns results that carry the sample.
 * GenericReceiveEventWrapper always runs inline, applies no ignore predicate and also hands the
 * sample info reader to its delegate.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;
using System.Threading.Tasks;
using DradeZa.Feed.Infrastructure;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.CallbackWrappers;
using DradeZa.Feed.Infrastructure.Interfaces.SampleInfoReader;
using DradeZa.Feed.Infrastructure.ResultTypes;

namespace DradeZa.Feed.Services.Internal.CallbackWrappers
{
	internal class GenericCallbackWrapper<T>: IGenericCallbackWrapper<T> where T: IDataTransportType
	{
		public GenericCallbackWrapper(Action<T> genericCallbackDelegate)
		{
			GenericCallbackDelegate = genericCallbackDelegate;
		}

		public void Invoke(IDataTransportType dataItem)
		{
			// A dataItem that is not a T throws InvalidCastException here.
			GenericCallbackDelegate((T)dataItem);
		}

		public Action<T> GenericCallbackDelegate { get; }
	}

	internal class GenericReceiveCallbackWrapper<T> : IGenericReceiveCallbackWrapper<T> where T: IDataTransportType
	{
		private readonly Func<ISampleInfoReader, bool> _ignoreMessagePredicate;

		public GenericReceiveCallbackWrapper(Action<T> genericCallbackDelegate, bool parallel, Func<ISampleInfoReader, bool> ignoreMessagePredicate)
		{
			_ignoreMessagePredicate = ignoreMessagePredicate;

			GenericCallbackDelegate = genericCallbackDelegate;
			IsParallel = parallel;

			// TaskPipelineElement stays null unless the wrapper is parallel, and ProceedAsync only
			// runs in that case.
			if (parallel)
				TaskPipelineElement = Task.CompletedTask;
		}
		
		private IResult<T> Proceed(T sample, Action<Exception> reportError)
		{
			try
			{
				GenericCallbackDelegate(sample);
				return new SuccessResult<T>(sample);
			}
			catch (Exception e)
			{
				reportError(e);
				return new ErrorResult<T>(sample, e.Message);
			}
		}

		private IResult<T> ProceedAsync(T sample, Action<Exception> reportError)
		{
			// Continuing from the completed task schedules each sample's callback right away and
			// on its own, so parallel samples have no set order, and failures reach only
			// reportError.
			TaskPipelineElement.ContinueWith(formerTask =>
			{
				try
				{
					GenericCallbackDelegate(sample);
				}
				catch (Exception e)
				{
					reportError(e);
				}
			});

			// Success is returned as soon as the continuation is queued, before the callback has
			// run.
			return new SuccessResult<T>(sample);
		}

		public IResult Invoke(IDataTransportType sample, ISampleInfoReader sampleInfoReader, Action<Exception> reportErrorDelegate)
		{
			var ignoreMessage = _ignoreMessagePredicate(sampleInfoReader);

			// Ignored samples count as success and are never cast or passed to the delegate.
			if (ignoreMessage)
				return new SuccessResult();

			if (IsParallel)
				return ProceedAsync((T)sample, reportErrorDelegate);

			return Proceed((T)sample, reportErrorDelegate);
		}


		public Task TaskPipelineElement { get; }
		public bool IsParallel { get; }
		public Action<T> GenericCallbackDelegate { get; }
	}

	internal class GenericReceiveEventWrapper<T> : IGenericReceiveCallbackWrapper<T> where T : IDataTransportType
	{
		private readonly Action<T, ISampleInfoReader> _eventCallBackDelegate;

		public GenericReceiveEventWrapper(Action<T, ISampleInfoReader> eventCallDelegate)
		{
			_eventCallBackDelegate = eventCallDelegate;
			// Fixed to a completed task and not parallel; there is no typed Action<T> here, so
			// GenericCallbackDelegate is null.
			TaskPipelineElement = Task.CompletedTask;
			IsParallel = false;
			GenericCallbackDelegate = null;
		}

		public IResult Invoke(IDataTransportType sample, ISampleInfoReader sampleInfoReader, Action<Exception> reportErrorDelegate)
		{
			try
			{
				_eventCallBackDelegate((T)sample, sampleInfoReader);
				return new SuccessResult();
			}
			catch (Exception e)
			{
				reportErrorDelegate(e);
				// The error result is typed and carries the sample, while success is the untyped
				// SuccessResult.
				return new ErrorResult<T>((T)sample, e.Message);
			}
		}

		public Task TaskPipelineElement { get; }
		public bool IsParallel { get; }
		public Action<T> GenericCallbackDelegate { get; }
	}
}
