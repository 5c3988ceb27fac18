/*
 * One team member: the competitor's identifier, category type, entry status, NocCode, and whether
 * it is in qualification and in the final.
 */
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Entries;
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes.Teams
{
    public class TeamMemberDto
    {
        public virtual Identifier Competitor { get; set; }
        /// <summary>
        /// The two flags are independent booleans, so a member can be marked in both.
        /// </summary>
        public virtual bool IsInFinal { get; set; }
        public virtual bool IsInQualification { get; set; }
        public virtual string NocCode { get; set; }
        public EntryStatusDto Status { get; set; }
        public virtual CategoryTypeDto Type { get; set; }
    }
}
