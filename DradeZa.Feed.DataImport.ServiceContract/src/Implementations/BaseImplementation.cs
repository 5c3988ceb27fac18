/*
 * Provides the shared base for importers that turn one document type into published data
 * transports. A subclass implements Detect and ImportBaseDocument, and the explicit interface
 * members route importer calls to ImportBaseDocument. During import the subclass passes each
 * MappingDelegateBuilder to UpdateOrDelete. That method chooses publish or remove by CrudState,
 * sends the built transport to PublisherManager's PublishHandler, validates it, and appends the
 * combined outcome to the caller's import result. The event and discipline are read from the event
 * context once, at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Exceptions;
using DradeZa.Feed.DataImport.Infrastructure.Implementation;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using EnsureThat;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;


namespace DradeZa.Feed.DataImport.ServiceContract.Implementations
{
    public abstract class BaseImplementation<TDocumentType> : CommonBase, IDocumentDetector, IBaseDocumentDetector, IBaseDocumentImporter<TDocumentType>, IBaseDocumentImporter where TDocumentType : IBaseDocumentType
    {
        protected readonly IPublisherManager PublisherManager;
        /// <summary>
        /// The validator may be null; each validation call uses ?. and so records a null list of
        /// validation messages.
        /// </summary>
        private readonly IMessageValidator _validator;

        protected BaseImplementation(IPublisherManager publisherManager,
            IMessageValidator validator,
            IOdfDeserializer odfDeserializer,
            IEventContext eventContext,
            ILoggingApplicationHandler loggingApplicationHandler
        ) : base(odfDeserializer)
        {
            Ensure.That(publisherManager, nameof(publisherManager)).IsNotNull();
            // eventContext is checked before its Event is read, and the event is validated before
            // any field is assigned, so a bad context stops construction early. The validator and
            // logging handler are not checked.
            Ensure.That(eventContext, nameof(eventContext)).IsNotNull();
            Ensure.That(eventContext.Event, nameof(eventContext.Event), options => options.WithMessage("Event context must provide metadata about the event.")).IsNotNull();
            eventContext.Event.Validate();

            Event = eventContext.Event;
            DisciplineContext = eventContext.Discipline;
            PublisherManager = publisherManager;
            _validator = validator;
            Log = loggingApplicationHandler;
        }

        public IDiscipline DisciplineContext { get; set; }

        public bool IsSportSpecific { get; set; }

        public IEvent Event { get; }

        public ILoggingApplicationHandler Log { get; }

        public virtual void UpdateOrDelete<T>(MappingDelegateBuilder<T> builder, IDocumentImportResult importResult, CrudState crudState = CrudState.CreateOrUpdate) where T : class, IDataTransportType, new()
        {
            // Update and CreateOrUpdate both publish, and PublishBuilder then tells them apart.
            // Any value other than these and Delete throws NotImplementedException.
            if (new[] {CrudState.Update, CrudState.CreateOrUpdate}.Any(p => p == crudState))
            {
                PublishBuilder(builder, importResult, crudState);
            }
            else if (crudState == CrudState.Delete)
            {
                RemoveBuilder(builder, importResult);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        protected void PublishBuilder<T>(MappingDelegateBuilder<T> builder, IDocumentImportResult importResult, CrudState crudState = CrudState.CreateOrUpdate) where T : class, IDataTransportType, new()
        {
            // Each call builds a fresh transport from the builder, and that same instance is
            // published and then validated.
            var newDatTransport = builder.CreateNew();

            IValidationResult validationResult = null;
            // Only CreateOrUpdate uses AddOrUpdate. Every other state passed here, Update
            // included, goes to Update, and both calls receive the builder's update delegate.
            if (crudState == CrudState.CreateOrUpdate)
            {
                var publisherResult = PublisherManager.PublishHandler.AddOrUpdate(newDatTransport, builder.CreateUpdateDelegate());
                var valResult = _validator?.Validate(newDatTransport);
                validationResult = new ValidationResult(publisherResult, valResult);
            }
            else
            {
                var publisherResult = PublisherManager.PublishHandler.Update(newDatTransport, builder.CreateUpdateDelegate());
                var valResult = _validator?.Validate(newDatTransport);
                validationResult = new ValidationResult(publisherResult, valResult);
            }

            // The publisher's outcome and the validator's messages go together into one entry per
            // builder.
            importResult.ImportResults.Add(validationResult);
        }

        protected void RemoveBuilder<T>(MappingDelegateBuilder<T> builder, IDocumentImportResult importResult) where T : class, IDataTransportType, new()
        {
            var newDatTransport = builder.CreateNew();

                // Removal passes only the built transport, with no update delegate, and the
                // transport is still validated.
                var publisherResult = PublisherManager.PublishHandler.Remove(newDatTransport);
                var valResult = _validator?.Validate(newDatTransport);
                var validationResult = new ValidationResult(publisherResult, valResult);

            importResult.ImportResults.Add(validationResult);
        }

        IBaseDocumentImportResult IBaseDocumentImporter<TDocumentType>.ImportDocument(TDocumentType document)
        {
            return ImportBaseDocument(document);
        }

        public abstract IBaseDocumentImportResult ImportBaseDocument(TDocumentType document);

        public virtual IBaseDocumentImportResult ImportDocument<TBaseDocumentType>(IBaseDocumentType document)
            where TBaseDocumentType : IBaseDocumentType
        {
            // The cast throws InvalidCastException when the document is not a TDocumentType.
            return ImportBaseDocument((TDocumentType) document);
        }

        public abstract IBaseDocumentDetectionResult Detect(string fileName, string header);

        void IBaseDocumentImporter.RegisterExceptionCollector(ExceptionCollector exceptionCollector)
        {
            // Forwards the explicit interface call to the RegisterExceptionCollector member
            // reachable from this class.
            RegisterExceptionCollector(exceptionCollector);
        }
    }
}
