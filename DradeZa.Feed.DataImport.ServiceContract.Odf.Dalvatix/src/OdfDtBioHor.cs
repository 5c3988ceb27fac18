/*
 * Maps DT_BIO_HOR horse biography documents onto Animal records keyed by the document subcode.
 * ImportDocument looks only at the first competition item: a HorseBIOType there is imported, and
 * anything else sends the animal down the clearing path. The import path uses reflection over the
 * item's Language object. It turns each string field of the selected groups into a detail entry
 * coded by the group name and typed by the field name. Both paths end in the same CreateOrUpdate
 * submission.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.ServiceContract.Extensions;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    public class OdfDtBioHor : OdfImplementation<OdfDtBioHor>, IBaseDocumentDeserializer<OdfDtBioHor>
    {


        public OdfDtBioHor(IPublisherManager publisherManager, IMessageValidator messageValidator,
            IOdfDeserializer odfDeserializer,
            IEventContext eventContext,
            ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            return DetectOdfDocumentType(header, this, new[] {"DT_BIO_HOR"});
        }

        public OdfDtBioHor Deserialize(Stream documentData)
        {
            Data = DeserializeData(documentData);
            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtBioHor document)
        {
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

            var importResult = new DocumentImportResult(document);

            // Only the first item is read; a null list, an empty list or a first item of another
            // type yields null here.
            var horseBioType = document.Data.Root.Competition._Items.AsEmptyInsteadOfNull().FirstOrDefault() as HorseBIOType;

            // In the delete branch codeSet is null, and that path never reads it.
            if (horseBioType != null)
                ImportOrDeleteBioType(horseBioType, document.Data.Root, importResult, CrudState.CreateOrUpdate);
            else
                ImportOrDeleteBioType(horseBioType, document.Data.Root, importResult, CrudState.Delete);

            return importResult;
        }

        private void ImportOrDeleteBioType(HorseBIOType codeSet, BodyType bodyType, IDocumentImportResult importResult, CrudState crudState)
        {
            var mdb = new MappingDelegateBuilder<Animal>(Log);
            mdb.MapString(p => p.AnimalId, bodyType.DocumentSubcode);

            // Delete clears every detail of the animal instead of removing the animal itself.
            if (crudState == CrudState.Delete)
                mdb.MapUnchecked(p => { p.Details.Clear(); });
            else
            {
                // Only non-string properties of Language whose names match this list, compared
                // case-insensitively, are read.
                var selectedProperties = new[] { "GInterest"};
                
                // get all selected animal properties
                foreach (var propertyInfo in codeSet.Language.GetType().GetProperties().Where(p => p.PropertyType != typeof(string)).Where(p => selectedProperties.Any(q => q.Equals(p.Name, StringComparison.InvariantCultureIgnoreCase))))
                {
                    // List of bioHorse subProperty
                    var propertyInfos = propertyInfo.PropertyType.GetProperties().Where(p => p.PropertyType == typeof(string)).ToList();

                    // When a group is null, its fields are still walked with empty values, so
                    // every one of them takes the removal branch below.
                    var value = propertyInfo.GetValue(codeSet.Language);
                    foreach (var subPropertyInfo in propertyInfos)
                    {
                        var strValue = value == null ? string.Empty : subPropertyInfo.GetValue(value) as string;

                        // MajorAchievements is skipped, so it is neither added nor removed.
                        if (subPropertyInfo.Name.Equals("MajorAchievements", StringComparison.InvariantCultureIgnoreCase))
                            continue;
                        
                        // The group name becomes the detail code and the field name becomes the
                        // type; for example, a field Xyz of GInterest gives code GINTEREST and
                        // type XYZ.
                        var tempBaseCode = BaseCode.Parse(propertyInfo.Name.ToUpperInvariant());

                        // A non-blank value adds a detail. A null, empty or whitespace value
                        // instead removes by the group code.
                        if (!string.IsNullOrWhiteSpace(strValue))
                            mdb
                                .MapListBaseExtension(p => p.Details, tempBaseCode, BaseType.Parse(subPropertyInfo.Name.ToUpperInvariant()), BaseUnit.Null(), BaseValue.Parse(strValue));
                        else
                            mdb
                                .MapUnchecked(p => { p.Details.Remove(tempBaseCode); });
                    }
                }
            }
            // The crudState argument is not used here: both paths submit CreateOrUpdate, and the
            // delete case differs only by the Details clearing mapped above.
            UpdateOrDelete(mdb, importResult, CrudState.CreateOrUpdate);
        }
        
    }
}
