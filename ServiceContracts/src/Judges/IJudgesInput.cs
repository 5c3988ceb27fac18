/*
 * Judge input calls for components, confirmation, deduction, GOE judgement and help, each taking
 * its own request and returning a plain Response.
 */
namespace ServiceContracts.Judges
{
    public interface IJudgesInput
    {
        #region Methods

        Response Component(ComponentRequest request);

        Response Confirm(ConfirmationRequest request);

        Response Deduction(DeductionRequest request);

        Response GoeJudgement(GoeJudgementRequest request);

        Response Help(HelpRequest request);

        #endregion
    }
}
