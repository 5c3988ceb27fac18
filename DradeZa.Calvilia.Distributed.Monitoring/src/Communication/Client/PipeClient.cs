/*
 * Serves as the client side of a request/reply exchange over a local named pipe in message mode.
 * StartAsync connects and switches the stream to message reads. SendMessageAsync then wraps each
 * payload in a PipeMessage with a fresh serial number, writes it, and reads replies until one
 * carries that same number. The send and each read are bounded by ten-second timeouts, and
 * messages in both directions are capped at BUFFER_SIZE bytes; an oversized reply is drained
 * before an exception is raised. The serial counter and the disposed flag are the only mutable
 * state, and Dispose does its cleanup once.
 */
using System;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.Monitoring.Communication.Helpers;
using DradeZa.Calvilia.Distributed.Monitoring.Communication.Model;
using DradeZa.Calvilia.Distributed.Monitoring.Communication.Server;
using DradeZa.Calvilia.Distributed.Monitoring.Exceptions;
using DradeZa.Calvilia.Distributed.Monitoring.Interface;

namespace DradeZa.Calvilia.Distributed.Monitoring.Communication.Client
{
  // using a named pipe
  // NOTE: we assume that messages will always be in one piece (could be mitigated if REALLY necessary)
  internal class PipeClient<TMessage, TReply> : IMessageTransport<TMessage, TReply>, IDisposable
  {
    // arbitrary number, with which MESSAGES SENT FROM THE CLIENT are limited
    private const int BUFFER_SIZE = 10 * 1024;
    /// <summary>
    /// These are ints rather than bools because Interlocked.CompareExchange in Dispose works on an
    /// int field.
    /// </summary>
    private const int FALSE = 0;
    private const int TRUE = 1;
    private readonly ILoggingManager _logger;
    private readonly NamedPipeClientStream _pipeClient;
    // pipe send/read timeouts: must be long enough for resource intensive operation (metric updates, queries, ...)
    // and short enough to detect a faulty pipe connection
    private const int PIPE_SEND_TIMEOUT = 10 * 1000;
    private const int PIPE_READ_TIMEOUT = 10 * 1000;
    /// <summary>
    /// StartAsync uses this 300000 ms value whenever the caller passes zero or a negative timeout.
    /// </summary>
    private const int PIPE_CONNECTION_TIMEOUT = 5 * 60 * 1000; // wait for 5 minutes by default
    public bool IsConnected => _pipeClient.IsConnected;
    /// <summary>
    /// The pipe stream is created only in the constructor, so a stopped or disposed client cannot
    /// be reconnected.
    /// </summary>
    public bool Closed => Disposed;

    /// <summary>
    /// Holds the last serial number handed out; Interlocked.Increment from 0 gives the first
    /// message 1, the next 2, and so on.
    /// </summary>
    private int _currentSequenceNumber;

    public bool Disposed => _disposedFlag != FALSE;
    private int _disposedFlag = FALSE;

    public PipeClient(string pipeName, ILoggingManager loggingManager)
    {
      _logger = loggingManager;
      // The stream is created here but not connected; StartAsync must be awaited first, or
      // DoSendMessageAsync throws InvalidOperationException.
      _pipeClient = CreatePipeStream(pipeName);
    }

    private static NamedPipeClientStream CreatePipeStream(string pipeName)
    {
      // ReSharper disable once StringLiteralTypo
      return new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
    }

    public async Task StartAsync(int connectionTimeOut)
    {
      Fence.CheckCallerNotDisposed(Disposed, nameof(PipeClient<TMessage, TReply>), nameof(StartAsync));
      // For example, StartAsync(0) or StartAsync(-1) waits up to 300000 ms for the server.
      if (connectionTimeOut <= 0)
      {
        connectionTimeOut = PIPE_CONNECTION_TIMEOUT;
      }
      try
      {
        await _pipeClient.ConnectAsync(connectionTimeOut).ConfigureAwait(false);
        // In message mode each read returns at most one server message, and IsMessageComplete
        // tells whether it was cut off at BUFFER_SIZE; the reply loop depends on both.
        _pipeClient.ReadMode = PipeTransmissionMode.Message;
      }
      catch (TimeoutException e)
      {
        // Only a timeout is logged here; other connection errors propagate without a log entry.
        _logger.CalviliaFrameworkLoggingApplicationHandler.Warn(e, "Could not connect the Pipe Client. Verify that the Server is running.");
        throw;
      }
    }

