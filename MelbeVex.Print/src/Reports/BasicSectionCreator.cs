/*
 * Builds a report document by asking each optional section creator for its part and placing the
 * results into one new CpDocument. The creators are held only as settable properties, and
 * CreateReport reads them at call time. So each call invokes every set creator again and returns a
 * fresh document, and a change to a property affects only later reports. No other state is kept
 * between calls.
 */
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.Config;
using MelbeVex.Print.Reports.SectionHelper.dataCalculation;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete;
using MelbeVex.Print.Reports.SectionHelper.DataDeductionDescription;
using MelbeVex.Print.Reports.SectionHelper.DataDeduction;
using MelbeVex.Print.Reports.SectionHelper.DataElements;
using MelbeVex.Print.Reports.SectionHelper.DataGoe;
using MelbeVex.Print.Reports.SectionHelper.DataJudges;
using MelbeVex.Print.Reports.SectionHelper.DataLength;
using MelbeVex.Print.Reports.SectionHelper.dataListOfElements;
using MelbeVex.Print.Reports.SectionHelper.DataMedal;
using MelbeVex.Print.Reports.SectionHelper.DataMedalStandings;
using MelbeVex.Print.Reports.SectionHelper.DataNames;
using MelbeVex.Print.Reports.SectionHelper.DataNoEntries;
using MelbeVex.Print.Reports.SectionHelper.DataProgramComponentScore;
using MelbeVex.Print.Reports.SectionHelper.DataProto;
using MelbeVex.Print.Reports.SectionHelper.DataPts;
using MelbeVex.Print.Reports.SectionHelper.DataRecords;
using MelbeVex.Print.Reports.SectionHelper.DataRhythm;
using MelbeVex.Print.Reports.SectionHelper.DataScheduleNotes;
using MelbeVex.Print.Reports.SectionHelper.DataSchedule;
using MelbeVex.Print.Reports.SectionHelper.DataTeams;
using MelbeVex.Print.Reports.SectionHelper.DataUnits;
using MelbeVex.Print.Reports.SectionHelper.Header;
using MelbeVex.Print.Reports.SectionHelper.LegendHead;
using MelbeVex.Print.Reports.SectionHelper.Legend;
using MelbeVex.Print.Reports.SectionHelper.Noc;
using MelbeVex.Print.Reports.SectionHelper.Notes;
using MelbeVex.Print.Reports.SectionHelper.PrintInfo;
using MelbeVex.Print.Reports.SectionHelper.Print;
using MelbeVex.Print.Reports.SectionHelper.TieBreak;
using MelbeVex.Print.Reports.SectionHelper.Title;
using JetBrains.Annotations;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports
{
    /// <summary>
    /// Fills every section of a report document from whichever section creators are set. A creator
    /// left unset leaves its section null, so one class serves reports that need only some
    /// sections.
    /// </summary>
    [UsedImplicitly]
    public class BasicSectionCreator : IReportCreator
    {
        /// <summary>
        /// All creators are optional properties; none is required for CreateReport to succeed.
        /// </summary>
        public IDataCalculationCreator CalculationCreator { get; set; }
        /// <summary>
        /// Fills config, the first member set in the initializer. Setting this or any other creator
        /// property to null only drops that section from reports made after the change.
        /// </summary>
        public IConfigSectionCreator ConfigSectionCreator { get; set; }
        /// <summary>
        /// Fills dataAthlete through CreateAthletes. It is the first of the data sections, which
        /// the initializer evaluates after the header, title, legend-head, notes and print
        /// sections.
        /// </summary>
        public IDataAthleteSectionCreator DataAthleteSectionCreator { get; set; }
        /// <summary>
        /// Fills dataDeductionDescriptions. It runs after the calculation creator, which fills
        /// dataCalculationSetupDatas, and is separate from DataDeductionSectionCreator, which fills
        /// dataDeductions.
        /// </summary>
        public IDataDeductionsDescriptionSectionCreator DataDeductionsDescriptionSectionCreator { get; set; }
        public IDataDeductionSectionCreator DataDeductionSectionCreator { get; set; }
        /// <summary>
        /// Fills dataElements through CreateDataElementsFrom. This differs from
        /// DataListOfElementsSectionCreator, whose result goes into dataElementsValues.
        /// </summary>
        public IDataElementsSectionCreator DataElementsSectionCreator { get; set; }
        /// <summary>
        /// Fills dataGOE, evaluated directly after dataElements.
        /// </summary>
        public IDataGoeSectionCreator DataGoeSectionCreator { get; set; }
        /// <summary>
        /// Fills dataJudges, evaluated after dataPCS and dataNoEntries.
        /// </summary>
        public IDataJudgesCreator DataJudgesCreator { get; set; }
        /// <summary>
        /// Fills dataLength, one of the last data sections before the calculation setup data.
        /// </summary>
        public IDataLengthCreator DataLengthCreator { get; set; }
        /// <summary>
        /// Fills dataElementsValues through CreateListOfElementsSection, not dataElements.
        /// </summary>
        public IDataListOfElementsSectionCreator DataListOfElementsSectionCreator { get; set; }
        /// <summary>
        /// Fills dataMed, while the next property fills dataMedStand. They are two separate members
        /// that are filled independently.
        /// </summary>
        public IDataMedalSectionCreator DataMedalSectionCreator { get; set; }
        public IDataMedalStandingsSectionCreator DataMedalStandingsSectionCreator { get; set; }
        public IDataNamesSectionCreator DataNamesSectionCreator { get; set; }
        /// <summary>
        /// Its type is IDataNocEntriesSectionCreator and it fills dataNoEntries through
        /// CreateDataNocEntries. It is unrelated to NocSectionCreator, which fills nocs.
        /// </summary>
        public IDataNocEntriesSectionCreator DataNoEntriesSectionCreator { get; set; }
        /// <summary>
        /// Fills dataPCS through CreateProgramComponentScoreSection.
        /// </summary>
        public IDataProgramComponentScoreSectionCreator DataProgramComponentScoreSectionCreator { get; set; }
        /// <summary>
        /// Its type is IDataProtocolHeadPageSectionCreator and it fills dataProto through
        /// CreateDataProtocols.
        /// </summary>
        public IDataProtocolHeadPageSectionCreator DataProtoSectionCreator { get; set; }
        public IDataPtsSectionCreator DataPtsSectionCreator { get; set; }
        public IDataRecordsCreator DataRecordsCreator { get; set; }
        /// <summary>
        /// Fills dataRhythms, evaluated after dataDeductionDescriptions and before dataUnits.
        /// </summary>
        public IDataRhythmSectionCreator DataRhythmSectionCreator { get; set; }
        /// <summary>
        /// Fills dataScheduleNotes, evaluated right after dataSchedule, which comes from
        /// DataScheduleSectionCreator.
        /// </summary>
        public IDataScheduleNotesSectionCreator DataScheduleNotesSectionCreator { get; set; }
        public IDataScheduleSectionCreator DataScheduleSectionCreator { get; set; }
        public IDataTeamSectionCreator DataTeamSectionCreator { get; set; }
        public IDataUnitsSectionCreator DataUnitsSectionCreator { get; set; }
        /// <summary>
        /// Fills header, the second member set, directly after config.
        /// </summary>
        public IHeaderSectionCreator HeaderSectionCreator { get; set; }
        /// <summary>
        /// Fills legendhead near the top of the document. LegendSectionCreator, by contrast, fills
        /// legend, the last creator called.
        /// </summary>
        public ILegendHeadSectionCreator LegendHeadSectionCreator { get; set; }
        public ILegendSectionCreator LegendSectionCreator { get; set; }
        /// <summary>
        /// Fills nocs through CreateNocs, evaluated between dataDeductions and dataPCS.
        /// </summary>
        public INocSectionCreator NocSectionCreator { get; set; }
        public INotesSectionCreator NotesSectionCreator { get; set; }
        /// <summary>
        /// Fills printinfo, which is a different member from the one filled by PrintSectionCreator.
        /// </summary>
        public IPrintInfoSectionCreator PrintInfoSectionCreator { get; set; }
        /// <summary>
        /// Fills the capitalised Print member through CreatePrintSection. It is the last of the
        /// sections evaluated before the data sections begin.
        /// </summary>
        public IPrintSectionCreator PrintSectionCreator { get; set; }
        /// <summary>
        /// Fills tiebreaks, evaluated after dataUnits and just before legend.
        /// </summary>
        public ITieBreakSectionCreator TieBreakSectionCreator { get; set; }
        /// <summary>
        /// Fills title, evaluated after header and before legendhead.
        /// </summary>
        public ITitleSectionCreator TitleSectionCreator { get; set; }

        /// <summary>
        /// Each set creator is called exactly once per report. The calls run in the order written
        /// in the initializer, which matters only if creators share state.
        /// </summary>
        public CpDocument CreateReport()
        {
            // message and __CP_Encoding are always empty lists rather than null, since no creator
            // supplies them.
            var cpReportDocument = new CpDocument
            {
                config = ConfigSectionCreator?.CreateConfigSection(),
                header = HeaderSectionCreator?.CreateHeaderSection(),
                title = TitleSectionCreator?.CreateTitleSection(),
                legendhead = LegendHeadSectionCreator?.CreateLegendHeadSection(),
                message = new List<message>(),
                notes = NotesSectionCreator?.CreateNotesSection(),
                printinfo = PrintInfoSectionCreator?.CreatePrintInfoSection(),
                Print = PrintSectionCreator?.CreatePrintSection(),

                dataAthlete = DataAthleteSectionCreator?.CreateAthletes(),
                dataSchedule = DataScheduleSectionCreator?.CreateScheduleFrom(),
                dataScheduleNotes = DataScheduleNotesSectionCreator?.CreateScheduleNotes(),
                dataElements = DataElementsSectionCreator?.CreateDataElementsFrom(),
                dataGOE = DataGoeSectionCreator?.CreateDataGoe(),
                dataPts = DataPtsSectionCreator?.CreateDataPts(),
                dataProto = DataProtoSectionCreator?.CreateDataProtocols(),
                dataNames = DataNamesSectionCreator?.CreateNames(),
                dataDeductions = DataDeductionSectionCreator?.CreateDataDeductions(),
                nocs = NocSectionCreator?.CreateNocs(),
                dataPCS = DataProgramComponentScoreSectionCreator?.CreateProgramComponentScoreSection(),
                dataNoEntries = DataNoEntriesSectionCreator?.CreateDataNocEntries(),
                dataJudges = DataJudgesCreator?.CreateDataJudges(),
                dataRecords = DataRecordsCreator?.CreateDataRecords(),
                dataMed = DataMedalSectionCreator?.CreateDataMedal(),
                dataMedStand = DataMedalStandingsSectionCreator?.CreateDataMedalStandings(),
                dataTeam = DataTeamSectionCreator?.CreateDataTeams(),
                dataLength = DataLengthCreator?.CreateDataLength(),
                dataElementsValues = DataListOfElementsSectionCreator?.CreateListOfElementsSection(),
                dataCalculationSetupDatas = CalculationCreator?.CreateCalculationSetupData(),
                dataDeductionDescriptions = DataDeductionsDescriptionSectionCreator?.CreateDataDeductionDescriptions(),
                dataRhythms = DataRhythmSectionCreator?.CreateRhythms(),
                dataUnits = DataUnitsSectionCreator?.CreateDataUnits(),
                tiebreaks = TieBreakSectionCreator?.CreateTieBreakSection(),
                legend = LegendSectionCreator?.CreateLegendSection(),
                __CP_Encoding = new List<__CP_Encoding>(),
            };

            // The document is built fresh on each call and no reference to it is kept here, so the
            // caller is its only holder.
            return cpReportDocument;
        }
    }
}
