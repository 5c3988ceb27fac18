using ServiceContracts.Lanrotro.Enums;

namespace ServiceContracts.Lanrotro
{
    /// <summary>
    /// A person of the federation's people list. The club comes either as a nested Club or as a
    /// plain ClubId; DateOfBirth is text in yyyy-MM-dd form.
    /// </summary>
    public class LanrotroPersonDto
    {
        public string City { get; set; }
        public LanrotroClubDto Club { get; set; }
        public int? ClubId { get; set; }
        public string CountryCode { get; set; }
        public string DateOfBirth { get; set; }
        public string FirstName { get; set; }
        public string FirstNamePronunciation { get; set; }
        public LanrotroGenderEnum? Gender { get; set; }
        public string LastName { get; set; }
        public string LastNamePronunciation { get; set; }
        public MainFunctionTypeEnum? MainFunctionType { get; set; }
        public int PersonId { get; set; }
        public string State { get; set; }
    }
}
