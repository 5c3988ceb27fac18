/*
 * Selects a competitor by kind and int id, together with a free, short and music group;
 * SavePerformanceDetailsRequest repeats these five fields.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes.PerformanceDetails
{
    public class GetPerformanceDetailsRequest
    {
        public CompetitorType CompetitorType { get; set; }
        public ElementGroupDto GroupFree { get; set; }
        public MusicGroupDto GroupMusic { get; set; }
        public ElementGroupDto GroupShort { get; set; }
        public int Identifier { get; set; }
    }
}
