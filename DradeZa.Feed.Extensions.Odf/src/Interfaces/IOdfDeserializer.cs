/*
 * Contract for disposable deserializers that turn an ODF XML stream into an IOdfModel.
 */
using System;
using System.IO;

namespace DradeZa.Feed.Extensions.Odf.Interfaces
{
    public interface IOdfDeserializer : IDisposable
    {
        IOdfModel Deserialize(Stream odfXmlData);
    }
}
