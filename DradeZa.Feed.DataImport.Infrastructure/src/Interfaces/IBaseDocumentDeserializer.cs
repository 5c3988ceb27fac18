using System.IO;

namespace DradeZa.Feed.DataImport.Infrastructure.Interfaces
{
    /// <summary>
    /// General deserializer factory used to build specific deserializer classes.
    /// </summary>
    public interface IBaseDocumentDeserializerFactory
    {
        /// <summary>
        /// Returns a deserializer based on the document type.
        /// </summary>
        /// <typeparam name="TDocumentType">The document type (invoke typeof(DocType).</typeparam>
        /// <param name="documentType">The document enum.</param>
        IBaseDocumentDeserializer<TDocumentType> GetDocumentDeserializer<TDocumentType>(TDocumentType documentType)
            where TDocumentType : IBaseDocumentType;
    }

    /// <summary>
    /// Generic document deserializer interface.
    /// </summary>
    public interface IBaseDocumentDeserializer<out TDocumentType> where TDocumentType : IBaseDocumentType
    {
        /// <summary>
        /// Turns raw feed data into the typed document.
        /// </summary>
        TDocumentType Deserialize(Stream documentData);
    }
}
