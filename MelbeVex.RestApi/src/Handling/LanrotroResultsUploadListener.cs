/*
 * Listens for finished results on a background thread and, for each complete-score result with a
 * positive segment id, asks the results hub to upload that segment's results. A semaphore lets
 * only one upload run at a time. Failed responses and exceptions are logged, not rethrown. The
 * logging wrapper and hub are set through properties after construction.
 */
using System;
using System.Threading;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Event.Results;
using MelbeVex.RestApi.Hubs;
using Prism.Events;

namespace MelbeVex.RestApi.Handling
{
    public class LanrotroResultsUploadListener
    {
        public ILoggingWrapper LoggingWrapper { get; set; }
        public LanrotroResultsHub ResultsHub { get; set; }

        /// <summary>
        /// One permit, so an event arriving during an upload waits until the previous upload
        /// finishes.
        /// </summary>
        private readonly SemaphoreSlim _uploadGate = new SemaphoreSlim(1, 1);

        public LanrotroResultsUploadListener(IEventAggregator eventAggregator)
        {
            eventAggregator.GetEvent<ResultFinished>()
                .Subscribe(OnResultFinished, ThreadOption.BackgroundThread);
        }

        /// <summary>
        /// Results other than CompleteScore, and segment ids of zero or less, are ignored without any
        /// logging.
        /// </summary>
        private async void OnResultFinished(ResultInformation information)
        {
            if (information == null || information.SegmentId <= 0)
            {
                return;
            }

            if (information.Result != ResultType.CompleteScore)
            {
                return;
            }

            // Waiting rather than skipping means a busy upload delays later qualifying events
            // instead of dropping them.
            await _uploadGate.WaitAsync();
            try
            {
                var response = await ResultsHub.UploadResultsAfterShowScoresAsync(information.SegmentId);
                // A null response is treated as not failed and is not logged.
                if (response != null && !response.Success)
                {
                    LoggingWrapper?.Error($"Automatic LANROTRO results upload failed for segment {information.SegmentId}: {response.ErrorMessage}");
                }
            }
            catch (Exception ex)
            {
                // The handler is async void, so an exception escaping here would not reach the
                // event publisher.
                LoggingWrapper?.Error(ex, $"Automatic LANROTRO results upload failed for segment {information.SegmentId}");
            }
            finally
            {
                // Releasing in finally keeps a failed upload from blocking every later one.
                _uploadGate.Release();
            }
        }
    }
}
