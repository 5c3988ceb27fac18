/*
 * Turns the per-segment result packages of one category into a single category result: a list of
 * segments, one participant per athlete merged across segments, each participant's per-segment
 * performances, and catalogs of persons and officials with duplicates removed. MapCategory drives
 * the work. It first sums each competitor's segment scores into a lookup, then walks the packages
 * in the order given, adding a segment, collecting officials, and creating or merging
 * participants. Every performance lines up its element, component and judge marks against one
 * scoring panel per segment: the referee and judges ordered by judge index. All lookups are local
 * to one MapCategory call, so separate calls share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Events.Segments;
using ServiceContracts.Lanrotro;
using ServiceContracts.Lanrotro.Enums;

namespace MelbeVex.RestApi.Helpers
{
	/// <summary>
	/// Translates internal per-segment athlete results into the client-facing
	/// segment-scoped result shape.
	/// </summary>
	public static class LanrotroCategoryResultMapper
	{
		/// <summary>Counts the participants of a category.</summary>
		public static int CountAthletes(LanrotroResultCategoryDto category) =>
			category?.Participants?.Count ?? 0;

		/// <summary>Counts the participants across every category in a package.</summary>
		public static int CountAthletes(LanrotroCompetitionResultsDto package) =>
			package?.Categories?.Sum(CountAthletes) ?? 0;

		/// <summary>
		/// Builds one category of the competition results file from its segment packages, in the
		/// given order. Each athlete becomes one participant, matched across segments by
		/// ResolveParticipantKey, with one performance per segment skated; the participant total is
		/// the competitor's sum over the segments.
		/// </summary>
		public static LanrotroResultCategoryDto MapCategory(
			Category category,
			IReadOnlyList<LanrotroSegmentResultPackageDto> segmentPackages)
		{
			// CategoryId becomes null unless the external id is positive, and Name is never null.
			var result = new LanrotroResultCategoryDto
			{
				CategoryId = category.ExternalCategoryId > 0 ? category.ExternalCategoryId : null,
				Gender = MapGender(category.Type),
				InternalId = category.Id,
				Name = category.Name ?? string.Empty
			};

			// Scores are totalled across all packages before the loop, so every participant gets
			// the same competitor total whether it was created in the first segment or merged
			// later. Each entry adds its SegmentScore, or its TotalScore when SegmentScore is
			// zero. Entries with a missing or zero CompetitorId are left out. For example, a short
			// segment of 70.50 and a free segment of 140.25 give 210.75.
			var cumulativeScoreByCompetitorId = segmentPackages
				.SelectMany(package => package.Athletes ?? Enumerable.Empty<LanrotroAthleteResultDto>())
				.Where(athlete => athlete.CompetitorId.GetValueOrDefault() != 0)
				.GroupBy(athlete => athlete.CompetitorId.GetValueOrDefault())
				.ToDictionary(group => group.Key, group => group.Sum(athlete => athlete.SegmentScore != 0m ? athlete.SegmentScore : athlete.TotalScore));
			// Keyed by ResolveParticipantKey, so one athlete's entries in several segments land on
			// a single participant.
			var participantsByKey = new Dictionary<int, LanrotroResultParticipantDto>();
			// Persons and officials are removed as duplicates across all segments by their
			// internal ids.
			var peopleByInternalId = new Dictionary<int, LanrotroPersonCatalogDto>();
			var officialsByInternalId = new Dictionary<int, LanrotroOfficialCatalogDto>();

			foreach (var segmentPackage in segmentPackages)
			{
				// A null officials list is treated as empty, so the segment gets no officials and
				// the panel is empty.
				var officials = segmentPackage.Officials ?? new List<LanrotroSegmentOfficialDto>();
				// Only referee and judge functions make up the panel, sorted by JudgeIndex.
				// OrderBy is stable, so equal indexes keep their input order. This order fixes the
				// position of every judge mark in this segment's elements and components.
				var judgingPanel = officials.Where(IsScoringOfficial).OrderBy(official => official.JudgeIndex).ToList();
				// Segments are added in package order, so the caller's ordering carries straight
				// into the output.
				result.Segments.Add(MapSegment(segmentPackage, officials));
				CollectOfficials(segmentPackage, officialsByInternalId);

				foreach (var athlete in segmentPackage.Athletes ?? Enumerable.Empty<LanrotroAthleteResultDto>())
				{
					var key = ResolveParticipantKey(athlete);
					if (participantsByKey.TryGetValue(key, out var participant))
					{
						// A participant seen again has its missing identity fields filled, and
						// keeps whichever status is more severe by IrmRank. For example, WD (2) in
						// one segment and DSQ (3) in the next leave DSQ.
						MergeParticipantIdentity(participant, athlete, cumulativeScoreByCompetitorId);
						participant.Score.Irm = CombineIrm(participant.Score.Irm, MapIrm(athlete.Status));
					}
					else
					{
						// A new participant goes into both the lookup and the result list, so
						// participants appear in the order they are first met.
						participant = MapParticipant(athlete, result.CategoryId, category.Id, cumulativeScoreByCompetitorId);
						participantsByKey[key] = participant;
						result.Participants.Add(participant);
					}

					// Persons are collected even for athletes who did not skate.
					CollectPerson(athlete, peopleByInternalId);
					// Athletes with no rank, score, elements or components get no performance, so
					// a participant can end up with zero performances.
					if (HasSkated(athlete))
						participant.Performances.Add(MapPerformance(athlete, segmentPackage, judgingPanel, category.Type));
				}
			}

			// The catalogs are filled only after every segment has been processed.
			result.Persons.AddRange(peopleByInternalId.Values);
			result.Officials.AddRange(officialsByInternalId.Values);
			return result;
		}

		/// <summary>
		/// Only Men and Ladies get a specific code. Every other category type maps to "X".
		/// </summary>
		public static string MapGender(Category.Types categoryType)
		{
			switch (categoryType)
			{
				case Category.Types.Men:
					return "M";
				case Category.Types.Ladies:
					return "F";
				default:
					return "X";
			}
		}

		/// <summary>
		/// Blank input and "A" give null, and the three codes pass through unchanged. Anything else
		/// is parsed case-insensitively as a PerformanceStatus, so "withdrawn" gives "WD". Unparsed
		/// values and other statuses give null.
		/// </summary>
		public static string MapIrm(string status)
		{
			if (string.IsNullOrWhiteSpace(status) || status == "A")
				return null;

			if (status == "WD" || status == "DSQ" || status == "DQB")
				return status;

			if (!Enum.TryParse(status, true, out PerformanceStatus parsed))
				return null;

			switch (parsed)
			{
				case PerformanceStatus.WithDrawn:
					return "WD";
				case PerformanceStatus.Disqualified:
					return "DSQ";
				case PerformanceStatus.DisqualifiedForUnsportsmanlike:
					return "DQB";
				default:
					return null;
			}
		}

		/// <summary>
		/// Function names are matched case-insensitively to short codes. Judges get their index
		/// appended, so index 3 gives "J3". An unknown function falls back to "J{index}" when the
		/// index is nonzero, otherwise "REF".
		/// </summary>
		public static string MapOfficialRole(string function, int judgeIndex)
		{
			if (string.Equals(function, "Referee", StringComparison.OrdinalIgnoreCase) ||
				string.Equals(function, "Referee", StringComparison.OrdinalIgnoreCase))
				return "REF";
			if (string.Equals(function, "Judge", StringComparison.OrdinalIgnoreCase) ||
				string.Equals(function, "Judge", StringComparison.OrdinalIgnoreCase))
				return $"J{judgeIndex}";
			if (string.Equals(function, "TechnicalController", StringComparison.OrdinalIgnoreCase))
				return "TC";
			if (string.Equals(function, "TechnicalSpecialist", StringComparison.OrdinalIgnoreCase))
				return "TS";
			if (string.Equals(function, "AssistantTechnicalSpecialist", StringComparison.OrdinalIgnoreCase))
				return "ATS";
			if (string.Equals(function, "DataOperator", StringComparison.OrdinalIgnoreCase))
				return "DO";
			if (string.Equals(function, "ReplayOperator", StringComparison.OrdinalIgnoreCase))
				return "RO";

			return judgeIndex != 0 ? $"J{judgeIndex}" : "REF";
		}

		/// <summary>
		/// Only a positive integer survives. For example, "12" gives 12, while "0", "-4", "abc" and
		/// null give null.
		/// </summary>
		public static int? ResolveExternalSegmentId(string externalId)
		{
			return int.TryParse(externalId, out var id) && id > 0
				? id
				: null;
		}

		/// <summary>
		/// The first entry for an internal id wins, and later calls with the same id are ignored
		/// even if they carry more data. A non-positive external id is stored as a null PersonId.
		/// </summary>
		private static void AddPerson(
			IDictionary<int, LanrotroPersonCatalogDto> peopleByInternalId,
			int internalId,
			int externalId,
			string firstName,
			string lastName)
		{
			if (peopleByInternalId.ContainsKey(internalId))
				return;

			peopleByInternalId[internalId] = new LanrotroPersonCatalogDto
			{
				InternalId = internalId,
				PersonId = externalId > 0 ? externalId : (int?)null,
				FirstName = firstName ?? string.Empty,
				LastName = lastName ?? string.Empty
			};
		}

		/// <summary>
		/// Gives exactly one mark per panel member, in panel order, whatever number of judge scores
		/// exist. Each judge's score is found by JudgeIndex. A blank key, a missing judge score or
		/// a missing component all give 0.
		/// </summary>
		private static List<LanrotroOfficialMarkDto> AlignComponentMarks(
			IReadOnlyList<LanrotroSegmentOfficialDto> judgingPanel,
			IReadOnlyList<LanrotroJudgeScoreDto> judgeScores,
			string componentKey)
		{
			var judgeScoreByIndex = IndexJudgeScores(judgeScores);
			var marks = new List<LanrotroOfficialMarkDto>(judgingPanel.Count);

			foreach (var judge in judgingPanel)
			{
				var score = 0m;
				if (!string.IsNullOrWhiteSpace(componentKey) &&
					judgeScoreByIndex.TryGetValue(judge.JudgeIndex, out var judgeScore) &&
					judgeScore.SkatingComponents != null &&
					judgeScore.SkatingComponents.TryGetValue(componentKey, out var judgeValue))
				{
					score = judgeValue;
				}

				marks.Add(new LanrotroOfficialMarkDto
				{
					PersonId = ResolveOfficialPersonId(judge),
					Score = score
				});
			}

			return marks;
		}

		/// <summary>
		/// The GOE list is read by position using JudgeIndex, so judge index 2 reads element 2. A
		/// null list, an index out of range or a null entry gives a 0 mark.
		/// </summary>
		private static List<LanrotroOfficialMarkDto> AlignJudgeGoes(
			IReadOnlyList<LanrotroSegmentOfficialDto> judgingPanel,
			IReadOnlyList<int?> judgeGoes)
		{
			var marks = new List<LanrotroOfficialMarkDto>(judgingPanel.Count);

			foreach (var judge in judgingPanel)
			{
				var score = 0m;
				if (judgeGoes != null &&
					judge.JudgeIndex >= 0 &&
					judge.JudgeIndex < judgeGoes.Count &&
					judgeGoes[judge.JudgeIndex].HasValue)
				{
					score = judgeGoes[judge.JudgeIndex].Value;
				}

				marks.Add(new LanrotroOfficialMarkDto
				{
					PersonId = ResolveOfficialPersonId(judge),
					Score = score
				});
			}

			return marks;
		}

		/// <summary>
		/// Starts from the segment score, with TotalScore as the fallback. That value is then
		/// replaced by the competitor's summed total when one exists and is nonzero, so athletes
		/// without a competitor id keep their own segment score.
		/// </summary>
		private static LanrotroSkaterScoreDto BuildScore(
			LanrotroAthleteResultDto athlete,
			IReadOnlyDictionary<int, decimal> cumulativeScoreByCompetitorId,
			string irm)
		{
			var totalScore = athlete.SegmentScore != 0m
				? athlete.SegmentScore
				: athlete.TotalScore;
			if (athlete.CompetitorId.GetValueOrDefault() != 0 &&
				cumulativeScoreByCompetitorId.TryGetValue(athlete.CompetitorId.GetValueOrDefault(), out var cumulative) &&
				cumulative != 0m)
			{
				totalScore = cumulative;
			}

			return new LanrotroSkaterScoreDto
			{
				Rank = athlete.Rank,
				TotalScore = totalScore,
				Irm = irm
			};
		}

		/// <summary>
		/// Officials are keyed by OfficialRef across segments. An existing entry gains a person id
		/// only if it had none, adds a new role code after a comma, for example "REF, J2", and adds
		/// an official type not yet listed. Names are taken only from the first segment that shows
		/// the official.
		/// </summary>
		private static void CollectOfficials(
			LanrotroSegmentResultPackageDto segmentPackage,
			IDictionary<int, LanrotroOfficialCatalogDto> officialsByInternalId)
		{
			foreach (var official in segmentPackage.Officials ?? Enumerable.Empty<LanrotroSegmentOfficialDto>())
			{
				var officialRef = OfficialRef(official);
				var role = MapOfficialRole(official.Function, official.JudgeIndex);
				var officialType = MapOfficialType(official.Function);
				var personId = ResolveOfficialPersonId(official);
				var (firstName, lastName) = SplitOfficialName(official);

				if (officialsByInternalId.TryGetValue(officialRef, out var existing))
				{
					if (!existing.PersonId.HasValue && personId.HasValue)
						existing.PersonId = personId;
					// A role is appended only when a case-insensitive substring search does not
					// find it in the existing role text.
					if (!string.IsNullOrWhiteSpace(role) &&
						(string.IsNullOrWhiteSpace(existing.Role) ||
							existing.Role.IndexOf(role, StringComparison.OrdinalIgnoreCase) < 0))
					{
						existing.Role = string.IsNullOrWhiteSpace(existing.Role)
							? role
							: existing.Role + ", " + role;
					}
					if (officialType.HasValue && !existing.OfficialType.Contains(officialType.Value))
						existing.OfficialType.Add(officialType.Value);
				}
				else
				{
					var catalogEntry = new LanrotroOfficialCatalogDto
					{
						InternalId = officialRef,
						PersonId = personId,
						FirstName = firstName,
						LastName = lastName,
						Role = role
					};
					if (officialType.HasValue)
						catalogEntry.OfficialType.Add(officialType.Value);
					officialsByInternalId[officialRef] = catalogEntry;
				}
			}
		}

		/// <summary>
		/// Members with a nonzero InternalId are each added as a person. When any such member
		/// exists, the athlete's own person fields are ignored. Otherwise the athlete's own person
		/// is added, but only when its internal id is nonzero.
		/// </summary>
		private static void CollectPerson(
			LanrotroAthleteResultDto athlete,
			IDictionary<int, LanrotroPersonCatalogDto> peopleByInternalId)
		{
			var members = (athlete.Members ?? Enumerable.Empty<LanrotroAthleteMemberDto>())
				.Where(m => m.InternalId != 0)
				.ToList();

			if (members.Count > 0)
			{
				foreach (var member in members)
				{
					var (firstName, lastName) = SplitPersonName(member.FirstName, member.LastName, member.Name);
					AddPerson(peopleByInternalId, member.InternalId, member.ExternalId, firstName, lastName);
				}
				return;
			}

			if ((athlete.PersonInternalId ?? 0) != 0)
			{
				var (firstName, lastName) = SplitPersonName(athlete.FirstName, athlete.LastName, athlete.Name);
				AddPerson(
					peopleByInternalId,
					athlete.PersonInternalId.GetValueOrDefault(),
					athlete.PersonExternalId.GetValueOrDefault(),
					firstName,
					lastName);
			}
		}

		/// <summary>
		/// The status with the higher IrmRank wins, and ties keep the existing value.
		/// </summary>
		private static string CombineIrm(string existing, string incoming)
		{
			return IrmRank(incoming) > IrmRank(existing) ? incoming : existing;
		}

		/// <summary>
		/// Tries DeductionType first, then MajorityDeductionType, each time asking EnumUtils for a
		/// description specific to the category type. If neither gives text, the raw type name is
		/// returned, or an empty string for null.
		/// </summary>
		private static string DeductionDisplayName(
			string typeName,
			Category.Types categoryType)
		{
			if (Enum.TryParse(typeName, true, out DeductionType deductionType))
			{
				var description = EnumUtils.GetDescription(deductionType, categoryType);
				if (!string.IsNullOrWhiteSpace(description))
					return description;
			}
			if (Enum.TryParse(typeName, true, out MajorityDeductionType majorityType))
			{
				var description = EnumUtils.GetDescription(majorityType, categoryType);
				if (!string.IsNullOrWhiteSpace(description))
					return description;
			}
			return typeName ?? string.Empty;
		}

		/// <summary>
		/// Any one of a nonzero rank, a nonzero segment score, at least one element or at least one
		/// component counts as having skated.
		/// </summary>
		private static bool HasSkated(LanrotroAthleteResultDto athlete)
		{
			return athlete.Rank != 0 ||
				athlete.SegmentScore != 0m ||
				(athlete.ExecutedElements?.Count ?? 0) > 0 ||
				(athlete.ProgramComponents?.Count ?? 0) > 0;
		}

		/// <summary>
		/// When several scores share a JudgeIndex, the last one in the list is kept.
		/// </summary>
		private static Dictionary<int, LanrotroJudgeScoreDto> IndexJudgeScores(
			IReadOnlyList<LanrotroJudgeScoreDto> judgeScores)
		{
			return (judgeScores ?? Array.Empty<LanrotroJudgeScoreDto>())
				.GroupBy(j => j.JudgeIndex)
				.ToDictionary(g => g.Key, g => g.Last());
		}

		/// <summary>
		/// Severity order is DQB 4, DSQ 3, WD 2, A 1. Null and any other value rank 0, so any known
		/// code replaces them.
		/// </summary>
		private static int IrmRank(string status)
		{
			switch (status)
			{
				case "DQB":
					return 4;
				case "DSQ":
					return 3;
				case "WD":
					return 2;
				case "A":
					return 1;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Panel membership is decided only by function name, compared case-insensitively.
		/// </summary>
		private static bool IsScoringOfficial(LanrotroSegmentOfficialDto official)
		{
			return string.Equals(official.Function, "Referee", StringComparison.OrdinalIgnoreCase) ||
				string.Equals(official.Function, "Judge", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// With criteria, the output follows criterion order, and each criterion is keyed by its
		/// Key or, failing that, its Name. Without criteria, the athlete's own component scores are
		/// used instead, sorted by key.
		/// </summary>
		private static List<LanrotroProgramComponentResultDto> MapComponents(
			LanrotroAthleteResultDto athlete,
			LanrotroSegmentResultPackageDto segmentPackage,
			IReadOnlyList<LanrotroSegmentOfficialDto> judgingPanel)
		{
			var results = new List<LanrotroProgramComponentResultDto>();
			var componentScores = athlete.ProgramComponents ?? new Dictionary<string, decimal>();
			var factoredScores = athlete.FactoredProgramComponents ?? new Dictionary<string, decimal>();
			var criteria = segmentPackage.ComponentCriteria ?? new List<LanrotroComponentCriterionDto>();

			if (criteria.Count > 0)
			{
				foreach (var criterion in criteria)
				{
					var componentKey = !string.IsNullOrWhiteSpace(criterion.Key)
						? criterion.Key
						: criterion.Name;
					// A missing component leaves componentScore at 0 and marks hasScore false.
					var hasScore = componentScores.TryGetValue(componentKey ?? string.Empty, out var componentScore);
					var judgeMarks = AlignComponentMarks(judgingPanel, athlete.JudgeScores, componentKey);

					// A criterion is skipped only when the athlete has no score for it and every
					// judge mark is zero. All returns true on an empty panel, so with no panel
					// only a present score keeps the component.
					if (!hasScore && judgeMarks.All(mark => mark.Score == 0m))
						continue;

					var componentId = ResolveComponentId(criterion);
					results.Add(new LanrotroProgramComponentResultDto
					{
						ComponentRef = componentId,
						Name = criterion.Name ?? componentKey ?? string.Empty,
						ShortName = criterion.ShortName ?? string.Empty,
						MapIndex = string.IsNullOrWhiteSpace(criterion.MapIndex) ? null : criterion.MapIndex,
						Type = ToComponentType(componentId),
						Factor = criterion.Factor,
						Score = componentScore,
						FactoredScore = factoredScores.TryGetValue(componentKey ?? string.Empty, out var factored)
							? factored
							: 0m,
						JudgeScores = judgeMarks
					});
				}
				return results;
			}

			// In this fallback the component id is parsed case-sensitively from the key, with 0
			// when unknown. Factor is fixed at 1 and no factored score is set.
			foreach (var kvp in componentScores.OrderBy(c => c.Key, StringComparer.Ordinal))
			{
				var componentId = Enum.TryParse<SkatingComponent>(kvp.Key, false, out var componentEnum)
					? (int)componentEnum
					: 0;
				results.Add(new LanrotroProgramComponentResultDto
				{
					ComponentRef = componentId,
					Name = kvp.Key,
					Type = ToComponentType(componentId),
					Factor = 1m,
					Score = kvp.Value,
					JudgeScores = AlignComponentMarks(judgingPanel, athlete.JudgeScores, kvp.Key)
				});
			}

			return results;
		}

		/// <summary>
		/// Parsing ignores case. An unmatched name and the None value both give null.
		/// </summary>
		private static OfficialTypeEnum? MapOfficialType(string function)
		{
			return Enum.TryParse<OfficialTypeEnum>(function, true, out var parsedType) &&
				parsedType != OfficialTypeEnum.None
				? parsedType
				: (OfficialTypeEnum?)null;
		}

		/// <summary>
		/// Every external or internal id that is zero or negative is stored as null, and text
		/// fields default to empty strings.
		/// </summary>
		private static LanrotroResultParticipantDto MapParticipant(
			LanrotroAthleteResultDto athlete,
			int? categoryId,
			int internalCategoryId,
			IReadOnlyDictionary<int, decimal> cumulativeScoreByCompetitorId)
		{
			return new LanrotroResultParticipantDto
			{
				CategoryId = categoryId.HasValue && categoryId.Value > 0 ? categoryId : null,
				InternalCategoryId = internalCategoryId,
				InternalCompetitorId = athlete.CompetitorId,
				InternalPersonId = athlete.PersonInternalId.HasValue && athlete.PersonInternalId.Value > 0
					? athlete.PersonInternalId
					: null,
				PersonId = athlete.PersonExternalId.HasValue && athlete.PersonExternalId.Value > 0
					? athlete.PersonExternalId
					: null,
				RegisteredPartnerPersonId = athlete.PartnerExternalId.HasValue && athlete.PartnerExternalId.Value > 0
					? athlete.PartnerExternalId
					: null,
				TeamId = athlete.TeamExternalId.HasValue && athlete.TeamExternalId.Value > 0
					? athlete.TeamExternalId
					: null,
				ParticipantName = athlete.Name ?? string.Empty,
				Nationality = athlete.Noc ?? string.Empty,
				ClubName = athlete.ClubName ?? string.Empty,
				Score = BuildScore(athlete, cumulativeScoreByCompetitorId, MapIrm(athlete.Status))
			};
		}

		private static LanrotroResultPerformanceDto MapPerformance(
			LanrotroAthleteResultDto athlete,
			LanrotroSegmentResultPackageDto segmentPackage,
			IReadOnlyList<LanrotroSegmentOfficialDto> judgingPanel,
			Category.Types categoryType)
		{
			// The same fallback as BuildScore but without the summed total, so TotalPoints stays a
			// per-segment figure.
			var totalPoints = athlete.SegmentScore != 0m
				? athlete.SegmentScore
				: athlete.TotalScore;
			var performance = new LanrotroResultPerformanceDto
			{
				SegmentId = ResolveExternalSegmentId(segmentPackage.ExternalSegmentId),
				InternalSegmentId = segmentPackage.InternalSegmentId,
				StartNumber = athlete.StartNumber != 0
					? athlete.StartNumber
					: (int?)null,
				Rank = athlete.Rank,
				Irm = MapIrm(athlete.Status),
				TotalPoints = totalPoints,
				Bonus = athlete.ExecutedProgram?.Bonus ?? 0m,
				VarietyBonus = athlete.ExecutedProgram?.VarietyBonus ?? 0m,
				TechnicalElementScore = athlete.TechnicalElementsScore,
				ProgramComponentScore = athlete.ProgramComponentScore,
				TotalDeductions = athlete.TotalDeduction
			};

			// Each element's judge marks are aligned to the segment's panel, just as component
			// marks are.
			foreach (var element in athlete.ExecutedElements ?? Enumerable.Empty<LanrotroElementResultDto>())
			{
				performance.Elements.Add(new LanrotroTechnicalElementResultDto
				{
					Name = element.ElementName ?? string.Empty,
					Info = string.IsNullOrWhiteSpace(element.Info) ? null : element.Info,
					BaseValue = element.BaseValue,
					BaseValueWithBonus = element.BaseValueWithBonus,
					IsSecondHalf = element.IsSecondHalf,
					FallIn = element.FallIn,
					Goe = element.TrimmedMeanGoe,
					Bonus = element.Bonus,
					Score = element.ElementScore,
					JudgeScores = AlignJudgeGoes(judgingPanel, element.JudgeGoes)
				});
			}

			performance.Components.AddRange(
				MapComponents(athlete, segmentPackage, judgingPanel));

			foreach (var deduction in athlete.Deductions ??
				Enumerable.Empty<LanrotroResultSegmentDeductionDto>())
			{
				// Deductions with a zero amount are dropped entirely.
				if (deduction.Amount == 0m)
					continue;

				var typeName = deduction.DeductionType;
				// When no type name is given, one is derived from DeductionId, but only if that id
				// is a defined DeductionType value. Otherwise the blank name is passed on as it
				// is.
				if (string.IsNullOrWhiteSpace(typeName) &&
					Enum.IsDefined(typeof(DeductionType), deduction.DeductionId))
				{
					typeName = ((DeductionType)deduction.DeductionId).ToString();
				}

				performance.Deductions.Add(new LanrotroSegmentDeductionResultDto
				{
					Name = DeductionDisplayName(typeName, categoryType),
					Value = deduction.Amount,
					Type = typeName,
					FallIn = deduction.FallIn,
					FallOut = deduction.FallOut,
					JudgeScores = deduction.JudgeScores
				});
			}

			return performance;
		}

		/// <summary>
		/// Copies segment metadata and rebuilds each criterion with a resolved Id. Every official
		/// is listed, not just the scoring panel.
		/// </summary>
		private static LanrotroResultSegmentDto MapSegment(
			LanrotroSegmentResultPackageDto segmentPackage,
			IReadOnlyList<LanrotroSegmentOfficialDto> officials)
		{
			var segment = new LanrotroResultSegmentDto
			{
				SegmentId = ResolveExternalSegmentId(segmentPackage.ExternalSegmentId),
				InternalId = segmentPackage.InternalSegmentId,
				Name = segmentPackage.SegmentName ?? string.Empty,
				ShortName = segmentPackage.ShortName ?? string.Empty,
				Order = segmentPackage.SortOrder,
				StartTime = segmentPackage.StartTime,
				ScheduleStatus = segmentPackage.ScheduleStatus,
				ResultStatus = segmentPackage.ResultStatus,
				VerificationType = segmentPackage.VerificationType,
				VerificationRuleName = segmentPackage.VerificationRuleName,
				IceRinkId = segmentPackage.IceRinkId,
				PerformanceTime = segmentPackage.PerformanceTime,
				StartSecondHalf = segmentPackage.StartSecondHalf,
				ComponentCriteria = (segmentPackage.ComponentCriteria ?? new List<LanrotroComponentCriterionDto>())
					.Select(criterion =>
					{
						var id = ResolveComponentId(criterion);
						// An explicit criterion Type is kept, and only a null Type is derived from
						// the resolved id.
						return new LanrotroComponentCriterionDto
						{
							Id = id,
							Name = criterion.Name,
							ShortName = criterion.ShortName,
							Factor = criterion.Factor,
							MapIndex = criterion.MapIndex,
							Type = criterion.Type ?? ToComponentType(id),
							Key = criterion.Key
						};
					})
					.ToList()
			};

			foreach (var official in officials)
			{
				var (firstName, lastName) = SplitOfficialName(official);
				segment.Officials.Add(new LanrotroResultOfficialDto
				{
					PersonId = ResolveOfficialPersonId(official),
					InternalId = OfficialRef(official),
					FirstName = firstName,
					LastName = lastName,
					Role = MapOfficialRole(official.Function, official.JudgeIndex),
					OfficialType = MapOfficialType(official.Function)
				});
			}

			return segment;
		}

		/// <summary>
		/// The ??= assignments fill only null fields, so the first non-null value seen for each id
		/// wins. Name and Nationality are never updated after creation, and the club name is filled
		/// only while it is blank.
		/// </summary>
		private static void MergeParticipantIdentity(
			LanrotroResultParticipantDto participant,
			LanrotroAthleteResultDto athlete,
			IReadOnlyDictionary<int, decimal> cumulativeScoreByCompetitorId)
		{
			participant.PersonId ??= athlete.PersonExternalId.HasValue && athlete.PersonExternalId.Value > 0
				? athlete.PersonExternalId
				: null;
			participant.RegisteredPartnerPersonId ??= athlete.PartnerExternalId.HasValue && athlete.PartnerExternalId.Value > 0
				? athlete.PartnerExternalId
				: null;
			participant.TeamId ??= athlete.TeamExternalId.HasValue && athlete.TeamExternalId.Value > 0
				? athlete.TeamExternalId
				: null;
			participant.InternalPersonId ??= athlete.PersonInternalId.HasValue && athlete.PersonInternalId.Value > 0
				? athlete.PersonInternalId
				: null;
			participant.InternalCompetitorId ??= athlete.CompetitorId;

			if (string.IsNullOrWhiteSpace(participant.ClubName) &&
				!string.IsNullOrWhiteSpace(athlete.ClubName))
			{
				participant.ClubName = athlete.ClubName;
			}

			// The score total is overwritten with the competitor's sum. Because that sum covers
			// all segments, every merge writes the same value.
			if (participant.Score != null &&
				athlete.CompetitorId.GetValueOrDefault() != 0 &&
				cumulativeScoreByCompetitorId.TryGetValue(athlete.CompetitorId.GetValueOrDefault(), out var cumulative))
			{
				participant.Score.TotalScore = cumulative;
			}
		}

		/// <summary>
		/// A zero InternalId falls back to JudgeIndex as the official's key.
		/// </summary>
		private static int OfficialRef(LanrotroSegmentOfficialDto official)
		{
			return official.InternalId != 0
				? official.InternalId
				: official.JudgeIndex;
		}

		/// <summary>
		/// An explicit Id wins. Next comes a case-sensitive parse of Key as a SkatingComponent, and
		/// 0 otherwise, including for a null criterion.
		/// </summary>
		private static int ResolveComponentId(LanrotroComponentCriterionDto criterion)
		{
			if (criterion == null)
				return 0;
			if (criterion.Id != 0)
				return criterion.Id;
			return !string.IsNullOrWhiteSpace(criterion.Key) &&
				Enum.TryParse<SkatingComponent>(criterion.Key, false, out var componentEnum)
					? (int)componentEnum
					: 0;
		}

		private static int? ResolveOfficialPersonId(LanrotroSegmentOfficialDto official)
		{
			return official.ExternalId > 0 ? official.ExternalId : (int?)null;
		}

		/// <summary>
		/// The key is the first nonzero value among CompetitorId, then PersonInternalId, then
		/// PersonExternalId. StartNumber is the last resort.
		/// </summary>
		private static int ResolveParticipantKey(LanrotroAthleteResultDto athlete)
		{
			if (athlete.CompetitorId.HasValue && athlete.CompetitorId.Value != 0)
				return athlete.CompetitorId.Value;
			if (athlete.PersonInternalId.HasValue && athlete.PersonInternalId.Value != 0)
				return athlete.PersonInternalId.Value;
			if (athlete.PersonExternalId.HasValue && athlete.PersonExternalId.Value != 0)
				return athlete.PersonExternalId.Value;

			return athlete.StartNumber;
		}

		private static (string firstName, string lastName) SplitOfficialName(LanrotroSegmentOfficialDto official)
		{
			return SplitPersonName(official.FirstName, official.LastName, official.Name);
		}

		/// <summary>
		/// When either first or last name is non-blank, both are returned as given, with nulls
		/// turned into empty strings. Otherwise the display name is split, with the part before the
		/// first comma or space taken as the last name.
		/// </summary>
		private static (string firstName, string lastName) SplitPersonName(
			string firstName,
			string lastName,
			string displayName)
		{
			if (!string.IsNullOrWhiteSpace(firstName) || !string.IsNullOrWhiteSpace(lastName))
				return (firstName ?? string.Empty, lastName ?? string.Empty);

			var name = displayName?.Trim() ?? string.Empty;
			if (name.Length == 0)
				return (string.Empty, string.Empty);

			// Names are expected as "LAST, First" or "LAST First".
			var comma = name.IndexOf(',');
			// For example, "LAST, First" gives first "First" and last "LAST".
			if (comma >= 0)
			{
				return (
					name.Substring(comma + 1).Trim(),
					name.Substring(0, comma).Trim()
				);
			}

			var space = name.IndexOf(' ');
			// A single word with no comma or space is treated wholly as the last name.
			if (space < 0)
				return (string.Empty, name);

			// Only the first space splits, so "AB CD EF" gives first "CD EF" and last "AB".
			return (
				name.Substring(space + 1).Trim(),
				name.Substring(0, space).Trim()
			);
		}

		/// <summary>
		/// The component id is cast to the type enum only when it equals a defined value, and gives
		/// null otherwise.
		/// </summary>
		private static SkatingComponentTypeEnum? ToComponentType(int componentId)
		{
			return Enum.IsDefined(typeof(SkatingComponentTypeEnum), componentId)
				? (SkatingComponentTypeEnum)componentId
				: (SkatingComponentTypeEnum?)null;
		}
	}
}
