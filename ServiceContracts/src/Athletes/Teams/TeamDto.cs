/*
 * Team summary built on Identifier: club, names, NocCode, a qualification flag, a sequence number
 * and a modification indicator.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes.Teams
{
    public class TeamDto : Identifier
    {
        public virtual string Club { get; set; }
        public virtual string DisplayName { get; set; }
        public virtual bool IsQualified { get; set; }
        public virtual string ModificationIndicator { get; set; }
        public virtual string Name { get; set; }
        public virtual string NocCode { get; set; }
        /// <summary>
        /// As an int, an unset sequence number is 0.
        /// </summary>
        public virtual int SequenceNumber { get; set; }
    }
}
