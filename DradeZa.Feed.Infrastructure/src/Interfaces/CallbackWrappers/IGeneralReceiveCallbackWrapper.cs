/*
 * Defines receive-side callback wrappers. Their Invoke takes the sample, its sample-info reader
 * and an action for reporting exceptions, and returns an IResult. Each wrapper also exposes its
 * pipeline task and a parallel flag, and the general variant adds its untyped ReceiveDelegate.
 */
using DradeZa.Feed.Infrastructure.Interfaces.SampleInfoReader;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;
using System.Threading.Tasks;

namespace DradeZa.Feed.Infrastructure.Interfaces.CallbackWrappers
{
    internal interface IReceiveCallbackWrapper
    {
        IResult Invoke(IDataTransportType sample, ISampleInfoReader sampleInfoReader, Action<Exception> reportErrorDelegate);

        public Task TaskPipelineElement { get; }

        public bool IsParallel { get; }

    }

    internal interface IGeneralReceiveCallbackWrapper : IReceiveCallbackWrapper
    {
        ReceiveDelegate GeneralCallbackDelegate { get; }
    }
}
