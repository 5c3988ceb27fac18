namespace ServiceContracts.Lanrotro
{
    /// <summary>
    /// A club of the federation; the short name falls back to the long one when stored.
    /// </summary>
    public class LanrotroClubDto
    {
        public int ClubId { get; set; }
        public string ClubLongName { get; set; }
        public string ClubShortName { get; set; }
    }
}
