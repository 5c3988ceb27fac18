using System;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.Monitoring.Communication.Helpers;
using DradeZa.Calvilia.Distributed.Monitoring.Communication.Model;

namespace DradeZa.Calvilia.Distributed.Monitoring.Communication.Server
{
  /// <summary>
  /// This class encapsulates the details of the named pipe communication
  /// for which the class PipeServer gets some simpler API to use.
  ///
  /// It is recommended that teh class, instead of using it directly,
  /// is using the PipeServer&lt; &gt;. For testing etc. we accept this class
  /// internal.
  /// </summary>
  /// <typeparam name="TMessage"></typeparam>
  /// <typeparam name="TReply"></typeparam>
  internal class InternalPipeServer<TMessage, TReply> : IDisposable where TMessage : class where TReply : class
  {
    // we must process messages whith size <= BUFFER_SIZE; if a message is
    // too large, we only notify the client
    private const int BUFFER_SIZE = 10 * 1024;
    /// <summary>
    /// Ints rather than bools because Interlocked.CompareExchange in Dispose works on int.
    /// </summary>
    private const int FALSE = 0;
    private const int TRUE = 1;
    private readonly ILoggingManager _loggingManager;
    private readonly NamedPipeServerStream _pipeServer;
    private readonly Func<TMessage, CancellationToken, Task<TReply>> _processingActionAsync;
    internal string serverId { get; }

    /// <summary>
    /// maxNumberOfServerInstances must lie in 1..254. If creating the pipe throws, the exception is
    /// logged and rethrown.
    /// </summary>
    internal InternalPipeServer(string pipeName, int maxNumberOfServerInstances, ILoggingManager loggingManager,
      Func<TMessage, CancellationToken, Task<TReply>> processingActionAsync)
    {
      Guard.ArgumentNotNullOrWhiteSpace(pipeName, nameof(pipeName));
      Guard.ArgumentNotNull(loggingManager, nameof(loggingManager));
      Guard.ArgumentNotNull(processingActionAsync, nameof(processingActionAsync));
      Guard.ArgumentNotLowerThan(maxNumberOfServerInstances, 1, nameof(maxNumberOfServerInstances));
      Guard.ArgumentNotGreaterThan(maxNumberOfServerInstances, 254, nameof(maxNumberOfServerInstances));
      Guard.ArgumentNotEqualTo(maxNumberOfServerInstances, 0, nameof(maxNumberOfServerInstances));
      // A fresh Guid per instance lets PipeServer track each connection's receive task under its
      // own key.
      serverId = Guid.NewGuid().ToString();
      _loggingManager = loggingManager;
      _processingActionAsync = processingActionAsync;
      PipeSecurity secDesc = new PipeSecurity();
      // the current user gets full control
      secDesc.AddAccessRule(new PipeAccessRule(WindowsIdentity.GetCurrent().User, PipeAccessRights.FullControl, AccessControlType.Allow));
      // authenticated users may read and write
      secDesc.AddAccessRule(new PipeAccessRule(
        new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null)
          .Translate(typeof(NTAccount)), PipeAccessRights.ReadWrite, AccessControlType.Allow));
      try
      {
        _pipeServer = NamedPipeNative.CreateNamedPipe(pipeName, Convert.ToUInt32(maxNumberOfServerInstances), (uint)BUFFER_SIZE, secDesc);
      }
      catch (Exception e)
      {
        _loggingManager.CalviliaFrameworkLoggingApplicationHandler.Error(e,
          "An Error occured while trying to initialize the Server Pipe.");
        throw;
      }
    }

