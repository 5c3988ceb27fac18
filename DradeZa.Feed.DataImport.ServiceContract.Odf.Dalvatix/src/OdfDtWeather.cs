/*
 * Imports weather documents by turning each condition set of each weather entry into a Weather
 * record, a WEATHERPOINT VenueLocation and a link to a parent location, all submitted as updates
 * into one import result. Detect accepts DT_WEATHER headers, Deserialize stores the parsed data on
 * the instance, and ImportDocument walks that data. Location ids come from OdfDtCodesVenue helpers
 * that combine the document subcode with the condition code. The weather point's name is copied
 * from an existing location found through the publisher query handler; when that location or its
 * name is missing, an error is logged and an empty name is written instead.
 */
using System;
using System.IO;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Extensions;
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
    public class OdfDtWeather : OdfImplementation<OdfDtWeather>, IBaseDocumentDeserializer<OdfDtWeather>
    {
        public OdfDtWeather(IPublisherManager publisherManager, IMessageValidator messageValidator, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            return DetectOdfDocumentType(header, this, new[] { "DT_WEATHER" });
        }

        public OdfDtWeather Deserialize(Stream documentData)
        {
            Data = DeserializeData(documentData);
            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtWeather document)
        {
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

            var result = new DocumentImportResult(document);

            // A null item list becomes an empty array, and each item is cast to WeatherType.
            foreach (WeatherType weather in document.Data.Root.Competition._Items ?? new object[0])
            {
                // A null Conditions collection gives no iterations.
                foreach (var conditionsType in weather.Conditions?.ToArray() ?? new ConditionsType[0])
                {
                    // The root's DocumentSubcode is passed down so that each location id carries
                    // the document's subcode.
                    ImportWeather(conditionsType, weather, document.Data.Root.DocumentSubcode, result);
                }
            }

            return result;
        }

        private void ImportWeather(ConditionsType conditionsType, WeatherType weather, string documentSubCode, IDocumentImportResult importResult)
        {
            var mapper = new MappingDelegateBuilder<Weather>(Log);
            WeatherPrecipitationTypeKind? precipitationType = null;
            // Parsing ignores case, and null is treated as empty, which fails and leaves
            // precipitationType null; Enum.TryParse also accepts numeric text such as "2" and
            // returns that number even if no named member has it.
            if (Enum.TryParse(conditionsType.Prec_Type ?? string.Empty, true, out WeatherPrecipitationTypeKind parsedPrecipitationType))
            {
                precipitationType = parsedPrecipitationType;
            }
            float? humidity;
            // The text is parsed with the current culture, and empty or unparsable humidity maps
            // as null.
            if (!string.IsNullOrEmpty(conditionsType.Humidity) && float.TryParse(conditionsType.Humidity, out var parsedHumidity))
            {
                humidity = parsedHumidity;
            }
            else
            {
                humidity = null;
            }

            // This id is the key of the Weather record, of the VenueLocation below and of the
            // child side of the relationship.
            var venueLocationId = OdfDtCodesVenue.AddPoint(documentSubCode, conditionsType.Code);

            mapper.MapString(p => p.VenueLocationId, venueLocationId)
                .MapUnchecked(p => p.DateTimeId = weather.Date.ToBaseMeasurementDateTimeTransport())
                .MapUnchecked(p => p.ReportTypeId = WeatherReportTypeIdKind.CURRENT)
                .MapUnchecked(p => p.Humidity = humidity)
                .MapIf(p => precipitationType.HasValue, p => p.PrecipitationType = precipitationType.Value)
                .MapString(p => p.WindDirectionId, conditionsType.Wind_Direction);


            // Each precipitation entry gives one unit and value pair in Precipitations.
            foreach (var precipitation in conditionsType.Precipitation.AsEmptyInsteadOfNull())
            {
                mapper.MapListBaseUnitValue(
                    p => p.Precipitations,
                    BaseUnit.Parse(precipitation.Unit),
                    BaseValue.Parse(precipitation.Value)
                );
            }

            // Codes other than SKY, SNOW, ICE and WATER are ignored. SNOW and ICE both write
            // to SnowIceConditionId.
            foreach (var item in conditionsType.Condition.AsEmptyInsteadOfNull())
            {
                switch (item.Code)
                {
                    case WeatherConditionsType.SKY:
                        mapper.MapString(p => p.WeatherConditionId, item.Value);
                        break;
                    case WeatherConditionsType.SNOW:
                    case WeatherConditionsType.ICE:
                        mapper.MapString(p => p.SnowIceConditionId, item.Value);
                        break;
                    case WeatherConditionsType.WATER:
                        mapper.MapString(p => p.WaterConditionId, item.Value);
                        break;
                }
            }

            foreach (var pressureType in conditionsType.Pressure.AsEmptyInsteadOfNull())
            {
                mapper.MapListBaseUnitValue(
                    p => p.Pressures,
                    BaseUnit.Parse(pressureType.Unit),
                    BaseValue.Parse(pressureType.Value)
                );
            }

            foreach (var weatherTemperatureType in conditionsType.Temperature.AsEmptyInsteadOfNull())
            {
                // Code and Unit are parsed ignoring case; a blank or unparsable value becomes
                // UNDEFINED instead of failing the record, and Type is passed through as raw text.
                mapper.MapListBaseTemperature(
                    p => p.Temperatures,
                    !string.IsNullOrWhiteSpace(weatherTemperatureType.Code) && Enum.TryParse(weatherTemperatureType.Code, true, out BaseTemperatureCodeKind codeKind) ? codeKind : BaseTemperatureCodeKind.UNDEFINED,
                    !string.IsNullOrWhiteSpace(weatherTemperatureType.Unit) && Enum.TryParse(weatherTemperatureType.Unit, true, out BaseTemperatureUnitKind unitKind) ? unitKind : BaseTemperatureUnitKind.UNDEFINED,
                    BaseValue.Parse(weatherTemperatureType.Value),
                    weatherTemperatureType.Type
                );
            }

            foreach (var weatherWindType in conditionsType.Wind.AsEmptyInsteadOfNull())
            {
                mapper.MapListBaseExtension(
                    p => p.WindSpeeds,
                    BaseCode.Parse(weatherWindType.Code.ToString()),
                    BaseType.Parse(string.IsNullOrEmpty(weatherWindType.Type) ? weatherWindType.Unit : weatherWindType.Type),
                    BaseUnit.Parse(weatherWindType.Unit),
                    BaseValue.Parse(weatherWindType.Value)
                );
            }

            // The Weather record is submitted before its location and relationship, within the
            // same import result.
            UpdateOrDelete(mapper, importResult, CrudState.Update);

            var venueLocationMapper = new MappingDelegateBuilder<VenueLocation>(Log);

            // Unlike venueLocationId, this lookup key is built from the condition code alone,
            // without the subcode.
            var fakeWeatherPointCode = OdfDtCodesVenue.AddWeatherPoint(conditionsType.Code);

            // When several locations match, the first one is used.
            var fakeWeatherPoint = PublisherManager.QueryHandler.Where<VenueLocation>(p => p.VenueLocationId == fakeWeatherPointCode).FirstOrDefault();
            // Both errors only log, and the weather point is still written.
            if (fakeWeatherPoint == null)
            {
                Log.Error($"Could not find venue location - weather point {fakeWeatherPointCode}. This should be imported by DT_SPORT_CODES");
            }
            else if (fakeWeatherPoint.Name == null || string.IsNullOrEmpty(fakeWeatherPoint.Name.Name))
            {
                Log.Error($"Venue location - weather point {fakeWeatherPointCode} has not set venue name. This should be imported by DT_SPORT_CODES");
            }

            venueLocationMapper.MapString(p => p.VenueLocationId, venueLocationId)
                .MapUnchecked(p => p.Type = VenueLocationTypeKind.WEATHERPOINT)
                .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                .MapString(p => p.Name.Name,
                    fakeWeatherPoint?.Name?.Name ?? ""
                );
            UpdateOrDelete(venueLocationMapper, importResult, CrudState.Update);

            var relationShipMapper = new MappingDelegateBuilder<Rel_VenueLocation_VenueLocation>(Log);
            // The parent id depends only on the document subcode, so every weather point from one
            // document links to the same parent location.
            relationShipMapper.MapString(p => p.VenueLocationId, venueLocationId).MapString(p => p.ParentVenueLocationId, OdfDtCodesVenue.AddLocation(documentSubCode));
            UpdateOrDelete(relationShipMapper, importResult, CrudState.Update);
        }
    }
}
