/*
 * Converts PipeMessage envelopes to DataContractSerializer XML bytes and back, entirely in memory;
 * both methods do their work synchronously and only wrap the result in a task.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.Monitoring.Communication.Model;

namespace DradeZa.Calvilia.Distributed.Monitoring.Communication.Helpers
{
  ///  helpers for serialization + deserialization of pipe messages
  internal static class Serialization
  {
    internal static Task<byte[]> SerializeAsync<TMessage>(PipeMessage<TMessage> message)
    {
      // The serializer is built for the runtime type of the message rather than the static generic
      // argument.
      var serializer = new DataContractSerializer(message.GetType());
      using (var memoryStream = new MemoryStream())
      {
        serializer.WriteObject(memoryStream, message);
        return Task.FromResult(memoryStream.ToArray());
      }
    }

    internal static async Task<PipeMessage<TMessage>> DeserializeAsync<TMessage>(byte[] buffer, int length)
    {
      PipeMessage<TMessage> outPipeMessage = null;
      using (Stream stream = new MemoryStream())
      {
        // Only the first length bytes are copied, so trailing data from earlier, longer reads in a
        // reused buffer is ignored.
        await stream.WriteAsync(buffer, 0, length).ConfigureAwait(false);
        // Rewinding is needed because the write left the position at the end, where ReadObject
        // would find nothing.
        stream.Position = 0;
        outPipeMessage = (PipeMessage<TMessage>)new DataContractSerializer(typeof(PipeMessage<TMessage>)).ReadObject(stream);
      }
      return outPipeMessage;
    }
  }
}
