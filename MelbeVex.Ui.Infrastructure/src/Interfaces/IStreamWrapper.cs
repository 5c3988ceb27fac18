/*
 * Contract for creating memory streams, either empty or filled from a byte array.
 */
using System.IO;

namespace MelbeVex.Ui.Infrastructure.Interfaces
{
    public interface IStreamWrapper
    {
        Stream WriteToMemory(byte[] content);
        Stream GetMemoryStream();
    }
}