    public void Stop()
    {
      Dispose();
    }

    public void Dispose()
    { /* dispose of managed resources */
      Dispose(freeManaged: true);
      // This object does not need to be finalized because the managed code call Dispose
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool freeManaged)
    {
      // Sets the flag to 1 and returns its old value in one atomic step, so only the first of
      // repeated or concurrent calls gets past the check.
      var oldValue = Interlocked.CompareExchange(ref _disposedFlag, value: TRUE, comparand: FALSE);
      if (oldValue != FALSE)
      {
        return;
      }
      if (freeManaged)
      {
        if (_pipeClient.IsConnected)
        {
          // Blocks until the server has read everything written, so a last request is not lost
          // when the handle closes.
          _pipeClient.WaitForPipeDrain(); // allow the other end to read before closing the pipe
        }
        _pipeClient.Dispose();
      }
    }

    public async Task SendMessageAsync(TMessage message)
    {
      Fence.CheckCallerNotDisposed(Disposed, nameof(PipeClient<TMessage, TReply>), nameof(SendMessageAsync));
      Guard.ArgumentNotNull(message, nameof(message));
      try
      {
        await DoSendMessageAsync(message).ConfigureAwait(false);
      }
      catch (Exception e)
      {
        // Each failure from the send and receive path is logged here as a warning and rethrown
        // unchanged, on top of any error logged deeper down.
        _logger.CalviliaFrameworkLoggingApplicationHandler.Warn(e, "Pipe transfer ran in an issue.");
        throw;
      }
    }

    // we want this for testing
    internal async Task DoSendMessageAsync(TMessage message)
    {
      if (!_pipeClient.IsConnected)
      {
        throw new InvalidOperationException("Pipe is not started");
      }
      var sequenceNumber = Interlocked.Increment(ref _currentSequenceNumber);
      var sendTask = DoSendMessageAsync(message, sequenceNumber, default);
      // If the write has not finished within 10 s, PipeTimeoutException is thrown and no reply is
      // read.
      if (await Task.WhenAny(sendTask, Task.Delay(PIPE_SEND_TIMEOUT)).ConfigureAwait(false) == sendTask)
      {
        // Awaiting the finished task again surfaces any exception it holds, such as the
        // InvalidOperationException for an oversized message.
        await sendTask.ConfigureAwait(false);
      }
      else
      {
        const string msg = "Pipe client has timed out sending a message and waiting for a reply.";
        _logger.CalviliaFrameworkLoggingApplicationHandler.Error(msg);
        throw new PipeTimeoutException(msg);
      }

      // wait for a response
      var reply = new byte[BUFFER_SIZE];
      int bytesRead;
      PipeMessage<TReply> replyMessage;
      // Replies with a lower serial belong to earlier requests that timed out here; they are
      // deserialized and dropped. For example, if request 3 timed out and request 4 is sent, reply
      // 3 is skipped and reply 4 ends the loop.
      do
      {
        // Each read gets its own 10 s window, so several stale replies can stretch the total wait.
        var readReplyTask = _pipeClient.ReadAsync(reply, 0, BUFFER_SIZE);
        bytesRead = -1;
        if (await Task.WhenAny(readReplyTask, Task.Delay(PIPE_READ_TIMEOUT)).ConfigureAwait(false) == readReplyTask)
        {
          bytesRead = await readReplyTask.ConfigureAwait(false);
        }
        else
        {
          _logger.CalviliaFrameworkLoggingApplicationHandler.Error("Pipe client has timed out while reading the reply.");
          throw new PipeTimeoutException();
        }

        // A full buffer whose message is still incomplete means the reply is longer than 10240
        // bytes; the rest is drained so the next read starts on a message boundary.
        if (bytesRead == BUFFER_SIZE && !_pipeClient.IsMessageComplete)
        {
          // ReSharper disable once PossiblyMistakenUseOfCancellationToken (passing default is intended)
          await DoPurgeIncomingBufferAsync(reply, sequenceNumber, default).ConfigureAwait(false);
          throw new PipeMessageTooLargeException();
        }
        // A zero-byte read means the server side closed the pipe.
        if (bytesRead == 0) // orderly shutdown of the pipe
        {
          _logger.CalviliaFrameworkLoggingApplicationHandler.Error("The pipe was closed before the reply could be read.");
          throw new PipeClosedException("The pipe was closed before the reply could be read.");
        }

        replyMessage = await Serialization.DeserializeAsync<TReply>(reply, bytesRead).ConfigureAwait(false);
        // A serial above the one just sent answers a request this client never made, so the
        // exchange is abandoned.
        if (replyMessage.DialogSerialNumber > sequenceNumber)
        {
          _logger.CalviliaFrameworkLoggingApplicationHandler.Error("Server ahead of sequence numbers!");
          throw new PipeProtocolException();
        }
      } while (replyMessage.DialogSerialNumber != sequenceNumber);

      // The method completes normally for every status; non-success statuses are only logged, not
      // thrown.
      switch (replyMessage.ReplyStatus)
      {
        case TransportStatus.MessageTooLarge:
          _logger.CalviliaFrameworkLoggingApplicationHandler.Error("The message was too large to be processed by the server.");
          break;
        case TransportStatus.InternalServerError:
          _logger.CalviliaFrameworkLoggingApplicationHandler.Error(replyMessage.ErrorMessage ?? "The server could not process the message due to an unknown error");
          break;
        case TransportStatus.Undefined:
          _logger.CalviliaFrameworkLoggingApplicationHandler.Error("The reply from the server contained invalid status 'Undefined'");
          break;
        case TransportStatus.Success:
          break;
        default:
          _logger.CalviliaFrameworkLoggingApplicationHandler.Error("The reply from the server contained unknown status");
          break;
      }
    }

