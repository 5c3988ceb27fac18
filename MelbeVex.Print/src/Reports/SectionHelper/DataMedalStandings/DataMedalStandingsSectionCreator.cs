/*
 * Builds the rows of the medal standings print table, one per nation plus a closing total row.
 * CreateDataMedalStandings asks MedalStandingsCalc for per-nation tallies and finds or creates a
 * row for each nation by NOC code. It copies category, mixed, team and total counts into string
 * columns, marks shared total ranks with "=", sorts the rows and appends a sum row. Counts are
 * held as strings in which zero is blank, so MedalCount turns them back into numbers for sorting
 * and summing. Both properties must be set before the public method is called; the legend cache is
 * cleared on every call.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Calculation.Calculator.MedalStandings;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.Legend;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataMedalStandings
{
	[OrisCode(PrintTable.Seite30, PrintTable.Seite31)]
	public class DataMedalStandingsSectionCreator : IDataMedalStandingsSectionCreator
	{
		/// <summary>
		/// Only its CompetitionSetting is used, as the input to the medal calculation.
		/// </summary>
		private readonly CompetitionEvent _competition;

		/// <summary>
		/// Collects legend entries for the printed page; it must be set before
		/// CreateDataMedalStandings, which calls Clear on it without a null check.
		/// </summary>
		public ILegendTypeCache LegendTypeCache { get; set; }
		public IMedalStandingsCalc MedalStandingsCalc { get; set; }


		public DataMedalStandingsSectionCreator(CompetitionEvent competitionEvent)
		{
			_competition = competitionEvent;
		}

		#region Public Functions

		public IList<dataMedStand> CreateDataMedalStandings()
		{
			var resultList = new List<dataMedStand>();

			// Clearing first means the legend holds only the equal-sign entries added by this run.
			LegendTypeCache.Clear();

			var overAllMedalsList = MedalStandingsCalc.CalculateMedalStandings(_competition.CompetitionSetting);
			foreach (var overAllMedals in overAllMedalsList)
			{
				// Returns the row for this nation, so a second tally for the same NOC updates the
				// existing row instead of adding one.
				var dataMedalStandingsRow = FillCategoryMedalsDataMedalStandingsSection(resultList, overAllMedals);
				FillMixedMedalsDataMedalStandingsSection(dataMedalStandingsRow, overAllMedals.MixedMedals);
				FillTeamMedalsDataMedalStandingsSection(dataMedalStandingsRow, overAllMedals.TeamMedals);
				FillTotalMedalsDataMedalStandingsSection(dataMedalStandingsRow, overAllMedals.TotalMedals);
			}

			// Runs before the total row is appended, so only nation rows are checked for shared
			// total ranks.
			GetRankByTotal(resultList);

			// Sorting parses the strings, because comparing them as text would put "10" before "9"
			// and blanks would not count as zero. Example: TotG "3", "" and "10" become 3, 0 and
			// 10, giving the order 10, 3, blank. Ties on gold, silver and bronze fall back to
			// NOC_Sort ascending.
			resultList = resultList.OrderByDescending(x => MedalCount(x.TotG)).ThenByDescending(x => MedalCount(x.TotS)).ThenByDescending(x => MedalCount(x.TotB)).ThenBy(x => x.NOC_Sort).ToList();

			// The total row goes last and is summed from the nation rows only.
			resultList.Add(GetTotalRow(resultList));

			return resultList;
		}

		#endregion Public Functions

		#region Private Functions

		#region CreateDataMedalStandingsSection

		/// <summary>
		/// A null nation yields a row whose Nation, NOC and NOC_Sort are all null.
		/// </summary>
		private static dataMedStand CreateDataMedalStandings(Nation nation)
		{
			var dataMedalStandingsRow = new dataMedStand
			{
				Nation = nation?.LongName,
				NOC = nation?.NocCode,
				NOC_Sort = nation?.SortCode
			};
			return dataMedalStandingsRow;
		}

		#endregion CreateDataMedalStandingsSection

		#region FillDataMedalStandingsSection

		#region CategoryMedals

		/// <summary>
		/// Category types other than the four listed are skipped, so their columns stay null and
		/// print blank.
		/// </summary>
		private static dataMedStand FillCategoryMedalsDataMedalStandingsSection(ICollection<dataMedStand> resultList, OverAllMedals overAllMedals)
		{
			var nation = overAllMedals.Nation;

			var dataMedalStandingsRow = GetNationRowFromDataMedalStandings(resultList, nation);

			foreach (var categoryMedals in overAllMedals.CategoryMedals)
			{
				switch (categoryMedals.Key.Type)

				{
					case Category.Types.Ladies:
						FillLadiesMedalsDataMedalStandingsSection(dataMedalStandingsRow, categoryMedals.Value);
						break;
					case Category.Types.Men:
						FillMenMedalsDataMedalStandingsSection(dataMedalStandingsRow, categoryMedals.Value);
						break;
					case Category.Types.IceDance:
						FillIceDanceMedalsDataMedalStandingsSection(dataMedalStandingsRow, categoryMedals.Value);
						break;
					case Category.Types.Pairs:
						FillPairsMedalsDataMedalStandingsSection(dataMedalStandingsRow, categoryMedals.Value);
						break;
				}
			}
			// Rank and RankT are overwritten with this tally's values whenever a nation's row is
			// reused.
			dataMedalStandingsRow.Rank = overAllMedals.Rank.ToString();
			dataMedalStandingsRow.RankT = overAllMedals.RankByTotal.ToString();
			return dataMedalStandingsRow;
		}

		private static void FillIceDanceMedalsDataMedalStandingsSection(dataMedStand dataMedalStandingsRow, MedalsDto iceDanceMedals)
		{
			dataMedalStandingsRow.DanG = MedalString(iceDanceMedals.Gold);
			dataMedalStandingsRow.DanS = MedalString(iceDanceMedals.Silver);
			dataMedalStandingsRow.DanB = MedalString(iceDanceMedals.Bronze);
			dataMedalStandingsRow.DanT = MedalString(iceDanceMedals.Total);
		}

		private static void FillLadiesMedalsDataMedalStandingsSection(dataMedStand dataMedalStandingsRow, MedalsDto ladiesMedals)
		{
			dataMedalStandingsRow.LadG = MedalString(ladiesMedals.Gold);
			dataMedalStandingsRow.LadS = MedalString(ladiesMedals.Silver);
			dataMedalStandingsRow.LadB = MedalString(ladiesMedals.Bronze);
			dataMedalStandingsRow.LadT = MedalString(ladiesMedals.Total);
		}

		private static void FillMenMedalsDataMedalStandingsSection(dataMedStand dataMedalStandingsRow, MedalsDto menMedals)
		{
			dataMedalStandingsRow.MenG = MedalString(menMedals.Gold);
			dataMedalStandingsRow.MenS = MedalString(menMedals.Silver);
			dataMedalStandingsRow.MenB = MedalString(menMedals.Bronze);
			dataMedalStandingsRow.MenT = MedalString(menMedals.Total);
		}

		private static void FillPairsMedalsDataMedalStandingsSection(dataMedStand dataMedalStandingsRow, MedalsDto pairsMedals)
		{
			dataMedalStandingsRow.PaiG = MedalString(pairsMedals.Gold);
			dataMedalStandingsRow.PaiS = MedalString(pairsMedals.Silver);
			dataMedalStandingsRow.PaiB = MedalString(pairsMedals.Bronze);
			dataMedalStandingsRow.PaiT = MedalString(pairsMedals.Total);
		}

		#endregion CategoryMedals

		#region MixedMedals

		private static void FillMixedMedalsDataMedalStandingsSection(dataMedStand dataMedalStandingsRow, MedalsDto mixedMedals)
		{
			dataMedalStandingsRow.MixG = MedalString(mixedMedals.Gold);
			dataMedalStandingsRow.MixS = MedalString(mixedMedals.Silver);
			dataMedalStandingsRow.MixB = MedalString(mixedMedals.Bronze);
			dataMedalStandingsRow.MixT = MedalString(mixedMedals.Total);
		}

		#endregion

		#region TeamMedals

		private static void FillTeamMedalsDataMedalStandingsSection(dataMedStand dataMedalStandingsRow, MedalsDto teamMedals)
		{
			dataMedalStandingsRow.TeaG = MedalString(teamMedals.Gold);
			dataMedalStandingsRow.TeaS = MedalString(teamMedals.Silver);
			dataMedalStandingsRow.TeaB = MedalString(teamMedals.Bronze);
			dataMedalStandingsRow.TeaT = MedalString(teamMedals.Total);
		}

		#endregion

		#region TotalMedals

		private static void FillTotalMedalsDataMedalStandingsSection(dataMedStand dataMedalStandingsRow, MedalsDto totalMedals)
		{
			dataMedalStandingsRow.TotG = MedalString(totalMedals.Gold);
			dataMedalStandingsRow.TotS = MedalString(totalMedals.Silver);
			dataMedalStandingsRow.TotB = MedalString(totalMedals.Bronze);
			dataMedalStandingsRow.TotT = MedalString(totalMedals.Total);
		}

		#endregion

		/// <summary>
		/// Prefixes every RankT value held by more than one row with "=". For example, "1", "2",
		/// "2", "4" becomes "1", "=2", "=2", "4". AddToLegend is called once for each tied row.
		/// </summary>
		private void GetRankByTotal(IEnumerable<dataMedStand> resultList)
		{
			// When the argument is already a list, its rows are edited in place. In any case the
			// rows are the same objects, so the caller sees the changes.
			var list = (resultList as IList<dataMedStand>) ?? resultList.ToList();

			var duplicatedRankTotalList = list
				.GroupBy(x => x.RankT)
				.Where(x => x.Count() > 1)
				.Select(x => new { x.Key });

			// ToList evaluates the duplicate check before any row is changed. Without it, once the
			// first tied row became "=2", its partner "2" would have no duplicate left and would
			// stay unmarked.
			foreach (var resultListRow in list.Where(x => duplicatedRankTotalList.Any(y => y.Key == x.RankT)).ToList())
			{
				resultListRow.RankT = "=" + resultListRow.RankT;
				LegendTypeCache?.AddToLegend(LegendType.EqualSign);
			}
		}

		#endregion FillDataMedalStandingsSection

		private static dataMedStand GetNationRowFromDataMedalStandings(ICollection<dataMedStand> resultList, Nation nation)
		{
			// Rows are matched by NOC code, so all null nations share a single row.
			var dataMedalStandingsRow = resultList.FirstOrDefault(x => Equals(x.NOC, nation?.NocCode));
			if (dataMedalStandingsRow != null)
			{
				return dataMedalStandingsRow;
			}

			dataMedalStandingsRow = CreateDataMedalStandings(nation);

			resultList.Add(dataMedalStandingsRow);
			return dataMedalStandingsRow;
		}

		/// <summary>
		/// Each column is the parsed sum over the given rows, with sums of zero left blank. An
		/// empty list gives a row containing only "Total:". Rank and RankT are not set on this row.
		/// </summary>
		private static dataMedStand GetTotalRow(ICollection<dataMedStand> resultList)
		{
			var dataMedalStandingsRow = new dataMedStand
			{
				Nation = "Total:",

				MenG = MedalString(resultList.Sum(x => MedalCount(x.MenG))),
				MenS = MedalString(resultList.Sum(x => MedalCount(x.MenS))),
				MenB = MedalString(resultList.Sum(x => MedalCount(x.MenB))),
				MenT = MedalString(resultList.Sum(x => MedalCount(x.MenT))),

				LadG = MedalString(resultList.Sum(x => MedalCount(x.LadG))),
				LadS = MedalString(resultList.Sum(x => MedalCount(x.LadS))),
				LadB = MedalString(resultList.Sum(x => MedalCount(x.LadB))),
				LadT = MedalString(resultList.Sum(x => MedalCount(x.LadT))),

				MixG = MedalString(resultList.Sum(x => MedalCount(x.MixG))),
				MixS = MedalString(resultList.Sum(x => MedalCount(x.MixS))),
				MixB = MedalString(resultList.Sum(x => MedalCount(x.MixB))),
				MixT = MedalString(resultList.Sum(x => MedalCount(x.MixT))),

				PaiG = MedalString(resultList.Sum(x => MedalCount(x.PaiG))),
				PaiS = MedalString(resultList.Sum(x => MedalCount(x.PaiS))),
				PaiB = MedalString(resultList.Sum(x => MedalCount(x.PaiB))),
				PaiT = MedalString(resultList.Sum(x => MedalCount(x.PaiT))),

				DanG = MedalString(resultList.Sum(x => MedalCount(x.DanG))),
				DanS = MedalString(resultList.Sum(x => MedalCount(x.DanS))),
				DanB = MedalString(resultList.Sum(x => MedalCount(x.DanB))),
				DanT = MedalString(resultList.Sum(x => MedalCount(x.DanT))),

				TeaG = MedalString(resultList.Sum(x => MedalCount(x.TeaG))),
				TeaS = MedalString(resultList.Sum(x => MedalCount(x.TeaS))),
				TeaB = MedalString(resultList.Sum(x => MedalCount(x.TeaB))),
				TeaT = MedalString(resultList.Sum(x => MedalCount(x.TeaT))),

				TotG = MedalString(resultList.Sum(x => MedalCount(x.TotG))),
				TotS = MedalString(resultList.Sum(x => MedalCount(x.TotS))),
				TotB = MedalString(resultList.Sum(x => MedalCount(x.TotB))),
				TotT = MedalString(resultList.Sum(x => MedalCount(x.TotT)))
			};

			return dataMedalStandingsRow;
		}

		/// <summary>
		/// Blank or non-numeric text counts as 0, so a blank cell takes part in sums and sorts as
		/// zero.
		/// </summary>
		private static int MedalCount(string value) => int.TryParse(value, out var val) ? val : 0;

		/// <summary>
		/// Zero becomes an empty string so the cell prints blank; any other value, negative ones
		/// included, is printed as a number.
		/// </summary>
		private static string MedalString(int value) => value != 0 ? value.ToString() : string.Empty;

		#endregion Private Functions
	}
}
