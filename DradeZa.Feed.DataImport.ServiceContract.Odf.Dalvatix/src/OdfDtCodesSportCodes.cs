/*
 * Imports an ODF sport-codes document, a list of code sets found under the competition element.
 * Detection matches the "SPORT_CODES" header, and Deserialize fills Data on the same instance that
 * ImportDocument then reads. Code sets are routed by discipline and group to builders for water
 * conditions, weather-point venue locations, team categories and official registration roles. Each
 * builder goes to UpdateOrDelete with one shared import result, which is returned. Code sets
 * without an "ENG" language entry are skipped on every path.
 */
using System;
using System.IO;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    public class OdfDtCodesSportCodes : OdfImplementation<OdfDtCodesSportCodes>, IBaseDocumentDeserializer<OdfDtCodesSportCodes>
    {
        private readonly string _disciplineCode;

        public OdfDtCodesSportCodes(IPublisherManager publisherManager, IMessageValidator messageValidator, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            // A null discipline becomes the empty string, so the weather-point filter then matches
            // GEN code sets and any with an empty Discipline.
            _disciplineCode = eventContext.Discipline?.Code ?? "";
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // Only the header decides detection; fileName is not used.
            return DetectOdfCodes(header, this, "SPORT_CODES");
        }

        public OdfDtCodesSportCodes Deserialize(Stream documentData)
        {
            // Data is stored on this instance and returned with it, so the same object can be
            // handed to ImportDocument.
            Data = DeserializeData(documentData);

            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtCodesSportCodes document)
        {
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

            DocumentImportResult importResult = new(document);

            // Every item is cast to CodeSetType, so an item of another type throws
            // InvalidCastException.
            var codeSets = document.Data.Root.Competition._Items.AsEmptyInsteadOfNull().Select(p => (CodeSetType)p).ToList();

            // sea state
            foreach (var codeSet in codeSets.Where(p => "GEN".Equals(p.Discipline, StringComparison.InvariantCultureIgnoreCase) && new[] { "@SeaState" }.Any(q => q.Equals(p.Group, StringComparison.OrdinalIgnoreCase))))
            {
                // Sea states come only from GEN code sets whose group is "@SeaState", compared
                // case-insensitively.
                ImportGeneralSeaState(codeSet, importResult);
            }

            // weather point
            foreach (var codeSet in codeSets.Where(p => ("GEN".Equals(p.Discipline, StringComparison.InvariantCultureIgnoreCase) || _disciplineCode.ToUpper().Equals(p.Discipline, StringComparison.InvariantCultureIgnoreCase)) && new[] { "@WeatherPoint" }.Any(q => q.Equals(p.Group, StringComparison.OrdinalIgnoreCase))))
            {
                // Weather points are accepted from GEN or from the event's own discipline; for
                // example, a discipline code of "sal" becomes "SAL" and matches a code set whose
                // Discipline is "SAL" or "sal".
                ImportGeneralWeatherPoint(codeSet, importResult);
            }

            // team types
            var categoryTypeBuilder = new MappingDelegateBuilder<CategoryType>(Log);
            // This fixed category type is written on every import, ahead of the categories below,
            // which point at the same "GEN_TEAM_TYPES" id.
            categoryTypeBuilder
                .MapString(p => p.CategoryTypeId, "GEN_TEAM_TYPES")
                .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"), BaseValue.Parse("General Team Types"));
            UpdateOrDelete(categoryTypeBuilder, importResult);

            // categories
            foreach (var codeSet in codeSets.Where(p => "GEN".Equals(p.Discipline, StringComparison.InvariantCultureIgnoreCase) && new[] { "@TeamType" }.Any(q => q.Equals(p.Group, StringComparison.OrdinalIgnoreCase))))
            {
                ImportTeamType(codeSet, importResult);
            }

            // registration role
            foreach (var codeSet in codeSets.Where(p => !string.IsNullOrEmpty(p.Group) && p.Group.Equals("@Role", StringComparison.OrdinalIgnoreCase)))
            {
                // Roles are taken from any discipline. SingleOrDefault throws if a code set has
                // more than one "ENG" entry; the same holds in the helpers below.
                var languageType = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");

                if (languageType != null)
                {
                    var registrationRoleBuilder = new MappingDelegateBuilder<RegistrationRole>(Log);
                    registrationRoleBuilder
                        .MapString(p => p.RegistrationRoleId, codeSet.Code)
                        .MapUnchecked(p =>
                        {
                            // Every imported role gets the OFFICIAL type, whatever its code.
                            p.TypeId = RegistrationRoleTypeIdKind.OFFICIAL;
                        })
                        .MapString(p => p.Name, languageType.Description)
                        .MapListBaseCodeValue(p => p.Details, BaseCode.Parse("ORDER"), BaseValue.Parse(codeSet.Order));
                    UpdateOrDelete(registrationRoleBuilder, importResult);
                }
            }

            return importResult;
        }

        private void ImportTeamType(CodeSetType codeSet, DocumentImportResult importResult)
        {
            // A code set without an English entry adds nothing to the result.
            var languageType = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
            if (languageType is null) return;

            var categoryBuilder = new MappingDelegateBuilder<Category>(Log);
            // DESCRIPTION and NOTE are both appended to the same Codes list of the category.
            categoryBuilder
                .MapString(p => p.CategoryId, codeSet.Code)
                .MapString(p => p.CategoryTypeId, "GEN_TEAM_TYPES")
                .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"), BaseValue.Parse(languageType.Description))
                .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("NOTE"), BaseValue.Parse(codeSet.Note));

            UpdateOrDelete(categoryBuilder, importResult);
        }

        private void ImportGeneralSeaState(CodeSetType codeSet, IDocumentImportResult importResult)
        {
            var languageType = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
            if (languageType is null) return;

            // The builder maps a WaterCondition keyed by the raw code, with the English text as
            // its description.
            var categoryBuilder = new MappingDelegateBuilder<WaterCondition>(Log);
            categoryBuilder
                .MapString(p => p.WaterConditionId, codeSet.Code)
                .MapString(p => p.Description, languageType.Description);

            UpdateOrDelete(categoryBuilder, importResult);
        }

        private void ImportGeneralWeatherPoint(CodeSetType codeSet, IDocumentImportResult importResult)
        {
            var languageType = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
            if (languageType is null) return;

            var weatherPointBuilder = new MappingDelegateBuilder<VenueLocation>(Log);
            weatherPointBuilder
                .MapString(p => p.VenueLocationId, OdfDtCodesVenue.AddWeatherPoint(codeSet.Code))
                .MapUnchecked(p =>
                {
                    // The location type is fixed to WEATHERPOINT for every code set that reaches
                    // here.
                    p.Type = VenueLocationTypeKind.WEATHERPOINT;
                })
                .MapIf(p => p.Name == null, p =>
                {
                    p.Name = new();
                })
                .MapString(p => p.Name.Name, languageType.Description);

            UpdateOrDelete(weatherPointBuilder, importResult);
        }
    }
}
