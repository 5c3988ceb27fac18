/*
 * Gives an official's NOC code: the fixed ISU code for ISU officials, otherwise the person's
 * nation code, or null without a nation.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.DtoConverter
{
    public static class OfficialInSegmentExtension
    {
        private const string ISU = "ISU";

        public static string GetNocCode(this OfficialInSegment official)
        {
            return official.IsISU ? ISU : official.Person.Nation?.NocCode;
        }
    }
}
