/*
 * Recognises weather alert documents, parses them onto the instance's Data, and turns every alert
 * of every weather place into an Alert record that is submitted as an update. ImportDocument reads
 * the Data that Deserialize sets, so deserialising must happen first. It walks each place and then
 * each of that place's alerts. Import then builds one mapper per alert and passes it to
 * UpdateOrDelete, and all records share one import result.
 */
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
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
    public class OdfDtWeaAlert : OdfImplementation<OdfDtWeaAlert>, IBaseDocumentDeserializer<OdfDtWeaAlert>
    {
        public OdfDtWeaAlert(IPublisherManager publisherManager, IMessageValidator messageValidator, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // DT_WEA_ALERT is the only type code accepted here.
            return DetectOdfDocumentType(header, this, new[] { "DT_WEA_ALERT" });
        }

        public OdfDtWeaAlert Deserialize(Stream documentData)
        {
            // The parsed data is kept on this instance, and the same object is returned so it can
            // later be passed to ImportDocument as the document.
            Data = DeserializeData(documentData);
            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtWeaAlert document)
        {
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            // Competition must exist, but its item list may be null, because AsEmptyInsteadOfNull
            // below turns a null list into no iterations.
            Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

            var result = new DocumentImportResult(document);

            // The foreach casts each item to WeatherPlaceType, so an item of any other type throws
            // InvalidCastException.
            foreach (WeatherPlaceType weatherPlace in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                foreach (var weatherAlert in weatherPlace.Alert)
                {
                    // Every alert is imported as an update; this path never asks for a delete.
                    Import(weatherPlace.Code, weatherAlert, document.Data.Root, result, CrudState.Update);
                }
            }

            return result;
        }

        private void Import(
            string weatherPlaceCode,
            WeatherAlertType codeSet,
            BodyType bodyType,
            IDocumentImportResult importResult,
            CrudState crudState
        )
        {
            // Matching ignores case, so "eng" also counts; the result is null when no entry
            // matches, and SingleOrDefault throws when two or more entries match.
            var description = codeSet.Description.SingleOrDefault(
                p => p.Language.Equals("ENG", StringComparison.InvariantCultureIgnoreCase)
            );


            var mapper = new MappingDelegateBuilder<Alert>(Log);

            // The code parts are joined with no separator, so place "ABC" with alert code "01"
            // gives "ABC01".
            var id = $"{weatherPlaceCode}{codeSet.Code}";
            // Event tournament "OG" gives "Region.ABC" for place "ABC"; any other value gives
            // "Venue.ABC".
            var place = $"{(Event.Tournament == "OG" ? "Region" : "Venue")}.{weatherPlaceCode}";

            mapper
                .MapString(p => p.AlertId, id)
                .MapUnchecked(p => p.Type = AlertTypeKind.WEATHER)
                .MapUnchecked(p =>
                {
                    // The date and time are converted separately, and the time is added only when
                    // both exist: a date without a time stays as converted, and a missing date
                    // leaves ValidFrom null even if a time is present.
                    var date = codeSet.ValidFrom.Date.ToDateTime();
                    var time = codeSet.ValidFrom.Time.ToTimeSpan();
                    if (time != null)
                    {
                        date = date != null ? date.Value.Add(time.Value) : null;
                    }

                    p.ValidFrom = date != null ? date.Value.ToBaseDateTimeTransport() : null;
                })
                .MapUnchecked(p =>
                {
                    // Same date and time combination as ValidFrom, applied to the end of the
                    // alert.
                    var date = codeSet.ValidTo.Date.ToDateTime();
                    var time = codeSet.ValidTo.Time.ToTimeSpan();
                    if (time != null)
                    {
                        date = date != null ? date.Value.Add(time.Value) : null;
                    }

                    p.ValidTo = date != null ? date.Value.ToBaseDateTimeTransport() : null;
                })
                .MapString(p => p.Place, place);

            // When there is no English description, no Description mapping is added.
            if (description != null)
            {
                mapper.MapString(p => p.Description, description.Value);
            }

            UpdateOrDelete(mapper, importResult, crudState);
        }
    }
}
