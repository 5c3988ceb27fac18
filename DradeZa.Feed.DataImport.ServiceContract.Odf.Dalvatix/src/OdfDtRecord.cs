/*
 * Imports a DT_RECORD document's broken records into the publisher store as Record entities, each
 * linked to a record category. ImportDocument first checks the document subtype against the number
 * of broken records. For each broken record it then finds the EVENT tournament node whose details
 * carry the record code and loads the stored records for that node and code. Every record data
 * entry goes to ImportRecordDataCompetitor, which removes its match from the shared
 * existingRecords list and writes the record and its link. Entries still in the list afterwards
 * are deleted. EnsureIndex prepares the query indexes that both lookups filter on.
 */
namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using EnsureThat;
    using Feed.DataImport.Builders;
    using Feed.DataImport.Infrastructure.Extensions;
    using Feed.DataImport.Infrastructure.Interfaces;
    using Feed.DataImport.Interfaces;
    using Feed.DataImport.Models;
    using Feed.DataImport.ServiceContract.Builders;
    using Feed.DataImport.ServiceContract.Extensions;
    using Feed.DataImport.ServiceContract.Interfaces;
    using Feed.Extensions.Odf.Dalvatix.Model;
    using Feed.Infrastructure.Interfaces;
    using Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
    using Feed.Validator.Infrastructure.Interfaces;
    using DradeZa.Calvilia.Base.Logging.Interface;
    using ServiceContract = Feed.ServiceContract;

    public class OdfDtRecord : OdfImplementation<OdfDtRecord>, IBaseDocumentDeserializer<OdfDtRecord>
    {
        #region properties

        /// <summary>
        /// Turns the ODF time text into a TimeSpan, which is added to the record date to form
        /// EstablishedDate.
        /// </summary>
        private readonly IOdfTimeBuilder _odfTimeBuilder;

        /// <summary>
        /// Cached index specifications that stay null until EnsureIndex runs. EnsureIndex returns
        /// early only when both are set.
        /// </summary>
        private IIndexSpecification<ServiceContract.TournamentNode> _tournamentNodeIndex;

        private IIndexSpecification<ServiceContract.Record> _recordIndex;

        private readonly IDataHandler _dataHandler;

        private readonly ITournamentNodeIdBuilder _tournamentNodeIdBuilder;

        #endregion

        #region constructor

        public OdfDtRecord(IPublisherManager publisherManager,
            IMessageValidator messageValidator,
            IDataHandler dataHandler,
            ITournamentNodeIdBuilder tournamentNodeIdBuilder,
            IOdfTimeBuilder odfTimeBuilder,
            Feed.Extensions.Odf.Interfaces.IOdfDeserializer odfDeserializer,
            IEventContext eventContext,
            ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager,
                   messageValidator,
                   odfDeserializer,
                   eventContext,
                                   loggingApplicationHandler)
        {
            // Each Ensure check throws when its argument is null, before any field is assigned.
            Ensure.That(odfTimeBuilder, "odfTimeBuilder").IsNotNull();
            Ensure.That(dataHandler, "dataHandler").IsNotNull();
            _odfTimeBuilder = odfTimeBuilder;
            _dataHandler = dataHandler;
            _tournamentNodeIdBuilder = tournamentNodeIdBuilder;
        }

        /// <summary>
        /// Fetches the TournamentNode and Record index specifications and adds a Type index and a
        /// TournamentNodeId index only when they are missing. Each change is applied to the store
        /// right away. ImportDocument filters nodes by Type == EVENT and records by
        /// TournamentNodeId, so these are the indexes those queries use.
        /// </summary>
        private void EnsureIndex()
        {
            if (_tournamentNodeIndex != null && _recordIndex != null)
            {
                return;
            }

            _tournamentNodeIndex = PublisherManager.QueryHandler.GetIndexSpecification<ServiceContract.TournamentNode>();
            // The property name string has to match the expression below, otherwise the index
            // would be added again on a fresh instance.
            if (!_tournamentNodeIndex.IndexedProperties.Contains("Type"))
            {
                _tournamentNodeIndex.Add<ServiceContract.TournamentNodeTypeKind>(t => t.Type);
                PublisherManager.QueryHandler.ApplyIndexSpecification(_tournamentNodeIndex);
            }

            _recordIndex = PublisherManager.QueryHandler.GetIndexSpecification<ServiceContract.Record>();
            if (!_recordIndex.IndexedProperties.Contains("TournamentNodeId"))
            {
                _recordIndex.Add<string>(r => r.TournamentNodeId);
                PublisherManager.QueryHandler.ApplyIndexSpecification(_recordIndex);
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Detection rests on the header alone: only documents typed DT_RECORD are claimed by this
        /// class.
        /// </summary>
        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            return base.DetectOdfDocumentType(header, this, new[] { "DT_RECORD" });
        }

        /// <summary>
        /// Hides the base Deserialize, keeps the parsed data on this instance and returns the
        /// instance itself, so it can be passed straight to ImportDocument.
        /// </summary>
        public new OdfDtRecord Deserialize(Stream documentData)
        {
            Data = DeserializeData(documentData);
            return this;
        }

        /// <summary>
        /// The two subtype values the switch accepts. RECORDS and CODES are the Type and Code of
        /// the tournament node detail whose Value holds a record code.
        /// </summary>
        private const string DOCUMENT_SUB_TYPE_FULL = "FULL";
        private const string DOCUMENT_SUB_TYPE_PARTIAL = "PARTIAL";
        private const string RECORDS = "RECORDS";
        private const string CODES = "CODES";

        public override IDocumentImportResult ImportDocument(OdfDtRecord document)
        {
            #region checks

            // These checks throw instead of producing a failed result.
            Ensure.That(document, "document").IsNotNull();
            Ensure.That(document.Data, "Data").IsNotNull();
            Ensure.That(document.Data.Root.Competition, "Competition").IsNotNull();
            var importResult = new DocumentImportResult(document);

            var eventInfos = (document.Data.Root.Competition._Items ?? Array.Empty<object>())
                .Where(p => p is ExtendedInfosType)
                .Select(p => (ExtendedInfosType)p)
                .SingleOrDefault();

            // Competition items form a mixed-type array. A null array becomes empty, which gives a
            // count of 0 and fails both the FULL and the PARTIAL check.
            List<BrokenRecordType> brokenRecords = (document.Data.Root.Competition._Items ?? Array.Empty<object>())
                .Where(p => p is BrokenRecordType)
                .Select(p => (BrokenRecordType)p)
                .ToList();

            // Example: a PARTIAL document with two broken records gives a count of 2, not 1, so it
            // fails. A null subtype reaches the default branch and is reported as "NULL".
            switch (document.Data.Root.DocumentSubType)
            {
                case DOCUMENT_SUB_TYPE_FULL:
                    if (brokenRecords.Count <= 0)
                    {
                        importResult.ErrorDescription = $"DT_Record messages of subtype {DOCUMENT_SUB_TYPE_FULL} are supposed to contain at least one broken record.";
                        importResult.Success = false;
                    }

                    break;
                case DOCUMENT_SUB_TYPE_PARTIAL:
                    if (brokenRecords.Count != 1)
                    {
                        importResult.ErrorDescription = $"DT_Record messages of subtype {DOCUMENT_SUB_TYPE_PARTIAL} are supposed to contain only one broken record.";
                        importResult.Success = false;
                    }

                    break;
                default:
                    {
                        importResult.ErrorDescription = $"DT_Record with unknown {nameof(document.Data.Root.DocumentSubType)} \"{document.Data.Root.DocumentSubType ?? "NULL"}\".";
                        importResult.Success = false;
                        break;
                    }
            }

            // Returning here, before EnsureIndex, means a rejected document causes no index or
            // store changes.
            if (!importResult.Success)
            {
                return importResult;
            }
            #endregion

            EnsureIndex();
            foreach (var brokenRecord in brokenRecords)
            {
                // Scans EVENT nodes for a detail with Type RECORDS, Code CODES and Value equal to
                // this record code. If several nodes match, the first returned is used.
                string tournamentNodeId = PublisherManager.QueryHandler.Where<ServiceContract.TournamentNode>(tn => tn.Type == ServiceContract.TournamentNodeTypeKind.EVENT)
                    .FirstOrDefault(tn => tn.Details.Any(d => d.Type == RECORDS && d.Code == CODES && d.Value == brokenRecord.Code))
                    ?.TournamentNodeId;

                // Stopping here leaves any records already written for earlier broken records in
                // place. The result still comes back with Success false.
                if (string.IsNullOrEmpty(tournamentNodeId))
                {
                    importResult.ErrorDescription = $"The tournament node type {ServiceContract.TournamentNodeTypeKind.EVENT} where this record {brokenRecord.Code} belongs to could not be found.";
                    importResult.Success = false;
                    break;
                }

                // Existing records are loaded once per broken record. Because different record
                // codes can resolve to the same event, only records linked to this broken record's
                // code are loaded, and each broken record checks its own list against what it
                // imports.
                string brokenRecordCode = brokenRecord.Code;
                var ownRecordIds = new HashSet<string>(PublisherManager.QueryHandler.Where<ServiceContract.Rel_Record_RecordCategory>(l => l.RecordCategoryId == brokenRecordCode).Select(l => l.RecordId));
                var existingRecords = PublisherManager.QueryHandler.Where<ServiceContract.Record>(r => r.TournamentNodeId == tournamentNodeId).Where(r => ownRecordIds.Contains(r.RecordId)).ToList();
                // AsEmptyInsteadOfNull lets a missing RecordType or RecordData list be treated as
                // empty.
                foreach (BrokenRecordTypeType recordType in brokenRecord.RecordType.AsEmptyInsteadOfNull())
                {
                    var recordDataList = recordType.RecordData.AsEmptyInsteadOfNull().OrderBy(p => p.Order).ToList();
                    // A record type with no data still yields one record. The placeholder has a
                    // null Order, so its id ends with "_" and its Order maps to 0.
                    if (!recordDataList.Any())
                    {
                        recordDataList.Add(new RecordBrokenDataType());
                    }

                    foreach (var recordData in recordDataList)
                    {
                        ImportRecordDataCompetitor(
                            recordData.Competitor,
                            recordData,
                            recordType,
                            brokenRecord,
                            document.Data.Root,
                            importResult,
                            tournamentNodeId,
                            existingRecords);
                        // A failed write stops the whole import at once. Leftover records for this
                        // broken record are then not deleted.
                        if (!importResult.Success)
                        {
                            return importResult;
                        }
                    }
                }

                // Only records still left in the list reach this point, meaning ones under this
                // event and record code that the document no longer reports. Their category link
                // is deleted before the record itself is removed.
                if (existingRecords.Any())
                {
                    // The category link is deleted and the record is then removed through the
                    // publish handler.
                    foreach (var record in existingRecords)
                    {
                        var crC = new MappingDelegateBuilder<ServiceContract.Rel_Record_RecordCategory>(Log)
                            .MapString(p => p.RecordId, record.RecordId)
                            .MapString(p => p.RecordCategoryId, brokenRecord.Code);

                        UpdateOrDelete(crC, importResult, Infrastructure.Definitions.CrudState.Delete);
                        PublisherManager.PublishHandler.Remove(record);
                    }
                }
            }
            return importResult;
        }

        /// <summary>
        /// Builds one Record from a single record data entry, together with its link to the broken
        /// record's code. It also updates existingRecords, the caller's list of records not yet
        /// accounted for.
        /// </summary>
        private void ImportRecordDataCompetitor(
            CompetitorRecordBrokenType competitorRecordData,
            RecordBrokenDataType recordData,
            BrokenRecordTypeType recordType,
            BrokenRecordType record,
            BodyType body,
            DocumentImportResult importResult,
            string tnEventId,
            IList<ServiceContract.Record> existingRecords)
        {
            var b = new MappingDelegateBuilder<ServiceContract.Record>(Log);

            string rc = record.Code;
            string rt = recordType.RecordType;
            // Example: record type "WR", code "ABC", order "1" and subcode "X" give "WR_ABC_1_X".
            // Without a subcode the id is "WR_ABC_1". The same inputs always give the same id,
            // which is how re-imports update rather than duplicate.
            string id = $"{rt}_{rc}_{recordData.Order}"
                        + (string.IsNullOrEmpty(recordType.Subcode) ? string.Empty : "_" + recordType.Subcode);

            // Matching is exact on the id. Removing the match marks the stored record as still
            // reported, so ImportDocument does not delete it afterwards.
            ServiceContract.Record existingRecord = existingRecords.FirstOrDefault(x => x.RecordId == id);
            if (existingRecord != null)
            {
                existingRecords.Remove(existingRecord);
            }

            // The Modifier and Place objects are created only when absent, so the flag and place
            // mappings after them always have an object to write to.
            b.MapString(p => p.RecordId, id)
             .MapUnchecked(p => { p.TournamentNodeId = tnEventId; })
             .MapIf(p => p.Modifier == null, p => { p.Modifier = new ServiceContract.BaseRecordInformation(); })
             .MapUnchecked(p => { p.Modifier.IsShared = recordType.Shared.IsTruth(); })
             .MapUnchecked(p => { p.Modifier.IsEstablished = !recordType.NotEstablished.IsTruth(); })
             .MapUnchecked(p => { p.Modifier.IsEqualled = recordData.Equalled.IsTruth(); })
             .MapUnchecked(p => { p.Modifier.IsUnconfirmed = recordData.Unconfirmed.IsTruth(); })
             .MapUnchecked(p => { p.Modifier.IsHistorical = recordData.Historical.IsTruth(); })
             .MapUnchecked(p => { p.Modifier.IsCurrent = recordData.Current.IsTruth(); })
             .MapUnchecked(p => { p.Modifier.IsReinstated = recordData.Reinstated.IsTruth(); })
             .MapUnchecked(p =>
             {
                 // A missing or unparsable date leaves EstablishedDate null even when a time is
                 // present, because the time is added only through the null-conditional call.
                 DateTime? establishedDate = recordData.Date.ToDateTime();
                 TimeSpan establishedTime = _odfTimeBuilder.ParseOfTime(recordData.Time);
                 establishedDate = establishedDate?.Add(establishedTime);
                 p.EstablishedDate = establishedDate?.ToBaseDateTimeTransport();
             })
            .MapString(p => p.RecordTypeId, rt)
            .MapString(p => p.ParticipantId, competitorRecordData?.Code)
            .MapString(p => p.SportId, body.DocumentCode?.Substring(0, 3))
            .MapUnchecked(
                p =>
                {
                    // An Order that is not an integer, or is null for the placeholder entry, is
                    // stored as 0.
                    p.Order = int.TryParse(recordData.Order, out int order) ? order : 0;
                })
            .MapString(p => p.Performance, recordData.Result)
            .MapString(p => p.BrokenTournamentNodeId, new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(recordData.Unit, Event, null))
            .MapIf(p => p.Place == null, p => p.Place = new ServiceContract.BasePlace())
            .MapString(p => p.Place.Place, recordData.Place ?? string.Empty)
            .MapString(p => p.Competition, recordData.Competition);

            // Only competitors of type "T" have their composition read. Each athlete becomes a
            // CREW/ID detail carrying the athlete's code and order.
            if (competitorRecordData != null && competitorRecordData.Type == "T")
            {
                // A missing composition falls back to an empty collection, so no details are
                // added.
                foreach (var at in competitorRecordData.Composition?.Athlete ?? new System.Collections.ObjectModel.Collection<AthleteRecordBrokenType>())
                {
                    b.MapListBaseExtension(p => p.Details, new ServiceContract.BaseExtension() { ParticipantId = at.Code, Pos = at.Order, Code = "CREW", Type = "ID" });
                }
            }

            // Each extension entry is added to Details with its code, position and value, and
            // always with a null unit.
            foreach (ExtendedDataType extensionData in recordData.Extension.AsEmptyInsteadOfNull())
            {
                b.MapListBaseExtension(
                    p => p.Details,
                    Feed.DataImport.Extensions.BaseCode.Parse(extensionData.Code),
                    Feed.DataImport.Extensions.BaseType.Parse(extensionData.Pos),
                    Feed.DataImport.Extensions.BaseUnit.Null(),
                    Feed.DataImport.Extensions.BaseValue.Parse(extensionData.Value));
            }

            // The record is written before its category link. The link pairs the record id with
            // the broken record code, the same pair ImportDocument deletes for leftover records.
            UpdateOrDelete(b, importResult, Infrastructure.Definitions.CrudState.CreateOrUpdate);

            var c = new MappingDelegateBuilder<ServiceContract.Rel_Record_RecordCategory>(Log);
            c.MapString(p => p.RecordId, id)
             .MapString(p => p.RecordCategoryId, record.Code);
            // Both writes use CreateOrUpdate, so re-importing the same id and code updates the
            // existing link instead of adding a second one.
            UpdateOrDelete(c, importResult, Infrastructure.Definitions.CrudState.CreateOrUpdate);
        }


        #endregion
    }

}
