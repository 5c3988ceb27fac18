using System.IO.Pipes;

namespace DradeZa.Calvilia.Distributed.Monitoring.Communication.Server
{
  /// <summary>
  /// Creates the server end of a message-mode named pipe with the given access rules, asynchronous,
  /// in and out buffers of the given size. Access rules on pipes exist on Windows only.
  /// </summary>
  internal static class NamedPipeNative
  {
    internal static NamedPipeServerStream CreateNamedPipe(string pipeName, uint maxNumberOfServerInstances, uint bufferSize, PipeSecurity pipeSecurity)
    {
      return NamedPipeServerStreamAcl.Create(
        pipeName,
        PipeDirection.InOut,
        (int)maxNumberOfServerInstances,
        PipeTransmissionMode.Message,
        PipeOptions.Asynchronous,
        (int)bufferSize,
        (int)bufferSize,
        pipeSecurity);
    }
  }
}
