/*
 * Serializes a message body to an XML string with XmlSerializer, which is built for the object's
 * runtime type.
 */
using System.Xml.Serialization;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Serialization
{
    public class Serializer : ISerializer
    {
        public string Serialize(bodyType bodyType)
        {
            var ns = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace keeps XmlSerializer from writing xsi
            // and xsd declarations.
            ns.Add("", "");
            var serializer = new XmlSerializer(bodyType.GetType());

            using (var stringWriter = new Utf8StringWriter())
            {
                serializer.Serialize(stringWriter, bodyType, ns);
                return stringWriter.ToString();
            }
        }
    }
}
