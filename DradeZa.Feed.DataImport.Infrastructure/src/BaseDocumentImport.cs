/*
 * Builds a SimpleInjector container from a configuration's assemblies and uses it to turn raw
 * files or already-deserialized documents into import results. The constructor registers the
 * logging handler, one ODF deserializer, the analysis and factory services, and the detectors,
 * deserializers, importers and transient builders found in the assemblies. Initialize must run
 * next: it fills the fields that every Import overload dereferences. A stream import goes through
 * detection, deserializer lookup, deserialization, Validate, importer lookup and a reflective call
 * to the generic ImportDocument. Lookup failures come back as failed results, while exceptions
 * gathered by the importer are thrown after it finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.IO;
using EnsureThat;
using SimpleInjector;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Factories;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Infrastructure.Models;
using DradeZa.Feed.DataImport.Infrastructure.Exceptions;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.Infrastructure;

public abstract class BaseDocumentImport : IBaseDocumentImport, IDisposable
{
    protected Container Container;
    protected IBaseDocumentAnalysis DocumentAnalysis;
    protected IBaseDocumentDeserializerFactory DocumentDeserializerFactory;
    protected IBaseDocumentImportFactory DocumentImportFactory;

    protected BaseDocumentImport(IBaseImporterConfiguration configuration)
    {
        Ensure.That(configuration, "configuration").IsNotNull();
        Ensure.That(configuration.LoggingApplicationHandler, "LoggingApplicationHandler").IsNotNull();
        Ensure.That(configuration.ImplementingAssemblies, "ImplementingAssemblies").IsNotNull();
        Ensure.That(configuration.GeneralOdfMappingAssembly, "GeneralOdfMappingAssembly").IsNotNull();

        Container = new Container();

        Container.RegisterInstance(configuration.LoggingApplicationHandler);

        // First throws if the mapping assembly exports no type implementing IOdfDeserializer; if
        // several do, the first one listed wins.
        var odfDeserializeType = configuration.GeneralOdfMappingAssembly.GetExportedTypes().First(x => x.Implements<IOdfDeserializer>());
        Container.Register(typeof(IOdfDeserializer), odfDeserializeType, Lifestyle.Singleton);

        Container.Register<IBaseDocumentAnalysis, DocumentAnalysis>(Lifestyle.Transient);
        Container.Register<IBaseDocumentDeserializerFactory, DocumentDeserializerFactory>(Lifestyle.Transient);

        // The mapping assembly is scanned along with the implementing ones, null entries are
        // dropped, and each assembly is kept only once.
        var assemblies =
            configuration.ImplementingAssemblies.Union(new[] { configuration.GeneralOdfMappingAssembly }).Where(x => x != null).Distinct().ToList();
        Container.Collection.Register<IBaseDocumentDetector>(assemblies);

        RegisterDeserializers(assemblies);
        RegisterImporters(assemblies);

        Container.RegisterAllOfType(assemblies, typeof(ITransientBuilder));
        // Registers the code-page encodings for the whole process so that later decoding can use
        // legacy encodings beyond the built-in ones.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    }

    protected virtual void RegisterDeserializers(IEnumerable<Assembly> assemblies)
    {
        var type = typeof(IBaseDocumentDeserializer<>);
        Container.RegisterAll(assemblies, type);
    }

    /// <summary>
    /// The import factory is registered here, so an override that skips the base call must register
    /// its own IBaseDocumentImportFactory, or Initialize cannot resolve it.
    /// </summary>
    protected virtual void RegisterImporters(IEnumerable<Assembly> assemblies)
    {
        Container.Register<IBaseDocumentImportFactory, BaseDocumentImportFactory>(Lifestyle.Transient);
        var type = typeof(IBaseDocumentImporter<>);
        Container.RegisterAll(assemblies, type);
    }

    /// <summary>
    /// Resolves the transient services once and keeps them for the life of this object.
    /// </summary>
    public void Initialize()
    {
        DocumentAnalysis = Container.GetInstance<IBaseDocumentAnalysis>();
        DocumentDeserializerFactory = Container.GetInstance<IBaseDocumentDeserializerFactory>();
        DocumentImportFactory = Container.GetInstance<IBaseDocumentImportFactory>();
    }

    /// <summary>
    /// A hook that does nothing by default; it is called only on the stream path, after
    /// deserialization and before the importer lookup.
    /// </summary>
    protected virtual void Validate(IBaseDocumentType document)
    {
    }

    /// <summary>
    /// Import reaches this method through reflection, which lets TDocument be the document's
    /// runtime type rather than the interface type.
    /// </summary>
    protected virtual IBaseDocumentImportResult ImportDocument<TDocument>(IBaseDocumentImporter<TDocument> documentImporter, TDocument document)
        where TDocument : IBaseDocumentType
    {
        return ((IBaseDocumentImporter)documentImporter).ImportDocument<TDocument>(document);
    }

    public IBaseDocumentImportResult Import(IBaseDocumentType documentData)
    {
        Ensure.That(documentData, "documentData").IsNotNull();

        var exceptions = new ExceptionCollector();

        IBaseDocumentImporter documentImporter;
        try
        {
            documentImporter = DocumentImportFactory.GetDocumentImporter<IBaseDocumentType>(documentData);
        }
        catch (TooManyImportersFoundException)
        {
            return BaseDocumentImportResult.Fail("Too many importers registered.");
        }

        if (documentImporter == null)
        {
            return BaseDocumentImportResult.Fail("Importer not found.");
        }

        documentImporter.RegisterExceptionCollector(exceptions);

        // NonPublic lets GetMethod find this protected method on the derived type. If a subclass
        // adds another method named ImportDocument, GetMethod throws because the name matches more
        // than one method. For an instance of a concrete class X, this builds ImportDocument<X>.
        var method = GetType().GetMethod("ImportDocument", BindingFlags.Instance | BindingFlags.NonPublic)?.MakeGenericMethod(documentData.GetType());
        if (method != null)
        {
            // Exceptions thrown inside the invoked method arrive wrapped in a
            // TargetInvocationException.
            var result = (IBaseDocumentImportResult)method.Invoke(this, new object[] { documentImporter, documentData });
            // Anything the importer collected is thrown here, once the import has finished, and
            // the result is then lost.
            exceptions.ThrowIfAny();

            return result;
        }

        // Reached only when no ImportDocument method was found.
        return null;
    }

    public IBaseDocumentImportResult Import(string fileName, Stream documentData)
    {
        Ensure.That(documentData, "documentData").IsNotNull();

        // Null here means no detector recognised the file, and that is reported as a failed result
        // rather than thrown.
        var document = DocumentAnalysis.DetectDocumentType(fileName, documentData);
        if (document == null)
        {
            return BaseDocumentImportResult.Fail("Document type could not be detected.");
        }

        IBaseDocumentDeserializer<IBaseDocumentType> documentDeserializer;
        try
        {
            documentDeserializer = DocumentDeserializerFactory.GetDocumentDeserializer<IBaseDocumentType>(document);
        }
        catch (TooManyDeserializersFoundException)
        {
            return BaseDocumentImportResult.Fail("Too many deserializers registered.");
        }

        if (documentDeserializer == null)
        {
            return BaseDocumentImportResult.Fail("Deserializer not found.");
        }

        var documentType = documentDeserializer.Deserialize(documentData);

        Validate(documentType);

        var exceptions = new ExceptionCollector();

        IBaseDocumentImporter documentImporter;
        try
        {
            // The importer is chosen by the detected document, not by the deserialized object.
            documentImporter = DocumentImportFactory.GetDocumentImporter<IBaseDocumentType>(document);
        }
        catch (TooManyImportersFoundException)
        {
            return BaseDocumentImportResult.Fail("Too many importers registered.");
        }

        if (documentImporter == null)
        {
            return BaseDocumentImportResult.Fail("Importer not found.");
        }

        documentImporter.RegisterExceptionCollector(exceptions);

        // The generic argument comes from the detected document's type, while the deserialized
        // object is the one passed to the importer.
        var method = GetType().GetMethod("ImportDocument", BindingFlags.Instance | BindingFlags.NonPublic)?.MakeGenericMethod(document.GetType());
        if (method != null)
        {
            var result = (IBaseDocumentImportResult)method.Invoke(this, new object[] { documentImporter, documentType });
            exceptions.ThrowIfAny();

            return result;
        }

        return null;
    }

    public IBaseDocumentImportResult Import(string fileName, byte[] content)
    {
        // The stream is disposed once the import returns.
        using var stream = new MemoryStream(content);
        return Import(fileName, stream);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Disposing the container also disposes the disposable singletons it created.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        Container?.Dispose();
    }
}
