/*
 * Imports DtParticTeams and DtSchedule messages, each passed in as a raw string.
 */
namespace ServiceContracts.Odf.Import
{
    public interface IOdfImporter
    {
        #region Public Methods

        Response ImportDtParticTeams(string input);

        Response ImportDtSchedule(string input);
        #endregion
    }
}
