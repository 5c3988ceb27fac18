/*
 * Describes a team by identifier, name, country code and an optional club identifier.
 */
namespace ServiceContracts.Lanrotro
{
    public class LanrotroTeamDto
    {
        public int TeamId { get; set; }
        public string TeamName { get; set; } = string.Empty;
        public string CountryCode { get; set; }
        public int? ClubId { get; set; }
    }
}
