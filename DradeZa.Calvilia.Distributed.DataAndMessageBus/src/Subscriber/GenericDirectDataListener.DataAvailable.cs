using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Renlarex.Dds.Subscription;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
    /// <summary>
    /// The data-available half of the listener: runs on the DDS listener thread, takes the samples
    /// in batches of at most MaxSamplesPerRead and hands copies of them to the callback, as the
    /// wait-set listener does on its own thread.
    /// </summary>
    internal sealed partial class GenericDirectDataListener<TTransportType>
    {
        private void OnDataAvailable(AnyDataReader reader)
        {
            int actualSamples;
            do
            {
                // The loan is returned before the callbacks run, so they work on copies.
                var samples = new List<CalviliaSampleInfo>();
                try
                {
                    Thread.BeginThreadAffinity();
                    using var samplesToProcess = _reader.Select().Take();
                    foreach (var oneSample in samplesToProcess)
                    {
                        var dataSample = new TTransportType();

                        if (oneSample.Info.ValidData)
                        {
                            dataSample = (TTransportType)Activator.CreateInstance(typeof(TTransportType), oneSample.Data);
                        }
                        else
                        {
                            // Dispose and unregister notices carry only the key, read from the handle.
                            var handle = oneSample.Info.InstanceHandle;
                            _reader.GetKeyValue(dataSample, ref handle);
                        }

                        samples.Add(new CalviliaSampleInfo(dataSample, oneSample.Info, _reader));
                    }
                }
                catch (System.Exception e)
                {
                    HandleException(e, "Taking the samples of topic {0} threw an exception. See inner Exception.");
                    return;
                }
                finally
                {
                    Thread.EndThreadAffinity();
                }

                actualSamples = samples.Count;
                // A failing callback is logged and the remaining samples are still delivered.
                for (int i = 0; i < actualSamples && !_disposed; i++)
                {
                    try
                    {
                        _onDataUpdatedAction(samples[i], (TTransportType)samples[i].Sample);
                    }
                    catch (System.Exception e)
                    {
                        HandleException(e, "User action on topic {0} update threw an exception. See inner Exception.");
                    }
                }
            } while (actualSamples == _maxSamplesPerRead && !_disposed);
        }

        private void HandleException(System.Exception exception, string errorString)
        {
            var topicDescription = _reader.TopicDescription;
            string type = topicDescription != null ? topicDescription.Name : "unknown topic";

            _loggingManager?.CalviliaFrameworkLoggingApplicationHandler.Warn(exception, errorString, type);
            OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(string.Format(CultureInfo.CurrentCulture, errorString, type), exception));
        }
    }
}
