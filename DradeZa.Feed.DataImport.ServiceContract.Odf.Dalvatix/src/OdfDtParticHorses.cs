/*
 * Imports horse entries from an ODF participant document into the feed model. Detect accepts the
 * plain and _UPDATE horse document types. Deserialize stores the parsed tree in the inherited Data
 * property and returns the same instance, which is then passed to ImportDocument. For each
 * competition item it builds an Animal and a Participant that share the item's Code as their
 * identifier. Both go through UpdateOrDelete with one CRUD state taken from the item's status.
 */
using System;
using System.IO;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Extensions;
using DradeZa.Feed.DataImport.Infrastructure;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.ServiceContract.Extensions;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    /// <summary>
    /// The class deserializes into itself: the parsed tree lives in the inherited Data of the
    /// returned instance, and that instance is the document later given to ImportDocument.
    /// </summary>
    public class OdfDtParticHorses : OdfImplementation<OdfDtParticHorses>, IBaseDocumentDeserializer<OdfDtParticHorses>
    {
        public OdfDtParticHorses(IPublisherManager publisherManager, IMessageValidator messageValidator, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler) 
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // Both type codes lead to the same import, so full and _UPDATE horse documents are
            // mapped identically.
            return DetectOdfDocumentType(header, this, new[] {"DT_PARTIC_HORSES", "DT_PARTIC_HORSES_UPDATE"});
        }

        public OdfDtParticHorses Deserialize(Stream documentData)
        {
            // ImportDocument throws when Data is null, so this must run first.
            Data = DeserializeData(documentData);
            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtParticHorses document)
        {
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

            var importResult = new DocumentImportResult(document);

            // The foreach casts each item explicitly to HorseType, so an item of another runtime
            // type would throw InvalidCastException.
            foreach (HorseType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                // Only the exact, case-sensitive status "NPR" deletes; any other value, null
                // included, creates or updates, and the same state applies to both the animal and
                // the participant.
                var crudState = codeSet.Status == "NPR" ? CrudState.Delete : CrudState.CreateOrUpdate;
                ImportHorseType(codeSet, document.Data.Root, importResult, crudState);
            }
            return importResult;
        }

        private void ImportHorseType(HorseType codeSet, BodyType bodyType, IDocumentImportResult importResult, CrudState crudState)
        {
            // Animal
            var mappingAnimal = new MappingDelegateBuilder<Animal>(Log);
            // Each MapIf creates a missing child object so that the mappings after it have
            // somewhere to write: Name before Name.Name, BirthDate before the year step, and Birth
            // before the COUNTRY_BIRTH lookup.
            mappingAnimal
                .MapString(p => p.AnimalId, codeSet.Code)
                .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                .MapString(p => p.Name.Name, codeSet.Name)
                .MapString(p => p.GenderCode, codeSet.Sex)
                .MapString(p => p.BreedCode, codeSet.BreedCode)
                .MapString(p => p.ColorCode, codeSet.ColourCode)
                .MapIf(p => p.BirthDate == null, p => p.BirthDate = new BaseDateTime())
                .MapUnchecked(p =>
                {
                    int year;
                    // Only a numeric year strictly between 1900 and 2100 is used: "1987" gives 1
                    // January 1987, while "1900", "abc" or null leave BirthDate as it was.
                    if (int.TryParse(codeSet.YearBirth, out year) && year > 1900 && year < 2100)
                    {
                        p.BirthDate = new DateTime(year, 1, 1).ToBaseDateTimeTransport();
                    }
                })
                .MapListBaseExtension(p => p.Details, BaseCode.Parse("PASSPORT"), BaseType.Null(), BaseUnit.Null(), BaseValue.Parse(codeSet.Passport))
                .MapListBaseExtension(p => p.Details, BaseCode.Parse("SIRE"), BaseType.Null(), BaseUnit.Null(), BaseValue.Parse(codeSet.Sire))
                .MapListBaseExtension(p => p.Details, BaseCode.Parse("GROOM"), BaseType.Null(), BaseUnit.Null(), BaseValue.Parse(codeSet.Groom))
                .MapListBaseExtension(p => p.Details, BaseCode.Parse("OWNER"), BaseType.Parse("FIRST"), BaseUnit.Null(), BaseValue.Parse(codeSet.Owner))
                .MapListBaseExtension(p => p.Details, BaseCode.Parse("OWNER"), BaseType.Parse("SECOND"), BaseUnit.Null(), BaseValue.Parse(codeSet.SecondOwner))
                .MapIf(p => p.Birth == null, p => p.Birth = new BasePlace())
                ;
            // The FEI_NUM, HORSE_NUM and COUNTRY_BIRTH lookups run only when the item has an Entry
            // list; the two OWNER details above are told apart only by their FIRST and SECOND
            // types.
            if (codeSet.Entry != null)
            {
                // Codes are matched case-insensitively; SingleOrDefault yields null when a code is
                // absent and throws InvalidOperationException if it appears more than once.
                mappingAnimal.MapListBaseExtension(p => p.Details, BaseCode.Parse("NUM"), BaseType.Parse("FEI"), BaseUnit.Null(), BaseValue.Parse(codeSet.Entry.Where(q => "FEI_NUM".Equals(q.Code, StringComparison.InvariantCultureIgnoreCase)).Select(q => q.Value).SingleOrDefault()))
                    .MapListBaseExtension(p => p.Details, BaseCode.Parse("NUM"), BaseType.Parse("HORSE"), BaseUnit.Null(), BaseValue.Parse(codeSet.Entry.Where(q => "HORSE_NUM".Equals(q.Code, StringComparison.InvariantCultureIgnoreCase)).Select(q => q.Value).SingleOrDefault()))
                    .MapString(p => p.Birth.CountryId, codeSet.Entry.Where(q => "COUNTRY_BIRTH".Equals(q.Code, StringComparison.InvariantCultureIgnoreCase)).Select(q => q.Value).SingleOrDefault());
            }

            // The Entry mappings must be added before this call, since the builder is handed over
            // here.
            UpdateOrDelete(mappingAnimal, importResult, crudState);

            // Participant
            var mappingParticipant = new MappingDelegateBuilder<Participant>(Log);
            // The participant reuses Code as its id, which ties it to the animal above, and is
            // always typed ANIMAL.
            mappingParticipant
                .MapString(p => p.ParticipantId, codeSet.Code)
                .MapString(p => p.OrganizationId, codeSet.Organisation)
                .MapUnchecked(p =>
                        {
                            p.Type = ParticipantTypeKind.ANIMAL;
                        }
                );
            UpdateOrDelete(mappingParticipant, importResult, crudState);
        }
    }
}
