/*
 * Carries one accreditation of a competitor: its id, its status, a settings number and a main
 * function id.
 */
namespace ServiceContracts.Athletes.Accreditation
{
    public class AccreditationDto
    {
        public virtual string AccreditationId { get; set; }
        public virtual AccreditationStatusDto AccreditationStatus { get; set; }
        public virtual int SettingsId { get; set; }
        public virtual string MainFunctionId { get; set; }
    }
}