    public async Task WaitForConnectionAsync(CancellationToken cancellationToken)
    {
      Fence.CheckCallerNotDisposed(Disposed, nameof(InternalPipeServer<TMessage, TReply>), nameof(WaitForConnectionAsync));
      await _pipeServer.WaitForConnectionAsync(cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Handles one whole message per read until the client closes the pipe (0 bytes read) or the
    /// token is cancelled, which throws OperationCanceledException.
    /// </summary>
    public async Task StartReceivingAsync(CancellationToken cancellationToken)
    {
      Fence.CheckCallerNotDisposed(Disposed, nameof(InternalPipeServer<TMessage, TReply>), nameof(StartReceivingAsync));
      var buffer = new byte[BUFFER_SIZE];
      while (!cancellationToken.IsCancellationRequested)
      {
        var bytesRead = await _pipeServer.ReadAsync(buffer, 0, BUFFER_SIZE, cancellationToken).ConfigureAwait(false);
        cancellationToken.ThrowIfCancellationRequested();
        // A full buffer with IsMessageComplete false means the message is longer than BUFFER_SIZE.
        // A message of exactly 10240 bytes fills the buffer but is complete, so it is processed
        // normally.
        if (bytesRead == BUFFER_SIZE && !_pipeServer.IsMessageComplete)
        {
          // incomplete message due to too long (maybe malicious)
          var (sequenceNr, messageDirection) = MessageUtil.ExtractSequenceAndDirectionFromIncompleteMessage(buffer);
          // The sequence and direction are taken from the first chunk before the drain loop
          // overwrites buffer. If they can't be found, the reply carries -1 and Undefined.
          while (!_pipeServer.IsMessageComplete && !cancellationToken.IsCancellationRequested)
          {
            await _pipeServer.ReadAsync(buffer, 0, BUFFER_SIZE, cancellationToken).ConfigureAwait(false); // just empty the pipe by pulling in the rest of the message
          }
          var messageTooLargeReply =
            await Serialization.SerializeAsync(new PipeMessage<TReply>()
            {
              DialogDirection = messageDirection, DialogSerialNumber = sequenceNr,
              ReplyStatus = TransportStatus.MessageTooLarge
            }).ConfigureAwait(false);

          _loggingManager.CalviliaFrameworkLoggingApplicationHandler.Error(			                  
		                  "The server received a message that was too large for processing");
          // The rest of the message has been drained, so the next read starts at a message
          // boundary.
          await _pipeServer.WriteAsync(messageTooLargeReply, 0, messageTooLargeReply.Length, cancellationToken).ConfigureAwait(false);
        }
        else if (bytesRead == 0)
        {// if the pipe is closed, the task is finished
          break;
        }
        else
        {
          // the server can handle buffer-size transmissions in one piece.
          var outPthMessage = await Serialization.DeserializeAsync<TMessage>(buffer, bytesRead).ConfigureAwait(false);
          // Only client-to-server messages get a reply. Any other direction is read and dropped.
          if (outPthMessage.DialogDirection == MessageDirection.ClientToServer)
          {
            // Echoing the sequence number is what lets the client's read loop match this reply to
            // its request.
            var reply = new PipeMessage<TReply>() { DialogDirection = outPthMessage.DialogDirection, DialogSerialNumber = outPthMessage.DialogSerialNumber };
            try
            {
              var payload = await _processingActionAsync.Invoke(outPthMessage.Payload, cancellationToken).ConfigureAwait(false);
              reply.Payload = payload;
              reply.ReplyStatus = TransportStatus.Success;
            }
            catch (OperationCanceledException)
            {
              // we accept this to propagate this cancellation - which will cascade up to the main loop
              throw;
            }
            catch (Exception e)
            {
              _loggingManager.CalviliaFrameworkLoggingApplicationHandler.Error(e,
                "The processing of received message has failed, but processing can continue.");
              reply.ReplyStatus = TransportStatus.InternalServerError;
              // The exception text goes back to the client, which logs it.
              reply.ErrorMessage = e.Message;
            }
            await SendReplyAsync(reply, cancellationToken).ConfigureAwait(false);
          }
        }
      }
    }

    /// <summary>
    /// A reply larger than BUFFER_SIZE would not fit the client's read buffer. It is replaced by a
    /// MessageTooLarge reply with no payload or error text.
    /// </summary>
    private async Task SendReplyAsync(PipeMessage<TReply> reply, CancellationToken cancellationToken)
    {
      var serializedReply = await Serialization.SerializeAsync(reply).ConfigureAwait(false);
      if (serializedReply.Length > BUFFER_SIZE)
      {
        reply.ReplyStatus = TransportStatus.MessageTooLarge;
        reply.Payload = null;
        reply.ErrorMessage = null;
        serializedReply = await Serialization.SerializeAsync(reply).ConfigureAwait(false);
        _loggingManager.CalviliaFrameworkLoggingApplicationHandler.Error("The reply message was too large to be sent");
      }
      await _pipeServer.WriteAsync(serializedReply, 0, serializedReply.Length, cancellationToken).ConfigureAwait(false);
    }

    public bool Disposed => _disposedFlag != FALSE;
    private int _disposedFlag = FALSE;

    public void Dispose()
    {
      Dispose(freeManaged: true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool freeManaged)
    {
      // Only the first caller flips the flag, so the pipe is disposed once even under concurrent
      // calls.
      var oldValue = Interlocked.CompareExchange(ref _disposedFlag, value: TRUE, comparand: FALSE);
      if (oldValue != FALSE)
      {
        return;
      }

      if (freeManaged)
      {
        _pipeServer.Dispose();
      }
    }
  }
}
