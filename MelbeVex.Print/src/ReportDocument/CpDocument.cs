/*
 * Holds a parsed CP document as one list per section, each typed by the row class of the same
 * name, so the whole document sits in a single object. CpDocumentLoader fills instances from text
 * through CpSerializer<CpDocument>. A file path is kept beside the sections in a private field,
 * reached only through GetCpFilePath and SetCpFilePath.
 */
using System.Collections.Generic;

namespace MelbeVex.Print.ReportDocument;

public class CpDocument
{
    public IList<config> config { get; set; }
    public IList<header> header { get; set; }
    public IList<title> title { get; set; }
    public IList<legendhead> legendhead { get; set; }
    public IList<legend> legend { get; set; }
    public IList<legendoverview> legendoverview { get; set; }
    public IList<message> message { get; set; }
    public IList<notes> notes { get; set; }
    public IList<printinfo> printinfo { get; set; }
    public IList<dataAthlete> dataAthlete { get; set; }
    public IList<dataElements> dataElements { get; set; }
    public IList<dataElementsValues> dataElementsValues { get; set; }
    public IList<dataRhythms> dataRhythms { get; set; }
    public IList<dataPCS> dataPCS { get; set; }
    public IList<dataCalculationSetupDatas> dataCalculationSetupDatas { get; set; }
    public IList<dataDeductions> dataDeductions { get; set; }
    public IList<dataDeductionDescriptions> dataDeductionDescriptions { get; set; }
    public IList<dataSchedule> dataSchedule { get; set; }
    public IList<dataScheduleNotes> dataScheduleNotes { get; set; }
    public IList<dataRecords> dataRecords { get; set; }
    public IList<dataNoEntries> dataNoEntries { get; set; }
    public IList<dataNames> dataNames { get; set; }
    public IList<dataGOE> dataGOE { get; set; }
    public IList<dataProto> dataProto { get; set; }
    public IList<dataMed> dataMed { get; set; }
    public IList<dataMedStand> dataMedStand { get; set; }
    public IList<dataDedProto> dataDedProto { get; set; }
    public IList<dataUnits> dataUnits { get; set; }
    public IList<dataVers> dataVers { get; set; }
    public IList<dataLOE> dataLOE { get; set; }
    public IList<dataPts> dataPts { get; set; }
    public IList<dataJudges> dataJudges { get; set; }
    public IList<dataTeam> dataTeam { get; set; }
    public IList<dataSetup> dataSetup { get; set; }
    public IList<dataLength> dataLength { get; set; }
    public IList<nocs> nocs { get; set; }
    /// <summary>
    /// The fully qualified type keeps this pointing at the Print row class of this namespace,
    /// because the simple name Print also names the enclosing MelbeVex.Print namespace.
    /// </summary>
    public IList<global::MelbeVex.Print.ReportDocument.Print> Print { get; set; }
    public IList<tiebreaks> tiebreaks { get; set; }
    public IList<__CP_Encoding> __CP_Encoding { get; set; }

    /// <summary>
    /// Kept in a field behind a getter and setter rather than as a property, so it stays apart from
    /// the section lists. Nothing in this class assigns it, so it is null until SetCpFilePath is
    /// called.
    /// </summary>
    private string _cpFilePath;


    public string GetCpFilePath()
    {
        return _cpFilePath;
    }

    public void SetCpFilePath(string path)
    {
        _cpFilePath = path;
    }
}
