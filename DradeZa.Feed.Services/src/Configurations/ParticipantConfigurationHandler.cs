/*
 * Hands out builders over the participant configurations of one profile, held in a
 * ConfigurationHandler created for that profile, and writes changes back through it. Every builder
 * is made with the event context and this handler. A builder's configuration joins the stored set
 * only through AddConfiguration, and nothing reaches the configuration manager until Save. Names
 * are matched with the invariant culture, ignoring case, so "Alpha" and "ALPHA" count as one
 * participant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Configurations;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.ResultTypes;

namespace DradeZa.Feed.Services.Configurations
{
    /// <summary>
    /// The participant configurations of one profile, edited through configuration builders bound
    /// to the event context. Participant names are compared ignoring case.
    /// </summary>
    public class ParticipantConfigurationHandler : IParticipantConfigurationHandler
    {
        /// <summary>
        /// Profile name used when the constructor is given none; it is passed on to the
        /// ConfigurationHandler.
        /// </summary>
        public const string DEFAULT_PROFILE_NAME = "ParticipantConfigurations";

        private readonly IEventContext _eventContext;
        private readonly ConfigurationHandler _configurations;

        public ParticipantConfigurationHandler(ITsfConfigurationManager configurationManager, IEventContext eventContext, string profileName = DEFAULT_PROFILE_NAME)
        {
            Ensure.That(configurationManager, nameof(configurationManager)).IsNotNull();
            Ensure.That(eventContext, nameof(eventContext)).IsNotNull();

            _eventContext = eventContext;
            // All lookups, adds, removals and saves below go through this one
            // ConfigurationHandler, bound to the profile name.
            _configurations = new ConfigurationHandler(profileName, configurationManager);
        }

        /// <summary>
        /// Each call wraps every stored configuration in a fresh builder and returns a new list, so
        /// configurations added afterwards are not in a list already returned.
        /// </summary>
        public IReadOnlyList<IParticipantConfigurationBuilder> GetAllConfigurations() =>
            _configurations.Select(p => ParticipantConfigurationBuilder.From(p, _eventContext, this)).ToList();

        /// <summary>
        /// The builder of the stored configuration with this name, or null when there is none.
        /// </summary>
        public IParticipantConfigurationBuilder GetConfiguration(string participantName)
        {
            var configuration = Find(participantName);
            return configuration == null ? null : ParticipantConfigurationBuilder.From(configuration, _eventContext, this);
        }

        /// <summary>
        /// Unlike GetConfiguration, this does not look up any stored configuration for the name.
        /// </summary>
        public IParticipantConfigurationBuilder GetNewConfigurationBuilder(string participantName) =>
            ParticipantConfigurationBuilder.New(participantName, _eventContext, this);

        /// <summary>
        /// Wraps the given configuration whether or not it is one this handler holds.
        /// </summary>
        public IParticipantConfigurationBuilder GetNewConfigurationBuilder(ParticipantConfig participantConfig) =>
            ParticipantConfigurationBuilder.From(participantConfig, _eventContext, this);

        /// <summary>
        /// Stores the builder's configuration under the name; another configuration with the same
        /// name is an error. A new configuration gets its id here.
        /// </summary>
        public IResult AddConfiguration(string participantName, IParticipantConfigurationBuilder participantConfigurationBuilder)
        {
            Ensure.That(participantName, nameof(participantName)).IsNotNullOrWhiteSpace();
            Ensure.That(participantConfigurationBuilder, nameof(participantConfigurationBuilder)).IsNotNull();

            // The name check below compares object references, so a builder that came from
            // GetConfiguration may be added again under its own name.
            var configuration = participantConfigurationBuilder.GetParticipantConfiguration();
            var existing = Find(participantName);
            // Example: "Alpha" is stored; adding a builder from GetConfiguration("alpha") under
            // "ALPHA" finds the same object and passes, while a builder from
            // GetNewConfigurationBuilder("alpha") finds a different object and gets the error.
            if (existing != null && !ReferenceEquals(existing, configuration))
            {
                return new ErrorResult($"A configuration for participant {participantName} already exists.");
            }

            // The stored name takes the casing of the argument, so the "ALPHA" case above renames
            // the stored entry.
            configuration.ParticipantName = participantName;
            // An id that is already set is kept, so adding an existing configuration again does
            // not change its identity.
            if (string.IsNullOrEmpty(configuration.Id))
            {
                configuration.Id = Guid.NewGuid().ToString();
            }

            // A configuration that is already held was updated in place above and is not added a
            // second time.
            if (existing == null)
            {
                _configurations.Add(configuration);
            }

            return new SuccessResult();
        }

        public IResult DeleteConfiguration(IParticipantConfigurationBuilder participantConfigurationBuilder)
        {
            Ensure.That(participantConfigurationBuilder, nameof(participantConfigurationBuilder)).IsNotNull();

            // The outcome of Remove decides the result, so a builder whose configuration was never
            // added, or was already deleted, gets an error.
            return _configurations.Remove(participantConfigurationBuilder.GetParticipantConfiguration())
                ? new SuccessResult()
                : new ErrorResult("The configuration is not part of this handler.");
        }

        public IResult Save()
        {
            try
            {
                // Any exception from saving is turned into an ErrorResult that keeps only the
                // message; the exception itself does not leave this method.
                _configurations.Save();
                return new SuccessResult();
            }
            catch (Exception exception)
            {
                return new ErrorResult(exception.Message);
            }
        }

        /// <summary>
        /// Returns the first case-insensitive match, or null. A null name matches only a
        /// configuration whose name is also null.
        /// </summary>
        private ParticipantConfig Find(string participantName) =>
            _configurations.FirstOrDefault(p => string.Equals(p.ParticipantName, participantName, StringComparison.InvariantCultureIgnoreCase));
    }
}
