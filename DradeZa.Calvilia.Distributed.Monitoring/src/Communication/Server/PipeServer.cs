/*
 * Runs the accept loop for the monitoring pipe server. Each pass creates a fresh pipe instance
 * under the same name, waits for a client, and hands the connection to a background task that
 * receives and answers messages until the client closes or the token is cancelled. Running tasks
 * are tracked by server id and remove themselves when done. After cancellation RunAsync waits for
 * every remaining connection task before finishing.
 */
using System;
using System.Collections.Concurrent;
using System.IO.Pipes;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Calvilia.Distributed.Monitoring.Communication.Server
{
// processing message loop for a named pipe server
  // using a named pipe
  // NOTE: we assume that messages will always be in one piece (could be mitigated if REALLY necessary)
  internal class PipeServer<TMessage, TReply> where TMessage : class where TReply : class
  {
    internal const string PIPE_NAME = "CALVILIA_MONITORING_PIPE_COMMUNICATION";
    /// <summary>
    /// With 254 instances allowed per name, up to 254 clients can be connected at once, each on its
    /// own instance.
    /// </summary>
    private const int MAX_NUMBER_SERVER_INSTANCES = 254;
    private readonly ILoggingManager _loggingManager;
    private readonly Func<TMessage, CancellationToken, Task<TReply>> _processingFunctionAsync;
    private readonly string _pipeName;

    public PipeServer(ILoggingManager loggingManager, Func<TMessage, CancellationToken, Task<TReply>> processingFunctionAsync)
      : this(loggingManager, processingFunctionAsync, PIPE_NAME)
    {
    }

    internal PipeServer(ILoggingManager loggingManager, Func<TMessage, CancellationToken, Task<TReply>> processingFunctionAsync,
      string pipeName)
    {
      _loggingManager = loggingManager;
      _processingFunctionAsync = processingFunctionAsync;
      _pipeName = pipeName;
    }

    public async Task RunAsync(CancellationToken cancellationToken)
    {
      var tasksById = new ConcurrentDictionary<string, Task>();
      // A new instance is created only after the previous one has a client, so one instance at a
      // time is waiting to accept.
      while (!cancellationToken.IsCancellationRequested)
      {
        // Exceptions from creating the pipe are outside the try below and leave RunAsync.
        var internalPipeServer =
          new InternalPipeServer<TMessage, TReply>(_pipeName, MAX_NUMBER_SERVER_INSTANCES, _loggingManager, _processingFunctionAsync);
        try
        {
          await internalPipeServer.WaitForConnectionAsync(cancellationToken).ConfigureAwait(false);
          // Invoking the lambda at once starts the receive loop; the loop then goes back to
          // accepting without awaiting it.
          tasksById.TryAdd(internalPipeServer.serverId, new Func<Task>(async () =>
          {
            try
            {
              await internalPipeServer.StartReceivingAsync(cancellationToken).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
              // Cancelling the token is the normal way to end a connection, so it is traced rather
              // than logged as an error.
              _loggingManager.CalviliaFrameworkLoggingTraceHandler.Message(
                "Normal termination of pipe server {0}", internalPipeServer.serverId);
              // the normal way to terminate a server thread is to cancel its operation
            }
            catch (Exception e)
            {
              _loggingManager.CalviliaFrameworkLoggingApplicationHandler.Error(e,
                "The reception failed on one of the opened pipes");
            }
            finally
            {
              // Each connection task disposes its own pipe instance and drops its entry, whether
              // it ended by closing, cancellation or error.
              internalPipeServer.Dispose();
              tasksById.TryRemove(internalPipeServer.serverId, out _);
            }
          })());
        }
        catch (OperationCanceledException)
        {
          // Cancellation while waiting for a client leaves an instance with no owning task, so it
          // is disposed here before the loop condition ends the loop.
          internalPipeServer.Dispose();
        }
      }
      // Takes a snapshot of the tasks still running and waits for all of them, so RunAsync
      // completes only after every connection has shut down.
      await Task.WhenAll(tasksById.Values.ToArray()).ConfigureAwait(false);
    }
  }
}
