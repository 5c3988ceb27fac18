/*
 * Per-client state: id, ODF flags, a thread-safe queue of items waiting to be sent, the last
 * stored task and the last environment state.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using ServiceContracts.Odf.Models;

namespace MelbeVex.Hovtp.Server
{
    public class HttpClientDto
    {
        public Guid Id { get; set; }
        public bool UseExtendedOdf { get; set; }
        public bool ClockDisabled { get; set; }
        public ConcurrentQueue<SendingQueueItem> SendingQueue { get; set; } = new ConcurrentQueue<SendingQueueItem>();
        public Task LastTask { get; set; } 
        public EnvironmentState LastOdfEnvironment;
    }
}
