/*
 * Builds and saves the bus participant configuration for a timing feed, and a matching importer
 * configuration. CreateConfiguration finds the configuration root from app settings and
 * initializes a configuration manager. It then either loads the stored participant configuration
 * or creates a new one with failover settings. A stored one is returned unchanged unless the
 * overwrite setting is on, in which case its event, partitions and command channels are rebuilt.
 * Both build routes then add the per-type topics, validate, save and return the result, using the
 * fixed sport and discipline codes together with the caller's event code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MelbeVex.Infrastructure.Common;
using MelbeVex.SharedCommands;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.Infrastructure.Configurations;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.Models.ExternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Calvilia.Base.ExceptionHandling.Handler;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Feed.Services.Configurations;
using Action = DradeZa.Feed.ServiceContract.Action;
using Environment = DradeZa.Feed.Infrastructure.Models.Environment;
using Sport = DradeZa.Feed.Infrastructure.Models.Sport;
using Event = DradeZa.Feed.Infrastructure.Models.Event;
using Discipline = DradeZa.Feed.Infrastructure.Models.Discipline;
using Staging = DradeZa.Feed.Infrastructure.Models.Staging;

namespace MelbeVex.TimingScoringFeed.Installer
{
    /// <summary>
    /// Keeps no state between calls apart from the two injected dependencies; each
    /// CreateConfiguration call works on its own new configuration manager.
    /// </summary>
    public class Configuration : IConfiguration
    {
        #region variables
        /// <summary>
        /// Discipline code, used in the event context, in every partition path and in every topic
        /// name built by GetTopicName.
        /// </summary>
        private const string DISCIPLINE = "FSK";

        /// <summary>
        /// Boolean app setting that picks the failover stratum for a new configuration: true gives
        /// stratum 0, false gives stratum 1.
        /// </summary>
        private const string IS_MAIN = "IsMain";

        /// <summary>
        /// Sport code, used in the event context and as the second segment of each partition path.
        /// </summary>
        private const string SPORT = "SKT";

        /// <summary>
        /// Coherent group name given to every state-information topic; real-time topics get no
        /// group.
        /// </summary>
        private const string STATE_INFO_COHERENT_GROUP = "FSK-StateInfo";

        /// <summary>
        /// App setting that holds the configuration root folder; it is written back with the
        /// default root when it is empty.
        /// </summary>
        private const string TSF_CONFIG_PATH = "TsfConfigPath";

        /// <summary>
        /// Boolean app setting read only when a stored configuration exists: false returns that
        /// configuration as is, true rebuilds its event data, partitions and channels.
        /// </summary>
        private const string TSF_OVER_WRITE_CONFIGURATION = "TsfOverwriteConfiguration";

        /// <summary>
        /// The SCB channel pairs this channel name with the topic below and carries
        /// RemoteCommandFskScb payloads.
        /// </summary>
        private const string TSF_SCB_REMOTE_CHANEL_NAME = "FigureSkatingScbCommand";

        private const string TSF_SCB_REMOTE_TOPIC_NAME = "FSK-ScbCommand";

        /// <summary>
        /// The TV channel pairs this channel name with the topic below and carries
        /// RemoteCommandFskTv payloads.
        /// </summary>
        private const string TSF_TV_REMOTE_CHANEL_NAME = "FigureSkatingTvCommand";

        private const string TSF_TV_REMOTE_TOPIC_NAME = "FSK-TvCommand";

        /// <summary>
        /// Source of app settings: reads the config path, overwrite flag and IsMain flag, and
        /// writes the default config path.
        /// </summary>
        private readonly IConfigurationHelper _configurationHelper;

        /// <summary>
        /// Passed to the configuration manager and the importer, and used to log the first
        /// validation error.
        /// </summary>
        private readonly ILoggingManager _loggingManager;

        #endregion

        #region c-tor

        /// <summary>
        /// Only stores the dependencies; all configuration work happens in CreateConfiguration.
        /// </summary>
        public Configuration(ILoggingManager loggingManager, IConfigurationHelper configurationHelper)
        {
            _loggingManager = loggingManager;
            _configurationHelper = configurationHelper;
        }

        #endregion

        #region methods
        
        /// <summary>
        /// Returns null when the built configuration fails validation. In every other case it
        /// returns the builder's participant configuration. The venue code is used only in
        /// partition paths.
        /// </summary>
        public IParticipantConfig CreateConfiguration(Environment environment, string eventCode, string venueCode, string participantName, string tournament, int season)
        {
            var configurationManager = new TsfConfigurationManager();
            // The application name is set before the settings are read for the default root
            // directory below.
            configurationManager.Settings.ApplicationName = "FSManager";

            // The default root from the manager's settings is the fallback when the app setting is
            // empty or unusable.
            var configurationPathFromAppConfig = _configurationHelper.GetAppSettings(TSF_CONFIG_PATH);
            var configPath = new DirectoryInfo(configurationManager.Settings.ConfigurationRootDirectory);
            if (!string.IsNullOrEmpty(configurationPathFromAppConfig))
            {
                var directoryInfo = new DirectoryInfo(configurationPathFromAppConfig);
                // Only the root of the path (for example its drive) must exist, not the folder
                // itself. A path on a missing root is ignored silently and the default is used,
                // but the app setting keeps the unusable value.
                if (directoryInfo.Root.Exists)
                {
                    configPath = directoryInfo;
                }
            }
            else
            {
                // Used only when the setting is empty: the default root is stored in app settings
                // and saved, so later runs read it from there.
                _configurationHelper.ChangeAppSettings(TSF_CONFIG_PATH, configurationManager.Settings.ConfigurationRootDirectory);
                _configurationHelper.Save();
            }

            configurationManager.Initialize(new ExceptionHandler(),
                _loggingManager,
                configPath,
                false);

            //force load the assembly otherwise the contract will not be available
            var stdkAssemblyName = typeof(Person).Assembly.GetName();
            AppDomain.CurrentDomain.Load(stdkAssemblyName);

            // Turns partition path strings of the form staging/sport/discipline/event/venue into
            // partition definitions for AddPartition.
            var builder = new BusPartitionDefinitionBuilder();

            // The stored configuration is looked up in the context of this event, tournament and
            // season.
            var eventContext = GetEventContext(environment, eventCode, tournament, season);
            // GetConfiguration returns null when no configuration is stored for this participant
            // name, and that choice selects between the two branches below.
            var handler = new ParticipantConfigurationHandler(configurationManager, eventContext);
            var participantConfigurationBuilder = handler.GetConfiguration(participantName);
            // Both command channels use multicast group 1 and a time to live of 5000. They are
            // built up front so either branch can attach them.
            var tvCommandRemoteChannel = new RemoteCommandChannelConfiguration
            {
                TopicName = TSF_TV_REMOTE_TOPIC_NAME,
                ChannelName = TSF_TV_REMOTE_CHANEL_NAME,
                MultiCastGroup = 1,
                TimeToLive = 5000,
                PayloadTypeFullNames = new List<string> { typeof(RemoteCommandFskTv).AssemblyQualifiedName }
            };
            var scbCommandRemoteChannel = new RemoteCommandChannelConfiguration
            {
                TopicName = TSF_SCB_REMOTE_TOPIC_NAME,
                ChannelName = TSF_SCB_REMOTE_CHANEL_NAME,
                MultiCastGroup = 1,
                TimeToLive = 5000,
                PayloadTypeFullNames = new List<string> { typeof(RemoteCommandFskScb).AssemblyQualifiedName }
            };
            // Existing configuration branch.
            if (participantConfigurationBuilder != null)
            {
                var participantConfiguration = participantConfigurationBuilder.GetParticipantConfiguration();
                var configurationExists = _configurationHelper.GetAppSettings<bool>(TSF_OVER_WRITE_CONFIGURATION);
                // With the overwrite setting off, the stored configuration is returned straight
                // away. No topics are added, nothing is validated and nothing is saved.
                if (!configurationExists)
                {
                    return participantConfiguration;
                }

                // overwrite data:
                participantConfiguration.Discipline = Discipline.Parse(DISCIPLINE);
                // The sport, discipline and event are replaced with this run's values, so a stored
                // configuration from another event is moved to the current one.
                participantConfiguration.Sport = Sport.Parse(SPORT);
                participantConfiguration.Event = Event.Parse(eventCode);
                participantConfiguration.Event.Tournament = tournament;
                participantConfiguration.Event.Season = season;

                // ToList copies the staging environment of every current partition before the
                // clear on the next step removes the partitions.
                var tsfEnvironments = participantConfiguration.Partitions.Select(partition => partition.Staging.Environment).ToList();

                participantConfiguration.PartitionsList.Clear();

                foreach (var tsfEnvironment in tsfEnvironments)
                {
                    // Each stored environment gets a new partition with this run's event and
                    // venue. For example, environment staging code S, event E1 and venue V1 give
                    // the path "S/SKT/FSK/E1/V1".
                    participantConfigurationBuilder.AddPartition(builder.Parse($"{Staging.Parse(tsfEnvironment).Code}/{SPORT}/{DISCIPLINE}/{eventCode}/{venueCode}"));
                }


                // The topic and channel lists are emptied, using null-conditional calls in case
                // they were never set. The topics are added again after the branches and the
                // channels are assigned next.
                participantConfiguration.TopicConfigurationsList?.Clear();
                participantConfiguration.RemoteCommandChannelsList?.Clear();

                // The configuration is read again from the builder after the partition changes,
                // and the two command channels are set on that instance.
                participantConfiguration = participantConfigurationBuilder.GetParticipantConfiguration();
                participantConfiguration.RemoteCommandChannelsList = new List<RemoteCommandChannelConfiguration> { tvCommandRemoteChannel, scbCommandRemoteChannel };
            }
            else
            {
                // New configuration branch: a new builder is created for the participant name.
                participantConfigurationBuilder = handler.GetNewConfigurationBuilder(participantName);

                var participantConfiguration = participantConfigurationBuilder.GetParticipantConfiguration();
                // Starts with an empty topic list, which the AddTopicConfiguration calls after the
                // branches fill.
                participantConfiguration.TopicConfigurationsList = new List<TopicConfiguration>();
                // The contract assembly loaded above is registered as the data model, and its full
                // name is also used as AssemblyString for every topic.
                participantConfigurationBuilder.AddDataModel(stdkAssemblyName);
                // A new configuration gets one partition, built from the requested environment.
                // For example, with event E1 and venue V1 the path is "<staging
                // code>/SKT/FSK/E1/V1".
                participantConfigurationBuilder.AddPartition(
                    builder.Parse($"{Staging.Parse(environment).Code}/{SPORT}/{DISCIPLINE}/{eventCode}/{venueCode}"));
                participantConfigurationBuilder.SetDomainId(10);
                // Two instances sharing the failover group "FsManager" in active/standby mode are
                // told apart by stratum: the main one (IsMain true) gets 0 and the other gets 1.
                var stratum = _configurationHelper.GetAppSettings<bool>(IS_MAIN) ? 0 : 1;
                participantConfigurationBuilder.SetFailOverStratum(stratum);
                participantConfigurationBuilder.SetFailOverGroupName("FsManager");
                participantConfigurationBuilder.SetFailOverMode(DradeZa.Calvilia.Distributed.DataAndMessageBus.Model.FailoverFailbackMode.ActiveStandBy);
                participantConfigurationBuilder.SetParticipantType(ParticipantType.Standard);

                // The builder is registered with the handler before topics are added. Topics added
                // later go into this same builder, which is saved further down.
                handler.AddConfiguration(participantName, participantConfigurationBuilder);

                participantConfiguration.RemoteCommandChannelsList = new List<RemoteCommandChannelConfiguration> { tvCommandRemoteChannel, scbCommandRemoteChannel };
            }

            // State info topics
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Action), eventCode), typeof(Action).FullName, stdkAssemblyName, false));
            // Each topic is named from the contract type name and the event code, and its payload
            // type is given by full type name. Topics passed false are still configured but
            // disabled. A fourth argument of true sets SuppressReplication.
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Alert), eventCode), typeof(Alert).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Animal), eventCode), typeof(Animal).FullName, stdkAssemblyName, false));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(AnimalSpecification), eventCode), typeof(AnimalSpecification).FullName, stdkAssemblyName, false));
            // Binary is one of three real-time topics, with Performance and Time; it is configured
            // but disabled.
            participantConfigurationBuilder.AddTopicConfiguration(GetRealTimeTopicConfiguration(GetTopicName(nameof(Binary), eventCode), typeof(Binary).FullName, stdkAssemblyName, false));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Category), eventCode), typeof(Category).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(CategoryType), eventCode), typeof(CategoryType).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Country), eventCode), typeof(Country).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Cup), eventCode), typeof(Cup).FullName, stdkAssemblyName, false));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Equipment), eventCode), typeof(Equipment).FullName, stdkAssemblyName, false));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(FalseStart), eventCode), typeof(FalseStart).FullName, stdkAssemblyName, false));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Gender), eventCode), typeof(Gender).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Organization), eventCode), typeof(Organization).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Participant), eventCode), typeof(Participant).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(ParticipantRole), eventCode), typeof(ParticipantRole).FullName, stdkAssemblyName, true));
            // Performance is a real-time topic with replication suppressed. Its snapshot on the
            // next line is a state-information topic, also with replication suppressed.
            participantConfigurationBuilder.AddTopicConfiguration(GetRealTimeTopicConfiguration(GetTopicName(nameof(Performance), eventCode), typeof(Performance).FullName, stdkAssemblyName, true, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(PerformanceSnapshot), eventCode), typeof(PerformanceSnapshot).FullName, stdkAssemblyName, true, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Person), eventCode), typeof(Person).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(PlayByPlay), eventCode), typeof(PlayByPlay).FullName, stdkAssemblyName, false));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Progress), eventCode), typeof(Progress).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(RaceInfo), eventCode), typeof(RaceInfo).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Record), eventCode), typeof(Record).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(RecordCategory), eventCode), typeof(RecordCategory).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(RecordType), eventCode), typeof(RecordType).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Registration), eventCode), typeof(Registration).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(RegistrationRole), eventCode), typeof(RegistrationRole).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Rel_Organization_Organization), eventCode), typeof(Rel_Organization_Organization).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Rel_Person_Organization), eventCode), typeof(Rel_Person_Organization).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Rel_Participant_Participant), eventCode), typeof(Rel_Participant_Participant).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Rel_Record_Record), eventCode), typeof(Rel_Record_Record).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Rel_Record_RecordCategory), eventCode), typeof(Rel_Record_RecordCategory).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Rel_Result_Result), eventCode), typeof(Rel_Result_Result).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Rel_Sport_Sport), eventCode), typeof(Rel_Sport_Sport).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Rel_TournamentNode_Category), eventCode), typeof(Rel_TournamentNode_Category).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Rel_TournamentNode_Cup), eventCode), typeof(Rel_TournamentNode_Cup).FullName, stdkAssemblyName, false));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Rel_TournamentNode_Result), eventCode), typeof(Rel_TournamentNode_Result).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Rel_TournamentNode_Sport), eventCode), typeof(Rel_TournamentNode_Sport).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Rel_TournamentNode_TournamentNode), eventCode), typeof(Rel_TournamentNode_TournamentNode).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Rel_TournamentNode_VenueLocation), eventCode), typeof(Rel_TournamentNode_VenueLocation).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Rel_VenueLocation_VenueLocation), eventCode), typeof(Rel_VenueLocation_VenueLocation).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Result), eventCode), typeof(Result).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(SnowCondition), eventCode), typeof(SnowCondition).FullName, stdkAssemblyName, false));
            // nameof(Sport) gives "Sport", but the file's Sport alias points to the infrastructure
            // model. The payload type is therefore spelled out as the service-contract Sport.
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Sport), eventCode), typeof(DradeZa.Feed.ServiceContract.Sport).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(StartLight), eventCode), typeof(StartLight).FullName, stdkAssemblyName, false));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Statistic), eventCode), typeof(Statistic).FullName, stdkAssemblyName, false));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Team), eventCode), typeof(Team).FullName, stdkAssemblyName, true));
            // Time is the last real-time topic; like Performance it is enabled, but it keeps
            // replication.
            participantConfigurationBuilder.AddTopicConfiguration(GetRealTimeTopicConfiguration(GetTopicName(nameof(Time), eventCode), typeof(Time).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(TournamentNode), eventCode), typeof(TournamentNode).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(VenueLocation), eventCode), typeof(VenueLocation).FullName, stdkAssemblyName, true));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(WaterCondition), eventCode), typeof(WaterCondition).FullName, stdkAssemblyName, false));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(Weather), eventCode), typeof(Weather).FullName, stdkAssemblyName, false));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(WeatherCondition), eventCode), typeof(WeatherCondition).FullName, stdkAssemblyName, false));
            participantConfigurationBuilder.AddTopicConfiguration(GetStateInfoTopicConfiguration(GetTopicName(nameof(WindDirection), eventCode), typeof(WindDirection).FullName, stdkAssemblyName, false));

            // Both branches reach here with their topics added. An invalid configuration is not
            // saved.
            if (!participantConfigurationBuilder.IsValid())
            {
                // Test returns the error list, and only its first entry is logged before null is
                // returned.
                var errors = participantConfigurationBuilder.Test();
                _loggingManager.DefaultLoggingApplicationHandler.Error(errors.First());
                return null;
            }

            // The builder is saved only after validation passes, so a failed run leaves the stored
            // configuration unchanged.
            participantConfigurationBuilder.Save();

            // The configuration is read from the builder again, so the caller gets the saved
            // state.
            return participantConfigurationBuilder.GetParticipantConfiguration();
        }

        /// <summary>
        /// Pure construction with no I/O: the importer gets the same event context as the
        /// participant configuration, plus the caller's publisher manager and the default logging
        /// handler.
        /// </summary>
        public I_ImporterConfiguration CreateImporterConfiguration(IPublisherManager publisherManager, Environment environment, string eventCode, string tournament, int season)
        {
            var context = GetEventContext(environment, eventCode, tournament, season);

            var configuration = new DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Definitions.DalvatixImporterConfiguration()
            {
                EventContext = context,
                PublisherManager = publisherManager,
                LoggingApplicationHandler = _loggingManager.DefaultLoggingApplicationHandler
            };

            return configuration;
        }

        /// <summary>
        /// Sport and discipline always come from the class constants; only the staging, event,
        /// tournament and season vary per call.
        /// </summary>
        private static EventContext GetEventContext(Environment environment, string eventCode, string tournament, int season)
        {
            // The nested initializer sets Tournament and Season on the Event object returned by
            // the context's Event property, rather than replacing that object.
            return new EventContext(
                Staging.Parse(environment),
                Sport.Parse(SPORT),
                Discipline.Parse(DISCIPLINE),
                Event.Parse(eventCode)) { Event = { Tournament = tournament, Season = season } };
        }

        /// <summary>
        /// This differs from GetStateInfoTopicConfiguration only in the QoS profile and the coherent
        /// group, which real-time topics have none of. Both set MulticastGroup to -1 and take the
        /// assembly's full name as AssemblyString.
        /// </summary>
        private static TopicConfiguration GetRealTimeTopicConfiguration(string topicName, string transportTypeName, AssemblyName stfContract, bool enable = true, bool suppressReplication = false)
        {
            // Unless the caller passes other values, the topic is enabled and replication is not
            // suppressed.
            return new TopicConfiguration
            {
                Enabled = enable,
                MulticastGroup = -1,
                QosProfile = QosProfile.RealTime,
                TopicName = topicName,
                TransportTypeName = transportTypeName,
                AssemblyString = stfContract.FullName,
                SuppressReplication = suppressReplication
            };
        }

        /// <summary>
        /// Same fields as the real-time variant, but with the state-information QoS profile and the
        /// shared coherent group.
        /// </summary>
        private static TopicConfiguration GetStateInfoTopicConfiguration(string topicName, string transportTypeName, AssemblyName stfContract, bool enable = true, bool suppressReplication = false)
        {
            return new TopicConfiguration
            {
                Enabled = enable,
                MulticastGroup = -1,
                QosProfile = QosProfile.StateInformation,
                TopicName = topicName,
                TransportTypeName = transportTypeName,
                AssemblyString = stfContract.FullName,
                SuppressReplication = suppressReplication,
                // The bus wrapper publishes state information in bulks, which go out as coherent sets.
                CoherentGroupName = STATE_INFO_COHERENT_GROUP
            };
        }

        /// <summary>
        /// Builds the topic name from the event code, the discipline and the transport name, with
        /// every "Transport" substring removed.
        /// </summary>
        private static string GetTopicName(string transportName, string eventCode)
        {
            // For example, transport name "PersonTransport" with event code "E1" gives
            // "STF-E1-FSK-Person". A name without "Transport", such as "Time", stays as it is.
            return $"STF-{eventCode}-{DISCIPLINE}-{transportName.Replace("Transport", string.Empty)}";
        }

        #endregion

    }
}
