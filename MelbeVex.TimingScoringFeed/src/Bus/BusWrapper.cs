/*
 * Sends timing and scoring data, remote screen commands and imported code files to a data bus
 * through a feed publisher. The constructor subscribes to main/backup changes and then runs Init,
 * which reads the settings (saving defaults for any that are missing), starts a metrics logger,
 * builds the publisher and keeps the publisher manager that nearly every other call goes through.
 * Writes to the bus check three things in order: main mode, the purchased feature permission, and
 * whether a publisher manager exists. If any check fails they return without raising an error.
 * Bulk reconciliation publishes every new item and removes the stored items of the same kind that
 * the new list no longer contains.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.Event.Connections;
using MelbeVex.SharedCommands;
using MelbeVex.TimingScoringFeed.Installer;
using Prism.Events;
using DradeZa.Feed.DataImport;
using DradeZa.Feed.DataImport.Infrastructure;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Publisher.Api;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.Monitoring.Instrumenting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Environment = DradeZa.Feed.Infrastructure.Models.Environment;
using IConfiguration = MelbeVex.TimingScoringFeed.Installer.IConfiguration;

namespace MelbeVex.TimingScoringFeed.Bus;

public class BusWrapper : IBusWrapper
{
    /// <summary>
    /// Substrings checked against tournament node ids. Stored nodes and node relations whose id
    /// contains CTS, DRAW, GALA, MEETING or VICTORY_CEREMONY are left out of the reconcile set, so
    /// a bulk sync never removes them.
    /// </summary>
    private const string CTS = "CTS";
    /// <summary>
    /// Defaults used when the matching app setting is missing. The getters below write the default
    /// back and save it, so the next read finds a value.
    /// </summary>
    private const string DEFAULT_ENVIRONMENT = "PROD";
    private const string DEFAULT_EVENT_CODE = "SERVICE";
    private const int DEFAULT_SEASON_CODE = 2026;
    private const string DEFAULT_TOURNAMENT_CODE = "CC";
    private const string DEFAULT_VENUE_CODE = "FSR";
    private const string DRAW = "DRAW";
    private const string GALA = "GALA";
    /// <summary>
    /// Ids containing this substring are kept out of the stored sets for persons, participants and
    /// registrations during reconciliation, so a bulk sync never removes them.
    /// </summary>
    private const string MEDAL_PRESENTER = "IF_";
    private const string MEETING = "MEET";

    /// <summary>
    /// App setting keys read through the configuration helper. The two channel names further down
    /// are the remote command channel names used for scoreboard and TV screens.
    /// </summary>
    private const string TSF_COMMON_CODES_FILE_NAMES = "TsfCommonCodesFileNames";
    private const string TSF_ENVIRONMENT = "TsfEnvironment";
    private const string TSF_EVENT_CODE = "TsfEventCode";
    private const string TSF_SCB_REMOTE_CHANEL_NAME = "FigureSkatingScbCommand";
    private const string TSF_SEASON_CODE = "TsfSeason";
    private const string TSF_TOURNAMENT_CODE = "TsfTournament";
    private const string TSF_TV_REMOTE_CHANEL_NAME = "FigureSkatingTvCommand";
    private const string TSF_VENUE_CODE = "TsfVenueCode";

    private const string VICTORY_CEREMONY = "VICT";
    private readonly IConfiguration _configuration;
    private readonly IConfigurationHelper _configurationHelper;
    private readonly ILoggingWrapper _loggingWrapper;
    private readonly ILoggingManager _loggingManager;
    private readonly IPermissionManagement _permissionManagement;

    /// <summary>
    /// Starts false and changes only when a MainBackupChanged event arrives. Until then Publish,
    /// Remove and the bulk methods do nothing.
    /// </summary>
    private bool _isMainMode;
    private MetricsLogger _metricsLogger;
    /// <summary>
    /// Both stay null when the permission was missing during Init. PublisherManagerFound guards the
    /// manager, and a new instance is needed to build them.
    /// </summary>
    private Publisher _publisher;
    private IPublisherManager _publisherManager;

    public BusWrapper(IConfiguration configuration, ILoggingManager loggingManager,
        IPermissionManagement permissionManagement, ILoggingWrapper loggingWrapper, IEventAggregator eventAggregator,
        IConfigurationHelper configurationHelper)
    {
        _loggingWrapper = loggingWrapper;
        _permissionManagement = permissionManagement;
        _loggingManager = loggingManager;
        _configuration = configuration;
        _configurationHelper = configurationHelper;

        // Init runs once, here. If the licence is added later, the publisher is only created by
        // constructing the wrapper again, which is what the "Restart Backend" log message points
        // to.
        eventAggregator.GetEvent<MainBackupChanged>().Subscribe(OnMainBackupChanged);

        Init();
    }

    /// <summary>
    /// Queues a removal for every item in one bulk operation and then sends the batch. Each item is
    /// cast to IDataTransportType, so a T that does not implement it throws InvalidCastException.
    /// </summary>
    public void BulkRemove<T>(IList<T> transportTypes)
    {
        if (!_isMainMode)
            return;

        if (!PermissionFound())
            return;

        if (!PublisherManagerFound())
            return;

        var p = StartBulkOperation();

        foreach (var transportType in transportTypes)
            p.Remove((IDataTransportType)transportType);

        FinishBulkOperation(p);
    }

    public void BulkUpdate<T>(IList<T> transportTypes)
    {
        if (!_isMainMode)
            return;

        if (!PermissionFound())
            return;

        if (!PublisherManagerFound())
            return;

        var p = StartBulkOperation();

        foreach (var transportType in transportTypes)
            p.Publish((IDataTransportType)transportType);

        FinishBulkOperation(p);
    }

    /// <summary>
    /// Reconciles one kind of stored data with a complete new list. The current instances are
    /// fetched and keyed, and the new items are keyed the same way. The private overload then
    /// publishes the new items and removes the stored leftovers. ids carries the extra filter that
    /// some kinds need. For any T not listed here, nothing happens.
    /// </summary>
    public void BulkUpdateAndRemove<T>(IList<T> transportTypes, params string[] ids)
    {
        if (!_isMainMode)
            return;

        if (!PermissionFound())
            return;

        if (!PublisherManagerFound())
            return;

        if (typeof(T) == typeof(TournamentNode))
        {
            // ToDictionary throws ArgumentException if two stored instances share a key, so stored
            // ids must be unique within the filtered set.
            var tournamentTransportTypeList = _publisherManager.DataHandler.GetInstances<TournamentNode>()
                .Where(transport => !transport.TournamentNodeId.Contains(VICTORY_CEREMONY) &&
                                    !transport.TournamentNodeId.Contains(DRAW) &&
                                    !transport.TournamentNodeId.Contains(GALA) &&
                                    !transport.TournamentNodeId.Contains(CTS) &&
                                    !transport.TournamentNodeId.Contains(MEETING))
                .ToDictionary(transport => transport.TournamentNodeId, transport => (IDataTransportType)transport);

            var inputList = new Dictionary<string, IDataTransportType>();
            // Uses the indexer rather than Add, so if two new items share an id the later one wins
            // and nothing throws.
            foreach (var t in transportTypes)
                if (t is TournamentNode newTransport)
                {
                    var key = newTransport.TournamentNodeId;
                    inputList[key] = newTransport;
                }

            BulkUpdateAndRemove(inputList, tournamentTransportTypeList);
        }
        else if (typeof(T) == typeof(Person))
        {
            var personTransportTypeList = _publisherManager.DataHandler.GetInstances<Person>()
                .Where(transport => !transport.PersonId.Contains(MEDAL_PRESENTER))
                .ToDictionary(transport => transport.PersonId, transport => (IDataTransportType)transport);

            var inputList = new Dictionary<string, IDataTransportType>();
            foreach (var t in transportTypes)
                if (t is Person newTransport)
                {
                    var key = newTransport.PersonId;
                    inputList[key] = newTransport;
                }

            BulkUpdateAndRemove(inputList, personTransportTypeList);
        }
        else if (typeof(T) == typeof(Team))
        {
            var teamTransportTypeList = _publisherManager.DataHandler.GetInstances<Team>()
                .ToDictionary(transport => transport.TeamId, transport => (IDataTransportType)transport);

            var inputList = new Dictionary<string, IDataTransportType>();
            foreach (var t in transportTypes)
                if (t is Team newTransport)
                {
                    var key = newTransport.TeamId;
                    inputList[key] = newTransport;
                }

            BulkUpdateAndRemove(inputList, teamTransportTypeList);
        }
        else if (typeof(T) == typeof(Participant))
        {
            // ids[0] is a participant type code, compared without regard to case against
            // Type.ToString(). Only stored participants of that type can be removed, so syncing
            // one type leaves the other types alone.
            if (ids.Length < 1) return;

            var code = ids[0];

            var participantTransportTypeList = _publisherManager.DataHandler.GetInstances<Participant>()
                .Where(transport =>
                    !transport.ParticipantId.Contains(MEDAL_PRESENTER) &&
                    string.Equals(transport.Type.ToString().ToUpper(), code.ToUpper()))
                .ToDictionary(transport => transport.ParticipantId, transport => (IDataTransportType)transport);

            var inputList = new Dictionary<string, IDataTransportType>();
            foreach (var t in transportTypes)
                if (t is Participant newTransport)
                {
                    var key = newTransport.ParticipantId;
                    inputList[key] = newTransport;
                }

            BulkUpdateAndRemove(inputList, participantTransportTypeList);
        }
        else if (typeof(T) == typeof(Registration))
        {
            // ids[0] is the tournament node id and ids[1] is a code compared case-sensitively with
            // the first detail value. For example, with stored keys "N1_P1" and "N1_P2" and a new
            // list holding only N1/P1, "N1_P1" is republished and "N1_P2" is removed.
            if (ids.Length < 2) return;

            var tournamentNodeId = ids[0];
            var code = ids[1];

            var registrationTransportTypeList = _publisherManager.DataHandler.GetInstances<Registration>()
                .Where(transport =>
                    !transport.ParticipantId.Contains(MEDAL_PRESENTER) &&
                    string.Equals(transport.TournamentNodeId, tournamentNodeId) &&
                    string.Equals(transport.Details.FirstOrDefault()?.Value, code))
                .ToDictionary(transport => transport.TournamentNodeId + "_" + transport.ParticipantId,
                    transport => (IDataTransportType)transport);

            var inputList = new Dictionary<string, IDataTransportType>();
            foreach (var t in transportTypes)
                if (t is Registration newTransport)
                {
                    var key = newTransport.TournamentNodeId + "_" + newTransport.ParticipantId;
                    inputList[key] = newTransport;
                }

            BulkUpdateAndRemove(inputList, registrationTransportTypeList);
        }
        else if (typeof(T) == typeof(Rel_Participant_Participant))
        {
            // ids[0] limits the reconcile to the children of one parent participant. Keys are
            // parent id, underscore, child id.
            if (ids.Length < 1) return;

            var parentParticipantId = ids[0];

            var relationTransportTypeList = _publisherManager.DataHandler.GetInstances<Rel_Participant_Participant>()
                .Where(relation => string.Equals(relation.ParentParticipantId, parentParticipantId))
                .ToDictionary(relation => relation.ParentParticipantId + "_" + relation.ParticipantId,
                    relation => (IDataTransportType)relation);

            var inputList = new Dictionary<string, IDataTransportType>();
            foreach (var t in transportTypes)
                if (t is Rel_Participant_Participant newTransport)
                {
                    var key = newTransport.ParentParticipantId + "_" + newTransport.ParticipantId;
                    inputList[key] = newTransport;
                }

            BulkUpdateAndRemove(inputList, relationTransportTypeList);
        }
        else if (typeof(T) == typeof(Rel_TournamentNode_TournamentNode))
        {
            // ids[0] must equal the relation Type.ToString() exactly. The ceremony and special
            // node substrings are checked on the child TournamentNodeId only.
            if (ids.Length < 1) return;

            var tournamentNodeKind = ids[0];

            var relationTransportTypeList = _publisherManager.DataHandler
                .GetInstances<Rel_TournamentNode_TournamentNode>()
                .Where(relation => !relation.TournamentNodeId.Contains(VICTORY_CEREMONY) &&
                                   !relation.TournamentNodeId.Contains(DRAW) &&
                                   !relation.TournamentNodeId.Contains(GALA) &&
                                   !relation.TournamentNodeId.Contains(CTS) &&
                                   !relation.TournamentNodeId.Contains(MEETING) &&
                                   string.Equals(relation.Type.ToString(), tournamentNodeKind))
                .ToDictionary(relation => relation.ParentTournamentNodeId + "_" + relation.TournamentNodeId,
                    relation => (IDataTransportType)relation);

            var inputList = new Dictionary<string, IDataTransportType>();
            foreach (var t in transportTypes)
                if (t is Rel_TournamentNode_TournamentNode newTransport)
                {
                    var key = newTransport.ParentTournamentNodeId + "_" + newTransport.TournamentNodeId;
                    inputList[key] = newTransport;
                }

            BulkUpdateAndRemove(inputList, relationTransportTypeList);
        }
        else if (typeof(T) == typeof(Rel_TournamentNode_VenueLocation))
        {
            // No filter and no ids are used, so every stored venue/node relation not present in
            // the new list is removed.
            var relationTransportTypeList = _publisherManager.DataHandler.GetInstances<Rel_TournamentNode_VenueLocation>()
                .ToDictionary(relation => relation.VenueLocationId + "_" + relation.TournamentNodeId,
                    relation => (IDataTransportType)relation);

            var inputList = new Dictionary<string, IDataTransportType>();
            foreach (var t in transportTypes)
            {
                if (t is not Rel_TournamentNode_VenueLocation newTransport)
                    continue;

                var key = newTransport.VenueLocationId + "_" + newTransport.TournamentNodeId;
                inputList[key] = newTransport;
            }

            BulkUpdateAndRemove(inputList, relationTransportTypeList);
        }
        else if (typeof(T) == typeof(Rel_Person_Organization))
        {
            var relationTransportTypeList = _publisherManager.DataHandler.GetInstances<Rel_Person_Organization>()
                .ToDictionary(relation => relation.OrganizationId + "_" + relation.PersonId,
                    relation => (IDataTransportType)relation);

            var inputList = new Dictionary<string, IDataTransportType>();
            foreach (var t in transportTypes)
                if (t is Rel_Person_Organization newTransport)
                {
                    var key = newTransport.OrganizationId + "_" + newTransport.PersonId;
                    inputList[key] = newTransport;
                }

            BulkUpdateAndRemove(inputList, relationTransportTypeList);
        }
        else if (typeof(T) == typeof(VenueLocation))
        {
            // The key joins id and Type, so the same VenueLocationId with two types counts as two
            // separate items.
            var transportTypeList = _publisherManager.DataHandler.GetInstances<VenueLocation>()
                .ToDictionary(transport => transport.VenueLocationId + "_" + transport.Type.ToString(),
                    transport => (IDataTransportType)transport);

            var inputList = new Dictionary<string, IDataTransportType>();
            foreach (var t in transportTypes)
                if (t is VenueLocation newTransport)
                {
                    var key = newTransport.VenueLocationId + "_" + newTransport.Type.ToString();
                    inputList[key] = newTransport;
                }

            BulkUpdateAndRemove(inputList, transportTypeList);
        }
    }

    /// <summary>
    /// Asks the publisher to clean its state info. Unlike the data writes, it does not check main
    /// mode.
    /// </summary>
    public void Clean()
    {
        if (!PermissionFound())
            return;

        if (!PublisherManagerFound())
            return;

        _publisherManager.StateInfoCleanHandler.Clean();
    }

    /// <summary>
    /// Connect checks the permission and the manager but not main mode. A backup instance therefore
    /// connects too.
    /// </summary>
    public void Connect()
    {
        if (!PermissionFound())
            return;

        if (!PublisherManagerFound())
            return;

        _publisherManager.ConnectionHandler.Connect();

        _loggingWrapper.Info("Bus connected");
    }

    public void Disconnect()
    {
        // The null-conditional means this does nothing when Init never created a manager.
        _publisherManager?.ConnectionHandler.Disconnect();
    }

    /// <summary>
    /// Disconnects first, then disposes the publisher, then stops the metrics logger. The Disposed
    /// check avoids disposing the logger a second time.
    /// </summary>
    public void Dispose()
    {
        Disconnect();

        _publisher?.Dispose();

        _metricsLogger?.Stop();

        if (_metricsLogger?.Disposed == false) _metricsLogger.Dispose();
    }

    /// <summary>
    /// Returns the configured environment text. If it is missing or empty, "PROD" is stored, saved
    /// and returned.
    /// </summary>
    public string GetEnvironmentString()
    {
        var environment = _configurationHelper.GetAppSettings(TSF_ENVIRONMENT);

        if (!string.IsNullOrEmpty(environment)) return environment;

        environment = DEFAULT_ENVIRONMENT;

        _configurationHelper.ChangeAppSettings(TSF_ENVIRONMENT, environment);
        _configurationHelper.Save();

        return environment;
    }

    public string GetEventCode()
    {
        var eventCode = _configurationHelper.GetAppSettings(TSF_EVENT_CODE);

        if (!string.IsNullOrEmpty(eventCode))
            return eventCode;

        eventCode = DEFAULT_EVENT_CODE;

        _configurationHelper.ChangeAppSettings(TSF_EVENT_CODE, eventCode);
        _configurationHelper.Save();

        return eventCode;
    }

    /// <summary>
    /// These lookups read the locally held instance by key. They check neither permission nor mode,
    /// and they need Init to have created the manager, otherwise they throw NullReferenceException.
    /// </summary>
    public Progress GetProgressById(string tournamentNodeId)
    {
        return _publisherManager.DataHandler.GetInstance<Progress>(new ProgressKeyFilter
        {
            TournamentNodeId = tournamentNodeId
        });
    }

    public RaceInfo GetRaceInfoById(string tournamentNodeId)
    {
        return _publisherManager.DataHandler.GetInstance<RaceInfo>(new RaceInfoKeyFilter
        {
            TournamentNodeId = tournamentNodeId
        });
    }

    public Registration GetRegistrationById(string tournamentNodeId, string participantNodeId)
    {
        return _publisherManager.DataHandler.GetInstance<Registration>(new RegistrationKeyFilter
        {
            TournamentNodeId = tournamentNodeId,
            ParticipantId = participantNodeId
        });
    }

    public Result GetResultById(string id)
    {
        return _publisherManager.DataHandler.GetInstance<Result>(new ResultKeyFilter
        {
            ResultId = id
        });
    }

    public TournamentNode GetTournamentNodeById(string id)
    {
        return _publisherManager.DataHandler.GetInstance<TournamentNode>(new TournamentNodeKeyFilter
        {
            TournamentNodeId = id
        });
    }

    public string GetVenueCode()
    {
        var venueCode = _configurationHelper.GetAppSettings(TSF_VENUE_CODE);

        if (!string.IsNullOrEmpty(venueCode)) return venueCode;

        venueCode = DEFAULT_VENUE_CODE;

        _configurationHelper.ChangeAppSettings(TSF_VENUE_CODE, venueCode);
        _configurationHelper.Save();

        return venueCode;
    }

    /// <summary>
    /// This throws when _publisherManager is null; OnMainBackupChanged checks that first, so a
    /// switch to main without a licence only logs the restart hint.
    /// </summary>
    public bool IsMainPublisher()
    {
        return _publisherManager.FailoverHandler.IsMaster;
    }

    /// <summary>
    /// Sends a single item when this node is main and licensed. A failed result only produces a
    /// generic error log, and the caller is not told.
    /// </summary>
    public void Publish(IDataTransportType transportType, string info)
    {
        if (!_isMainMode)
            return;

        if (!PermissionFound())
            return;

        if (!PublisherManagerFound())
            return;

        var result = _publisherManager.PublishHandler.Publish(transportType);

        if (result.IsSuccess)
            return;

        _loggingWrapper.Error("Publish message causes an error.");
    }

    /// <summary>
    /// Imports each configured common code file from rootPath/CommonCodes. For example, event code
    /// "SERVICE" and item "NOC" give "SERVICE_DT_CODES_NOC.xml". There is no main-mode or
    /// permission check. The first missing file stops the whole loop, so later files in the list
    /// are not imported.
    /// </summary>
    public void PublishCommonCodes(string rootPath)
    {
        var environment = GetEnvironment();
        var eventCode = GetEventCode();
        var tournament = GetTournament();
        var season = GetSeason();

        var documentImport = new DocumentImport(
            _configuration.CreateImporterConfiguration(_publisherManager, environment, eventCode, tournament, season));

        var assemblyLocation = Assembly.GetExecutingAssembly().Location;
        _loggingWrapper.Info("Assembly location: " + assemblyLocation);

        // Split on commas without trimming, so a space after a comma in the setting becomes part
        // of the file name.
        var commonCodesFileNames = GetCommonCodesFileNames().Split(',').ToList();

        var importPath = Path.Combine(rootPath, "CommonCodes");

        var importPathDirectory = new DirectoryInfo(importPath);

        if (!importPathDirectory.Exists)
        {
            _loggingWrapper.Error("Common Codes directory not exists.");
            return;
        }

        foreach (var item in commonCodesFileNames)
        {
            var fileName = eventCode + "_DT_CODES_" + item + ".xml";
            var filePath = Path.Combine(importPath, fileName);

            if (!File.Exists(filePath))
            {
                _loggingWrapper.Error("Common Codes file not exists. " + filePath);
                return;
            }

            var fileBytes = File.ReadAllBytes(filePath);

            // The as cast gives null if Import returns another type; then result?.Success is null
            // and no error is logged.
            var result = documentImport.Import(fileName, fileBytes) as DocumentImportResult;

            if (result?.Success == false)
                _loggingWrapper.Error("Common Codes import causes an error. " + result.ErrorDescription);
        }
    }

    public void PublishMarker(Marker marker)
    {
        Publish(marker, "Marker sent.");
    }

    /// <summary>
    /// Imports one presenter file per medal entry. With entry "X" and venue "FSR" the file is
    /// "DT_PRESENTER_VICTORY_X_FSR.xml". A missing file is logged and skipped, so the remaining
    /// entries are still imported.
    /// </summary>
    public void PublishMedalPresenter(string rootPath, IList<string> rscMedals)
    {
        var environment = GetEnvironment();
        var eventCode = GetEventCode();
        var tournament = GetTournament();
        var venueCode = GetVenueCode();
        var season = GetSeason();

        var documentImport = new DocumentImport(
            _configuration.CreateImporterConfiguration(_publisherManager, environment, eventCode, tournament, season));

        var importPath = Path.Combine(rootPath, "CommonCodes");

        var importPathDirectory = new DirectoryInfo(importPath);

        if (!importPathDirectory.Exists)
        {
            _loggingWrapper.Error("Common Codes directory not exists.");
            return;
        }

        foreach (var item in rscMedals)
        {
            var fileName = $"DT_PRESENTER_VICTORY_{item}_{venueCode}.xml";
            var filePath = Path.Combine(importPath, fileName);

            if (!File.Exists(filePath))
            {
                _loggingWrapper.Error("Medal Presenter file not exists. " + filePath);
                continue;
            }

            var fileBytes = File.ReadAllBytes(filePath);

            var result = documentImport.Import(fileName, fileBytes) as DocumentImportResult;

            if (result?.Success == false)
                _loggingWrapper.Error("Medal Presenter import causes an error. " + result.ErrorDescription);
        }
    }

    /// <summary>
    /// Sends a scoreboard screen command on its own named channel. There is no mode or permission
    /// gate, and a manager must exist.
    /// </summary>
    public void PublishScoreBoardCommand(RemoteCommandFskScb screen)
    {
        _publisherManager.RemoteCommandPublishHandler.GetCommandChannel(TSF_SCB_REMOTE_CHANEL_NAME)
            .Publish(screen);
    }

    public void PublishTelevisionCommand(RemoteCommandFskTv screen)
    {
        _publisherManager.RemoteCommandPublishHandler.GetCommandChannel(TSF_TV_REMOTE_CHANEL_NAME)
            .Publish(screen);
    }

    /// <summary>
    /// Only the permission is checked here. _publisher must have been created by Init, or the call
    /// throws.
    /// </summary>
    public void ReInit()
    {
        if (!PermissionFound())
            return;

        _publisher.ReinitFeed();
    }

    public void Remove(IDataTransportType transportType, string info)
    {
        if (!_isMainMode)
            return;

        if (!PermissionFound())
            return;

        if (!PublisherManagerFound())
            return;

        var result = _publisherManager.PublishHandler.Remove(transportType);

        if (result.IsSuccess)
            return;

        _loggingWrapper.Error("Remove message causes an error.");
    }

    /// <summary>
    /// The new items come first: each key found in the new list is removed from
    /// existingTransportList, so after the loop only stored items missing from the new list remain,
    /// and those are queued for removal. This changes the dictionary passed in. A failed publish is
    /// logged, and the loop carries on.
    /// </summary>
    private void BulkUpdateAndRemove(IDictionary<string, IDataTransportType> newTransportList,
        IDictionary<string, IDataTransportType> existingTransportList)
    {
        var bulkOperate = StartBulkOperation();

        foreach (var transport in newTransportList)
        {
            var result = bulkOperate.Publish(transport.Value);
            if (result.IsError)
            {
                _loggingWrapper.Error("Publish Bulk causes an error.");
                _loggingWrapper.Error(result.Message);
            }

            existingTransportList.Remove(transport.Key);
        }

        foreach (var transport in existingTransportList.Values)
            bulkOperate.Remove(transport);

        FinishBulkOperation(bulkOperate);
    }

    /// <summary>
    /// Sends everything queued in one BulkPublish. On error it logs each failed item message. An
    /// exception is logged instead of rethrown. The finally block disposes the operation in every
    /// case.
    /// </summary>
    private void FinishBulkOperation(IBulkOperation bulkOperation)
    {
        try
        {
            var result = bulkOperation.BulkPublish();

            if (result.IsError)
            {
                _loggingWrapper.Error("Publish Bulk causes an error.");

                foreach (var item in result.Data.Where(x => x.IsError)) _loggingWrapper.Error(item.Message);

                return;
            }

            _loggingWrapper.OutputMessage("Bulk operation completed successfully.");
        }
        catch (Exception e)
        {
            _loggingWrapper.Error(e.Message);
        }
        finally
        {
            bulkOperation.Dispose();
        }
    }

    /// <summary>
    /// The built-in list is used when the setting is empty. Unlike the other getters, this default
    /// is not written back.
    /// </summary>
    private string GetCommonCodesFileNames()
    {
        var commonCodesFileNames = _configurationHelper.GetAppSettings(TSF_COMMON_CODES_FILE_NAMES);

        if (string.IsNullOrEmpty(commonCodesFileNames))
            return
                "EVENTUNIT,COMPETITION_CODE,ORGANISATION,NOC,SPORT,VENUE,PERSON_GENDER,DISCIPLINE_FUNCTION,COUNTRY";

        return commonCodesFileNames;
    }

    /// <summary>
    /// Parses the environment setting. An Environment value of 0 counts as unset and falls back to
    /// PROD.
    /// </summary>
    private Environment GetEnvironment()
    {
        var staging = Staging.Parse(GetEnvironmentString());

        if (staging.Environment != 0)
            return staging.Environment;

        return Environment.PROD;
    }

    /// <summary>
    /// A missing, non-numeric or non-positive setting is replaced by the default, which is saved as
    /// text.
    /// </summary>
    private int GetSeason()
    {
        if (int.TryParse(_configurationHelper.GetAppSettings(TSF_SEASON_CODE), out var season) && season > 0)
            return season;

        season = DEFAULT_SEASON_CODE;

        _configurationHelper.ChangeAppSettings(TSF_SEASON_CODE, season.ToString());
        _configurationHelper.Save();

        return season;
    }

    private string GetTournament()
    {
        var tournament = _configurationHelper.GetAppSettings(TSF_TOURNAMENT_CODE);

        if (!string.IsNullOrEmpty(tournament))
            return tournament;

        tournament = DEFAULT_TOURNAMENT_CODE;

        _configurationHelper.ChangeAppSettings(TSF_TOURNAMENT_CODE, tournament);
        _configurationHelper.Save();

        return tournament;
    }

    /// <summary>
    /// Needs the permission. Without it every field stays null and the publisher is never built.
    /// The settings are read first because the feed configuration is built from them together with
    /// the fixed publisher name.
    /// </summary>
    private void Init()
    {
        if (!PermissionFound())
            return;

        var environment = GetEnvironment();
        var eventCode = GetEventCode();
        var venueCode = GetVenueCode();
        var tournament = GetTournament();
        var season = GetSeason();
        var configuration =
            _configuration.CreateConfiguration(environment, eventCode, venueCode, @"FSManagerPublisher",
                tournament, season);

        // The metrics logger is started before the publisher is constructed, because the publisher
        // receives it.
        _metricsLogger = new MetricsLogger(_loggingManager, 1000);
        _metricsLogger.Start();

        _publisher = new Publisher(_loggingManager, _metricsLogger);

        _publisher.InitFeed(configuration);

        // The manager only exists after InitFeed. Every method that guards with
        // PublisherManagerFound relies on this assignment.
        _publisherManager = _publisher.GetPublisherManager();
    }

    /// <summary>
    /// The flag is always updated. A takeover is only requested when switching to main while the
    /// publisher is not already master, so repeated main events do not cause repeated takeovers.
    /// </summary>
    private void OnMainBackupChanged(bool isMainMode)
    {
        _isMainMode = isMainMode;

        if (isMainMode && PublisherManagerFound() && !IsMainPublisher()) SetToMain();
    }

    /// <summary>
    /// Checked on every guarded call, and each refusal writes an info log line.
    /// </summary>
    private bool PermissionFound()
    {
        if (_permissionManagement.IsFeaturePurchased(PermissionForFeature.TimingScoringFeed))
        {
            return true;
        }

        _loggingWrapper.Info("No permissions for Timing Scoring Feed");

        return false;
    }

    private bool PublisherManagerFound()
    {
        if (_publisherManager != null) return true;

        _loggingWrapper.Info("Restart Backend for Timing Scoring Feed");

        return false;
    }

    /// <summary>
    /// Asks the failover handler to make this publisher master. A failure is logged as a warning
    /// through the default application logger rather than the wrapper.
    /// </summary>
    private void SetToMain()
    {
        var result = _publisherManager.FailoverHandler.Takeover();

        if (result.IsError)
            _loggingManager.DefaultLoggingApplicationHandler.Warn(result.Message);
    }

    /// <summary>
    /// Returns null after logging if the manager cannot create a bulk operation.
    /// </summary>
    private IBulkOperation StartBulkOperation()
    {
        try
        {
            return _publisherManager.BulkOperationHandler.CreateBulkOperation();
        }
        catch (Exception e)
        {
            _loggingWrapper.Error(e.Message);
        }

        return null;
    }
}
