/*
 * Returns coaches as int ids alongside two string forms; SaveCoachesRequest derives from this
 * type.
 */
using System.Collections.Generic;

namespace ServiceContracts.Athletes.Coaches
{
    public class GetCoachesResponse
    {
        public IList<int> Coaches { get; set; }
        public string CoachesString { get; set; }
        public string CoachesStringTv { get; set; }
    }
}
