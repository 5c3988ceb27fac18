/*
 * Sets up a document importer. The constructor checks the configuration, registers its handlers,
 * message validator and event context in the base class's Simple Injector container, verifies the
 * container, then calls Initialize. The RegisterImporters override registers the import factory
 * and the IDocumentImporter<> types from the given assemblies. The Validate override runs an
 * optional per-document validator and throws ValidationException when that validator reports
 * failure.
 */
using System.Reflection;
using EnsureThat;
using SimpleInjector;
using DradeZa.Feed.DataImport.Exceptions;
using DradeZa.Feed.DataImport.Factories;
using DradeZa.Feed.DataImport.Handlers;
using DradeZa.Feed.DataImport.Infrastructure;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.ServiceContract.Builders;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.DataImport;

public class DocumentImport : BaseDocumentImport, IDocumentImport
{
    /// <summary>
    /// Optional; when it is null, Validate does no checking at all.
    /// </summary>
    private readonly IDocumentValidatorFactory? _documentValidatorFactory;

    public DocumentImport(I_ImporterConfiguration? configuration)
        : base(configuration)
    {
        Ensure.That(configuration, nameof(configuration)).IsNotNull();
        Ensure.That(configuration.EventContext, nameof(configuration.EventContext),
            (in EnsureOptions options) => options.WithMessage("Configuration must provide EventContext.")).IsNotNull();
        Ensure.That(configuration.EventContext.Event, nameof(configuration.EventContext),
            (in EnsureOptions options) => options.WithMessage("Configuration must provide EventContext with Event meta data.")).IsNotNull();
        configuration.EventContext.Event.Validate();

        // The PublisherHandler and Datahandler must be set together!
        var usePublishing = configuration.PublisherManager != null;
        // The publish and data handlers are required only when a publisher manager is configured;
        // without one, the publishing registrations below are skipped.
        if (usePublishing)
        {
            Ensure.That(configuration.PublisherManager.PublishHandler, nameof(configuration.PublisherManager.PublishHandler))
                .IsNotNull();
            Ensure.That(configuration.PublisherManager.DataHandler, nameof(configuration.PublisherManager.DataHandler))
                .IsNotNull();
        }

        _documentValidatorFactory = configuration.DocumentValidatorFactory;

        if (usePublishing)
        {
            Container.RegisterInstance(configuration!.PublisherManager!.DataHandler);
            Container.RegisterInstance(configuration.PublisherManager);
        }

        // Falls back to a validator that yields no results, so the container always holds an
        // IMessageValidator.
        Container.RegisterInstance((configuration.MessageValidator ?? new DummyMessageValidator())!);
        Container.RegisterInstance(configuration.EventContext!);
        Container.RegisterSingleton<ITournamentNodeIdBuilder, TournamentNodeIdBuilder>();

        // Verify checks that every registration so far can be built, so a missing dependency fails
        // in the constructor rather than during an import.
        Container.Verify();

        Initialize();
    }

    protected override void RegisterImporters(IEnumerable<Assembly> assemblies)
    {
        Container.Register<IBaseDocumentImportFactory, DocumentImportFactory>(Lifestyle.Transient);

        var genericType = typeof(IDocumentImporter<>);
        // DocumentImportFactory later closes this same open type over a document's runtime type to
        // resolve its importer.
        Container.RegisterAll(assemblies, genericType);
    }

    protected override void Validate(IBaseDocumentType document)
    {
        var documentValidator = _documentValidatorFactory?.GetDocumentValidator(document);

        var validationResult = documentValidator?.Validate();
        // A null result, from no factory or no validator for this document, passes; a result that
        // is unsuccessful or flagged as an error throws with the result attached.
        if (validationResult is { IsSuccess: false } or { IsError: true })
            throw new ValidationException(validationResult);
    }
}
