/*
 * Reads OsisRoot objects from XML whose root element is Isu_Osis, using one XmlSerializer built in
 * the constructor and reused on every call.
 */
using System.IO;
using System.Xml.Serialization;
using MelbeVex.Osis.Dtos;

namespace MelbeVex.Osis.Deserialization;

#nullable enable

public class Deserializer : IDeserializer
{
    private readonly XmlSerializer _serializer;

    public Deserializer()
    {
        var root = new XmlRootAttribute("Isu_Osis") { IsNullable = true };
        _serializer = new XmlSerializer(typeof(OsisRoot), root);
    }

    public OsisRoot? Dezerialize(Stream stream) => (OsisRoot?)_serializer.Deserialize(stream);
}
