/*
 * Builds semicolon-separated node ids for a tournament hierarchy: tournament, season and
 * competition ids, enhanced ids from rsc34 codes, enhanced session codes and parent node ids. An
 * exception mapping is read from JSON in the constructor and again by Reload, preferring a local
 * file over an embedded resource. BuildParentTournamentNodeId and
 * CheckForEventUnitTreatmentException consult that mapping before their own rules. The enhanced-id
 * methods put a "tournament;season;competition;" prefix in front of partitions read from the rsc34
 * through RSCodesBuilder, giving the same nine-field shape that Fill produces.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.Models.Rsc;
using DradeZa.Feed.Services.Internal.RscCode;

namespace DradeZa.Feed.DataImport.ServiceContract.Builders
{
    public class TournamentNodeIdBuilder : ITournamentNodeIdBuilder
    {
        /// <summary>
        /// Exception mapping shared by BuildParentTournamentNodeId and
        /// CheckForEventUnitTreatmentException; it is replaced only by the constructor and Reload.
        /// </summary>
        private RscExceptions _rscException;


        public TournamentNodeIdBuilder()
        {
            // Loads the rsc exception file with first priority from the local
            // Resources folder and if that file doesn't exist it will use the embeded version
            // of the file.
            this._rscException = LookUpOverwriteMappingJson();
        }

        private RscExceptions LookUpOverwriteMappingJson()
        {
            // The relative path resolves against the process's current working directory, and when
            // the file exists it fully replaces the embedded copy.
            if (File.Exists(@".\Resources\RscMappingExceptionsWhiteList.json"))
            {
                return JsonConvert.DeserializeObject<RscExceptions>(
                    File.ReadAllText(@".\Resources\RscMappingExceptionsWhiteList.json"));
            }

            var resourceAssembly = typeof(TournamentNodeIdBuilder).Assembly;

            var resourceName = "DradeZa.Feed.Services.Resources.RscMappingExceptionsWhiteList.json";

            // GetManifestResourceStream returns null when the name does not match a manifest
            // resource, and the StreamReader constructor then throws, which fails construction of
            // the builder.
            using (var stream = resourceAssembly.GetManifestResourceStream(resourceName))
            using (StreamReader reader = new StreamReader(stream))
            {
                return JsonConvert.DeserializeObject<RscExceptions>(reader.ReadToEnd());
            }
        }

        /// <summary>
        /// Builds the parent tournament node id for the given group from an rsc34 code,
        /// using the relation exceptions of the exception file first.
        /// </summary>
        /// <param name="competitionCode">the competitionCode</param>
        /// <param name="group">the group</param>
        /// <param name="rsc34">the rsc34</param>
        /// <returns>The parent tournament node id, or null when the group can't be mapped</returns>
        public string BuildParentTournamentNodeId(string competitionCode, string group, string rsc34)
        {
            // For Sport and Discipline the parent is the part of competitionCode before the first
            // dash, so "ABC - XYZ" gives "ABC" and null gives "". This check runs before the
            // exception lookup, so exceptions never apply to these two groups.
            if (new[] { "Sport", "Discipline" }.Any(p => p.Equals(group, StringComparison.OrdinalIgnoreCase)))
            {
                return (competitionCode ?? string.Empty).Split('-')[0].Trim();
            }

            // An explicit relation exception for this rsc34 overrides every group rule below; a
            // null dictionary skips the lookup.
            if (_rscException.RelationExceptions?.ContainsKey(rsc34) == true)
            {
                return _rscException.RelationExceptions[rsc34];
            }

            // The groups below are matched case-insensitively, and a null group fails on the first
            // Equals. Each branch sets to null the partitions that the group's parent does not
            // carry, and the code is then read back. For example, Phase nulls Phase and EventUnit,
            // while Gender also nulls Gender and Event.
            var code = new RSCodesBuilder(rsc34);

            //EventUnit
            if (group.Equals("Venue", StringComparison.OrdinalIgnoreCase))
            {
                code.Get(RsCodePartition.EventUnit)
                    .Set(null);
            }

            else if (group.Equals("Draw", StringComparison.OrdinalIgnoreCase))
            {
                code.Get(RsCodePartition.Phase)
                    .Set(null);
                code.Get(RsCodePartition.EventUnit)
                    .Set(null);
            }

            else if (group.Equals("Session", StringComparison.OrdinalIgnoreCase))
            {
                code.Get(RsCodePartition.Phase)
                    .Set(null);
                code.Get(RsCodePartition.EventUnit)
                    .Set(null);
            }

            else if (group.Equals("Gender", StringComparison.OrdinalIgnoreCase))
            {
                code.Get(RsCodePartition.Gender)
                    .Set(null);
                code.Get(RsCodePartition.Event).Set(null);
                code.Get(RsCodePartition.Phase)
                    .Set(null);
                code.Get(RsCodePartition.EventUnit).Set(null);
            }

            else if (group.Equals("Event", StringComparison.OrdinalIgnoreCase))
            {
                code.Get(RsCodePartition.Event)
                    .Set(null);
                code.Get(RsCodePartition.Phase)
                    .Set(null);
                code.Get(RsCodePartition.EventUnit).Set(null);
            }

            //Phase
            else if (group.Equals("Phase", StringComparison.OrdinalIgnoreCase))
            {
                code.Get(RsCodePartition.Phase)
                    .Set(null);
                code.Get(RsCodePartition.EventUnit).Set(null);
            }

            //Unit
            else if (group.Equals("UNIT", StringComparison.OrdinalIgnoreCase))
            {
                code.Get(RsCodePartition.Unit)
                    .Set(null);
                code.Get(RsCodePartition.SubUnit)
                    .Set(null);
            }

            else if (group.Equals("SubUnit", StringComparison.OrdinalIgnoreCase))
            {
                // Unlike the other branches, SubUnit sets its partition to "00" instead of null.
                code.Get(RsCodePartition.SubUnit)
                    .Set("00");
            }

            //EventUnit
            else if ((group.Equals("Medals", StringComparison.OrdinalIgnoreCase))
                     || (group.Equals("Medal", StringComparison.OrdinalIgnoreCase)))
            {
                code.Get(RsCodePartition.EventUnit)
                    .Set(null);
            }

            // Not mappable
            else
            {
                // Any group name not listed above, such as an unknown value, returns null instead
                // of a code.
                return null;
            }

            // Get with no partition returns the whole code as rebuilt after the Set calls.
            return code.Get();
        }

        /// <summary>
        /// Do some check on the exception file
        /// </summary>
        /// <param name="rsc">The rsc34</param>
        /// <param name="group">The group</param>
        /// <returns>Corrected group in case there is an exception</returns>
        public string CheckForEventUnitTreatmentException(string rsc, string group)
        {
            // The "!= true" test covers both a missing dictionary and a missing key, and in either
            // case the given group is returned unchanged.
            if (_rscException.EventUnitGroupException?.ContainsKey(rsc) != true)
            {
                return group;
            }

            return _rscException.EventUnitGroupException[rsc];
        }

        /// <summary>
        /// <see cref="ITournamentNodeIdBuilder.ToEnhancedTournamentNodeId"/>
        /// </summary>
        public string ToEnhancedTournamentNodeId(string rsc34, IEvent @event, string suffix = null)
        {
            // Validation must happen before GetTournamentSeasonCompetition reads Tournament,
            // Season and CompetitionCode.
            @event.Validate();

            var tournamentSeasonCompetition = GetTournamentSeasonCompetition(@event);

            var codePrefix = GetCodePrefix(tournamentSeasonCompetition);

            return InternalToEnhancedTournamentNodeId(rsc34, codePrefix, suffix);
        }

        public string ToEnhancedTournamentNodeId(string rsc34, string eventCode, string suffix)
        {
            // This overload resolves tournament, season and competition from the event code
            // through the static mapping instead of from an IEvent, and does not validate anything
            // itself.
            var tournamentSeasonCompetition = StaticEventCodeMapping.GetTournamentSeasonCompetition(eventCode);

            var codePrefix = GetCodePrefix(tournamentSeasonCompetition);

            return InternalToEnhancedTournamentNodeId(rsc34, codePrefix, suffix);
        }

        /// <summary>
        /// Example: with prefix "T;S;C;", Discipline "AA", Gender "B", EventCategory "CC",
        /// EventModifier "--", Phase "1", Unit "02" and SubUnit "--", the result is
        /// "T;S;C;AA;B;CC;1;02;". With suffix "x" it becomes "T;S;C;AA;B;CC;1;02;;x".
        /// </summary>
        private string InternalToEnhancedTournamentNodeId(string rsc34, string codePrefix, string suffix = null)
        {
            //very verbose alternative, but also sure it will not break for not-overview records
            var rscCode = new RSCodesBuilder(rsc34);

            var sb = new System.Text.StringBuilder();
            // The prefix already ends in ";", so Discipline follows it directly.
            sb.Append(codePrefix);

            //Discipline
            var Discipline = rscCode.Get(RsCodePartition.Discipline)
                .Value.Trim('-');
            sb.Append(Discipline);
            sb.Append(";");

            //Gender
            var Gender = rscCode.Get(RsCodePartition.Gender)
                .Value.Trim('-');
            sb.Append(Gender);
            sb.Append(";");

            //EventCategory + EventModifier
            var EventCategory = rscCode.Get(RsCodePartition.EventCategory)
                .Value.Trim('-');
            var EventModifier = rscCode.Get(RsCodePartition.EventModifier)
                .Value.Trim('-');
            sb.Append(EventCategory);
            // The modifier joins the category with no separator, so both share one field. A
            // modifier that is only dashes trims to empty and is left out.
            if (!string.IsNullOrEmpty(EventModifier))
            {
                sb.Append(EventModifier);
            }

            sb.Append(";");

            //Phase
            var Phase = rscCode.Get(RsCodePartition.Phase)
                .Value.Trim('-');
            sb.Append(Phase);
            sb.Append(";");

            //Unit
            var Unit = rscCode.Get(RsCodePartition.Unit)
                .Value.Trim('-');
            sb.Append(Unit);
            sb.Append(";");

            //Subunit
            var subUnit = rscCode.Get(RsCodePartition.SubUnit)
                .Value.Trim('-');
            sb.Append(subUnit);


            // A tenth field is added only for a non-empty suffix, so null and "" both keep the
            // nine-field form.
            if (!string.IsNullOrEmpty(suffix))
            {
                sb.Append(";");
                sb.Append(suffix);
            }

            return sb.ToString();
        }

        public string ToEnhancedSessionCode(string sessionCode, IEvent @event)
        {
            // These checks throw before any building starts.
            EnsureThat.Ensure.That(@event, "event")
                .IsNotNull();
            EnsureThat.Ensure.That(sessionCode,
                    "sessionCode")
                .IsNotNullOrEmpty();
            EnsureThat.Ensure.That(sessionCode,
                    "sessionCode")
                .HasLengthBetween(3,
                    30);

            var sb = new System.Text.StringBuilder();
            var @event_tournamentCode = GetCodePrefix(GetTournamentSeasonCompetition(@event));
            sb.Append(@event_tournamentCode);

            // The minimum length of 3 checked above lets Substring take the first three
            // characters. For example, "ABC123" becomes prefix + "ABC;ABC123".
            var session_competitionCode = sessionCode.Substring(0,
                3);
            sb.Append(session_competitionCode);
            sb.Append(";");

            sb.Append(sessionCode);
            return sb.ToString();
        }

        public string GetTournamentId(IEvent @event)
        {
            EventExtensions.Validate(@event);
            // Fill keeps the nine-field shape of the enhanced ids, leaving season and competition
            // empty here.
            return Fill(@event.Tournament,
                "",
                "");
        }

        public string GetSeasonId(IEvent @event)
        {
            EventExtensions.Validate(@event);
            return Fill(@event.Tournament,
                @event.Season.ToString(),
                "");
        }

        public string GetCompetitionId(IEvent @event)
        {
            EventExtensions.Validate(@event);
            return Fill(@event.Tournament,
                @event.Season.ToString(),
                @event.CompetitionCode);
        }

        /// <summary>
        /// Rereads the mapping, so a local file that was added or edited since construction now
        /// takes precedence.
        /// </summary>
        internal void Reload()
        {
            _rscException = LookUpOverwriteMappingJson();
        }

        private static string Fill(string tournamentCode, string seasonCode, string competitionCode)
        {
            // After the three given values come six empty fields, nine fields in all.
            return $"{tournamentCode};{seasonCode};{competitionCode};;;;;;";
        }

        /// <summary>
        /// The trailing ";" lets callers append the next field directly.
        /// </summary>
        private static string GetCodePrefix(TournamentSeasonCompetition tournamentSeasonCompetition)
        {
            return $"{tournamentSeasonCompetition.TournamentCode};{tournamentSeasonCompetition.Season};{tournamentSeasonCompetition.CompetitionCode};";
        }

        private static TournamentSeasonCompetition GetTournamentSeasonCompetition(IEvent @event)
        {
            EventExtensions.Validate(@event);
            return new TournamentSeasonCompetition(@event.Tournament,
                @event.Season,
                @event.CompetitionCode);
        }
    }
}
