/*
 * Carries a competitor's performance details for saving: group choices, music strings, free and
 * short planned element lists, and rhythms.
 */
using ServiceContracts.Settings;
using System.Collections.Generic;

namespace ServiceContracts.Athletes.PerformanceDetails
{
    /// <summary>
    /// GetPerformanceDetailsResponse derives from this class, so fields added here also appear in
    /// read results.
    /// </summary>
    public class SavePerformanceDetailsRequest
    {
        public CompetitorType CompetitorType { get; set; }
        public ElementGroupDto GroupFree { get; set; }
        public MusicGroupDto GroupMusic { get; set; }
        public ElementGroupDto GroupShort { get; set; }
        public int Identifier { get; set; }
        public string MusicFree { get; set; }
        public string MusicShort { get; set; }
        public IList<PlannedElement> PlannedElementsFree { get; set; }
        public IList<PlannedElement> PlannedElementsShort { get; set; }
        public IList<RhythmDto> Rhythms { get; set; }
    }
}
