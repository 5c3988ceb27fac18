using System.Collections.Generic;
using ServiceContracts.Lanrotro.Enums;

namespace ServiceContracts.Lanrotro
{
    /// <summary>
    /// An official of the competition with every function the person holds in it.
    /// </summary>
    public class LanrotroOfficialDto
    {
        public List<OfficialTypeEnum> OfficialType { get; set; } = new List<OfficialTypeEnum>();
        public int PersonId { get; set; }
    }
}
