/*
 * Contract that reads a stream into an OsisRoot object graph.
 */
using System.IO;
using MelbeVex.Osis.Dtos;

namespace MelbeVex.Osis.Deserialization;

public interface IDeserializer
{
    OsisRoot Dezerialize(Stream stream);
}