    private async Task DoPurgeIncomingBufferAsync(byte[] reply, int sequenceNumber, CancellationToken cancellationToken)
    {
      // The buffer holds only the first 10240 bytes of the reply, so the serial is parsed from the
      // partial XML before the drain reads overwrite it.
      var (replySeqNr, _) =
        MessageUtil.ExtractSequenceAndDirectionFromIncompleteMessage(reply); // we want at least know the sequence now
      while (!_pipeClient.IsMessageComplete)
      {
        await _pipeClient.ReadAsync(reply, 0, BUFFER_SIZE, cancellationToken).ConfigureAwait(false);
        cancellationToken.ThrowIfCancellationRequested();
      }
      // If the serial could not be parsed, replySeqNr is -1 and neither check logs anything.
      if (replySeqNr == sequenceNumber)
      {
        _logger.CalviliaFrameworkLoggingApplicationHandler.Error("The server reply was too large to be processed.");
      }
      if (replySeqNr > sequenceNumber)
      {
        _logger.CalviliaFrameworkLoggingApplicationHandler.Error("Server ahead of sequence numbers!");
      }
    }

    private async Task DoSendMessageAsync(TMessage message, int sequenceNumber, CancellationToken cancellationToken)
    {
      // Outgoing messages carry status Undefined; the server fills in the status in its reply.
      var clientMessage = await Serialization.SerializeAsync(new PipeMessage<TMessage>()
      {
        DialogDirection = MessageDirection.ClientToServer, DialogSerialNumber = sequenceNumber,
        ReplyStatus = TransportStatus.Undefined, Payload = message
      }).ConfigureAwait(false);
      // The limit applies to the serialized XML, envelope included, not just the payload.
      if (clientMessage.Length > BUFFER_SIZE)
      {
        throw new InvalidOperationException("The message is too long to be sent on the pipe");
      }
      await _pipeClient.WriteAsync(clientMessage, 0, clientMessage.Length, cancellationToken).ConfigureAwait(false);
    }
  }
}
