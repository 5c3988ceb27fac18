/*
 * Converts model objects to and from XML, with files, streams or strings as the other end. The
 * file and string serializers both route through SerializeToStream. File deserialization routes
 * through DeserializeFromStream, while string deserialization builds its own reader. Each
 * deserialize call attaches an UnknownNode handler that turns unrecognized XML nodes into
 * WarningRaised events via LogWarning, so subscribers must attach before calling. No state is kept
 * between calls apart from the event's subscribers.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using DradeZa.Calvilia.Base.Utility;

namespace DradeZa.Calvilia.OvrSpecific.OdfSerializer.ClientLib.Serialization
{
    public class OdfXmlSerializer
    {
        public event EventHandler<WarningEventArgs> WarningRaised;

        public void SerializeToFile<T>(T odfModel, FileInfo xmlArtifact)
        {
            Guard.ArgumentNotNull(odfModel, nameof(odfModel));
            Guard.ArgumentNotNull(xmlArtifact, nameof(xmlArtifact));
            Guard.ArgumentNotDirectoryNotFound(xmlArtifact.DirectoryName, nameof(xmlArtifact.DirectoryName));

            // FileMode.Create overwrites any existing file; the guard above has already checked
            // that the target directory exists.
            using (Stream outputStream = new FileStream(xmlArtifact.FullName, FileMode.Create, FileAccess.Write))
            {
                SerializeToStream(odfModel, outputStream);
            }
        }

        public void SerializeToStream<T>(T odfModel, Stream xmlArtifact)
        {
            Guard.ArgumentNotNull(xmlArtifact, nameof(xmlArtifact));
            Guard.ArgumentNotNull(odfModel, nameof(odfModel));

            // Uses the runtime type rather than T, so a derived model instance is serialized with
            // its own members.
            var serializer = new XmlSerializer(odfModel.GetType());
            // A single empty prefix/namespace pair stops the serializer from writing the default
            // xsi and xsd namespace declarations on the root element.
            var emptyNamespaces = new XmlSerializerNamespaces(new[] { new XmlQualifiedName(string.Empty, string.Empty) });
            var settings = new XmlWriterSettings
            {
                Encoding = Encoding.UTF8,
                Indent = true,
            };
            using (var stream = XmlWriter.Create(xmlArtifact, settings))
            {
                serializer.Serialize(stream, odfModel, emptyNamespaces);
                xmlArtifact.Position = 0L; // Reset position of stream for caller. XmlWriter.Create does NOT close the stream.
            }
        }

        public string SerializeToString<T>(T odfModel)
        {
            Guard.ArgumentNotNull(odfModel, nameof(odfModel));

            using (var memoryStream = new MemoryStream())
            using (var textStreamReader = new StreamReader(memoryStream, Encoding.UTF8))
            {
                // SerializeToStream leaves the position at 0, so the reader created above reads
                // from the start and skips the UTF-8 byte order mark the writer emits.
                SerializeToStream(odfModel, memoryStream);

                return textStreamReader.ReadToEnd();
            }
        }

        public T DeserializeFromFile<T>(FileInfo xmlArtifact)
        {
            Guard.ArgumentNotFileNotFound(xmlArtifact, nameof(xmlArtifact));

            using (Stream inputStream = new FileStream(xmlArtifact.FullName, FileMode.Open, FileAccess.Read))
            {
                return DeserializeFromStream<T>(inputStream);
            }
        }

        public T DeserializeFromStream<T>(Stream xmlArtifact)
        {
            Guard.ArgumentNotNull(xmlArtifact, nameof(xmlArtifact));

            // Unlike serialization, the target type comes from T, so the XML root must match T's
            // mapping or Deserialize throws.
            var serializer = new XmlSerializer(typeof(T));
            serializer.UnknownNode += (sender, e) => LogWarning(e.NodeType.ToString(), e.Name, e.LineNumber, e.LinePosition);

            using (var stream = XmlReader.Create(xmlArtifact))
            {
                return (T)serializer.Deserialize(stream);
            }
        }

        public T DeserializeFromString<T>(string xmlArtifact)
        {
            Guard.ArgumentNotNull(xmlArtifact, nameof(xmlArtifact));

            var serializer = new XmlSerializer(typeof(T));
            serializer.UnknownNode += (sender, e) => LogWarning(e.NodeType.ToString(), e.Name, e.LineNumber, e.LinePosition);

            using (TextReader reader = new StringReader(xmlArtifact))
            {
                using (var stream = XmlReader.Create(reader))
                {
                    return (T)serializer.Deserialize(stream);
                }
            }
        }

        private void LogWarning(string type, string name, int line, int position)
        {
            // With no subscribers the null-conditional invoke does nothing, so unknown nodes are
            // ignored silently.
            WarningRaised?.Invoke(
                this,
                new WarningEventArgs
                {
                    Type = type,
                    Name = name,
                    Line = line,
                    Position = position
                });
        }
    }
}
