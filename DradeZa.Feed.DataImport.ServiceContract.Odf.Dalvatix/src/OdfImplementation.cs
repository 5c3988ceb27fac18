/*
 * Abstract base for the Dalvatix ODF document-type importers. It fixes the model type of
 * BaseOdfImplementation to OdfModel and passes the publisher, validator, deserializer, event
 * context and logger straight to that base. It adds ImportCategory, which describes a Category as
 * a chain of mapping steps on a MappingDelegateBuilder and then passes that builder, with the
 * caller's import result, to PublishBuilder.
 */
using System.Collections.Generic;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.ServiceContract.Odf.Implementations;
using DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Definitions;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    public abstract class OdfImplementation<TDocumentType> : BaseOdfImplementation<TDocumentType, OdfModel>, IDocumentType
        where TDocumentType : IDocumentType
    {
        protected OdfImplementation(
            IPublisherManager publisherManager, 
            IMessageValidator validator, 
            IOdfDeserializer odfDeserializer, 
            IEventContext eventContext,
            ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, validator, odfDeserializer, eventContext, loggingApplicationHandler)
        {}

        #region Common business logic

        /// <summary>
        /// Virtual, so a derived importer can replace it. The category takes its id and type id
        /// from the arguments, plus a code entry keyed DESCRIPTION whose value is parsed from
        /// description.
        /// </summary>
        public virtual void ImportCategory(
            string categoryId,
            string categoryTypeId,
            string description,
            IDocumentImportResult importResult)
        {
            var mappingBuilder = new MappingDelegateBuilder<Category>(Log);
            mappingBuilder
                .MapString(p => p.CategoryId, categoryId)
                .MapString(p => p.CategoryTypeId, categoryTypeId)
                .MapIf(
                    p => p.Codes == null,
                    p => { p.Codes.AddRange(new List<BaseCodeValue>()); })
                .MapListBaseCodeValue(
                    p => p.Codes,
                    DataImport.Extensions.BaseCode.Parse(Constants.CodesKeys.DESCRIPTION),
                    DataImport.Extensions.BaseValue.Parse(description));

            // The builder is handed over only after the whole chain is set up, so any new mapping
            // step must be added to the chain before this call.
            PublishBuilder(mappingBuilder, importResult);
        }

        #endregion
    }
}
