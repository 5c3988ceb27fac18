/*
 * Imports DT_VEN_COND weather documents into Weather records. Detect recognises the type from the
 * header, and Deserialize stores the parsed data on the instance and returns that same instance.
 * ImportDocument then reads Data from the document it is given and walks every venue and each of
 * its date-time code sets. For each code set, Import builds a MappingDelegateBuilder for one
 * Weather record from the first condition entry and passes it to UpdateOrDelete. Venues missing
 * from the known VenueLocation instances are logged but still imported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Extensions;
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
using Ensure = EnsureThat.Ensure;
using Any = EnsureThat.EnsureThatAnyExtensions;
using DataImport_Extensions_BaseCode = DradeZa.Feed.DataImport.Extensions.BaseCode;
using DataImport_Extensions_BaseType = DradeZa.Feed.DataImport.Extensions.BaseType;
using DataImport_Extensions_BaseUnit = DradeZa.Feed.DataImport.Extensions.BaseUnit;
using DataImport_Extensions_BaseValue = DradeZa.Feed.DataImport.Extensions.BaseValue;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    /// <summary>
    /// The class names itself as the generic argument of its base, so ImportDocument receives a
    /// document of this same class, normally the instance returned by Deserialize.
    /// </summary>
    public class OdfDtVenCond : OdfImplementation<OdfDtVenCond>, IBaseDocumentDeserializer<OdfDtVenCond>
    {
        /// <summary>
        /// Kept separately so ImportDocument can log unknown venues, even though the same handler
        /// is also passed to the base constructor.
        /// </summary>
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;

        public OdfDtVenCond(IPublisherManager publisherManager,
            IMessageValidator messageValidator,
            ILoggingApplicationHandler loggingApplicationHandler,
            IOdfDeserializer odfDeserializer,
            IEventContext eventContext)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            // The null check runs after the base constructor has already received the handler.
            Ensure.That(loggingApplicationHandler, "loggingApplicationHandler").IsNotNull();
            _loggingApplicationHandler = loggingApplicationHandler;
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // Only the header is checked; fileName plays no part in detection.
            return DetectOdfDocumentType(header, this, new[] { "DT_VEN_COND" });
        }

        public OdfDtVenCond Deserialize(System.IO.Stream documentData)
        {
            // Data is overwritten on each call, so deserializing a second stream into the same
            // instance replaces the first result.
            Data = DeserializeData(documentData);
            return this;
        }


        #region Import/Update methods

        public override IDocumentImportResult ImportDocument(OdfDtVenCond document)
        {
            Ensure.That(document, "document").IsNotNull();
            Ensure.That(document.Data, "Data").IsNotNull();
            Ensure.That(document.Data.Root.Competition, "Competition").IsNotNull();

            DocumentImportResult importResult = new DocumentImportResult(document);

            foreach (WeatherConditionsVenueType venue in (document.Data.Root.Competition._Items.AsEmptyInsteadOfNull()))
            {
                // The match ignores case, so a venue code "abc" matches a VenueLocationId "ABC".
                // This scans all VenueLocation instances once per venue. A miss is only logged and
                // the loop carries on to import that venue's weather.
                if (!PublisherManager.DataHandler.GetInstances<VenueLocation>().Any(
                    p => p.VenueLocationId.Equals(venue.Code, StringComparison.InvariantCultureIgnoreCase)))
                {
                    _loggingApplicationHandler.Error(
                        $"Import document code {document.Data.Root.DocumentCode}, document type {document.Data.Root.DocumentType}, document sub type {document.Data.Root.DocumentSubType} contained venue {venue.Code} that was not known in topic {nameof(VenueLocation)}.");
                }

                // Import WeatherConditions
                foreach (var codeSet in venue.DateTime)
                {
                    // Each date-time code set becomes its own Weather mapping, and every one uses
                    // CreateOrUpdate.
                    Import(venue.Code, codeSet, importResult, CrudState.CreateOrUpdate);
                }
            }

            return importResult;
        }

        private void Import(string venueCode, WeatherConditionDateTimeType codeSet, IDocumentImportResult importResult, CrudState crudState)
        {
            var builder = new MappingDelegateBuilder<Weather>(Log);
            // The keys are upper-case and the lookup upper-cases the feed value, so "r" maps to
            // RAIN. Any other value, such as "H", falls to UNDEFINED.
            var forecastConditions = new System.Collections.Generic.Dictionary<string, WeatherPrecipitationTypeKind>
            {
                { "R", WeatherPrecipitationTypeKind.RAIN },
                { "S", WeatherPrecipitationTypeKind.SNOW },
            };

            // Only the first condition of the code set is used. With no conditions, no mapping is
            // built and nothing is written for this code set.
            var condition = codeSet.Conditions.FirstOrDefault();
            if (condition == null)
            {
                return;
            }

            WeatherPrecipitationTypeKind precipitationType;

            // Precipitation Type
            if (string.IsNullOrWhiteSpace(condition.Prec_Type) ||
                forecastConditions.ContainsKey(condition.Prec_Type.ToUpperInvariant()) == false)
            {
                precipitationType = WeatherPrecipitationTypeKind.UNDEFINED;
            }
            else
            {
                precipitationType = forecastConditions[condition.Prec_Type.ToUpperInvariant()];
            }

            // Condition.Code decides the target field. "SKY" feeds WeatherConditionId and "SNOW"
            // feeds SnowIceConditionId. Any other code, including different casing, leaves both
            // null, so neither is mapped further down.
            var weatherCondition = condition.Condition.Code == "SKY" ? condition.Condition.Value : null;
            var snowIceCondition = condition.Condition.Code == "SNOW" ? condition.Condition.Value : null;

            // The feed code is prefixed to match the enum names, e.g. "H24" becomes FORECAST_H24.
            // A code with no matching member falls back to UNDEFINED instead of failing the
            // record.
            if (!Enum.TryParse($"FORECAST_{codeSet.Code}", out WeatherReportTypeIdKind reportTypeKind))
            {
                reportTypeKind = WeatherReportTypeIdKind.UNDEFINED;
            }

            // VenueLocationId is set from the result of OdfDtCodesVenue.AddVenue for the code, not
            // directly from the raw venue code.
            builder
                .MapString(p => p.VenueLocationId, OdfDtCodesVenue.AddVenue(venueCode))
                .MapUnchecked(p => p.ReportTypeId = reportTypeKind)
                // Set forecast 'TYPE' to forecast code
                .MapUnchecked(p =>
                {
                    // Clearing first leaves exactly one TYPE entry holding the current code set's
                    // code, whatever the record held before.
                    p.Forecasts.Clear();
                    p.Forecasts.Add(new BaseCodeDescription("TYPE", codeSet.Code));
                })
                // Set Date and Time
                .MapUnchecked(p =>
                {
                    // The time is added onto the parsed date. A date at midnight plus a time of
                    // 14:30 gives 14:30 on that date. A missing date yields null even when a time
                    // exists, and a missing time leaves the bare date.
                    DateTime? dateTime = codeSet.Date.ToDateTime();
                    TimeSpan? time = codeSet.Time.ToTimeSpan();
                    if (time.HasValue)
                    {
                        dateTime = dateTime?.Add(time.Value);
                    }

                    p.DateTimeId = dateTime?.ToBaseMeasurementDateTimeTransport();
                });

            if (codeSet.Conditions != null)
            {
                // Humidity is cast to float before it is stored on the record.
                builder.MapUnchecked(p => p.Humidity = (float)condition.Humidity);
                builder.MapString(p => p.WindDirectionId, condition.Wind_Direction);
            }

            if (condition.Prec_Probability != null)
            {
                builder.MapUnchecked(p =>
                {
                    p.Precipitations.Clear();
                    // The probability is stored as a string value with the unit "%", replacing any
                    // earlier precipitation entries.
                    p.Precipitations.Add(new BaseUnitValue("%", condition.Prec_Probability?.ToString()));
                });
            }

            // This is mapped unconditionally, so an existing precipitation type is overwritten
            // even when the feed gives UNDEFINED.
            builder.MapUnchecked(p => p.PrecipitationType = precipitationType);

            if (weatherCondition != null)
            {
                builder.MapString(p => p.WeatherConditionId, weatherCondition);
            }

            if (snowIceCondition != null)
            {
                builder.MapString(p => p.SnowIceConditionId, snowIceCondition);
            }

            // Create temperatures
            if (condition.Temperature != null)
            {
                foreach (var weatherTemperature in condition.Temperature)
                {
                    // Code and unit are parsed against their enums without ignoring case. Blank or
                    // unmatched text becomes UNDEFINED, while Enum.TryParse also accepts numeric
                    // strings as enum values. One entry is added per feed temperature.
                    builder.MapListBaseTemperature(p => p.Temperatures,
                        string.IsNullOrWhiteSpace(weatherTemperature.Code) == false &&
                        Enum.TryParse(weatherTemperature.Code, out BaseTemperatureCodeKind baseTemperatureCodeKind)
                            ? baseTemperatureCodeKind
                            : BaseTemperatureCodeKind.UNDEFINED,
                        string.IsNullOrWhiteSpace(weatherTemperature.Unit) == false &&
                        Enum.TryParse(weatherTemperature.Unit, out BaseTemperatureUnitKind baseTemperatureUnitKind)
                            ? baseTemperatureUnitKind
                            : BaseTemperatureUnitKind.UNDEFINED,
                        DataImport_Extensions_BaseValue.Parse(weatherTemperature.Value),
                        weatherTemperature.Type);
                }
            }

            // Create windspeeds
            if (condition.Wind != null)
            {
                foreach (var conditionWind in condition.Wind)
                {
                    // Each wind entry adds one WindSpeeds item with code, unit and value parsed
                    // from the feed and no type.
                    builder.MapListBaseExtension(p => p.WindSpeeds,
                        DataImport_Extensions_BaseCode.Parse(conditionWind.Code),
                        DataImport_Extensions_BaseType.Null(),
                        DataImport_Extensions_BaseUnit.Parse(conditionWind.Unit),
                        DataImport_Extensions_BaseValue.Parse(conditionWind.Value));
                }
            }

            // Create Sunrise
            if (condition.Sunrise != null)
            {
                // Before the new SUNRISE detail is appended, the existing Details entries coded
                // SUNRISE are passed through FilterByPredicate. SUNSET and LIGHTNING below follow
                // the same two-step pattern.
                builder.MapUnchecked(p => p.Details.FilterByPredicate(d => d.Code == "SUNRISE"));
                builder.MapListBaseExtension(p => p.Details,
                    DataImport_Extensions_BaseCode.Parse("SUNRISE"),
                    DataImport_Extensions_BaseType.Null(),
                    DataImport_Extensions_BaseUnit.Null(),
                    DataImport_Extensions_BaseValue.Parse(condition.Sunrise));
            }

            // Create Sunset
            if (condition.Sunset != null)
            {
                builder.MapUnchecked(p => p.Details.FilterByPredicate(d => d.Code == "SUNSET"));
                builder.MapListBaseExtension(p => p.Details,
                    DataImport_Extensions_BaseCode.Parse("SUNSET"),
                    DataImport_Extensions_BaseType.Null(),
                    DataImport_Extensions_BaseUnit.Null(),
                    DataImport_Extensions_BaseValue.Parse(condition.Sunset));
            }

            // Create Lightning
            if (condition.Lightning != null)
            {
                builder.MapUnchecked(p => p.Details.FilterByPredicate(d => d.Code == "LIGHTNING"));
                builder.MapListBaseExtension(p => p.Details,
                    DataImport_Extensions_BaseCode.Parse("LIGHTNING"),
                    DataImport_Extensions_BaseType.Null(),
                    DataImport_Extensions_BaseUnit.Null(),
                    DataImport_Extensions_BaseValue.Parse(condition.Lightning));
            }

            // The mappings were queued in order on the builder, and this call hands them all over
            // together with the requested CRUD state.
            UpdateOrDelete(builder, importResult, crudState);
        }

        #endregion
    }
}
