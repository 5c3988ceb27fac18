/*
 * Synchronous calls a technical panel makes while scoring: element entry and info, deductions,
 * reviews, recording cues and saving.
 */
namespace ServiceContracts.TechnicalPanel
{
    public interface ITechnicalPanelInput
    {
        Response Confirm(ConfirmationRequest request);
        /// <summary>
        /// setFallOut defaults to false, so callers that omit it get a plain deduction.
        /// </summary>
        Response Deduction(DeductionRequest request, bool setFallOut = false);
        Response Element(ElementRequest request);
        Response ElementFallIn(ElementFallInRequest request);
        Response ElementInfo(ElementInfoRequest request);
        /// <summary>
        /// Recording requests are Cutter types, referenced by qualified name.
        /// </summary>
        Response ElementRecording(Cutter.ElementRecordingRequest request);
        Response ElementTimeCode(ElementTimeCodeRequest request);
        Response Review(ReviewRequest request);
        Response Save(ScoringDoneRequest request);
        Response SaveAndVerify(ScoringDoneRequest request);
        Response SetSecondHalf(SetSecondHalfRequest request);
        Response StartRecording(Cutter.StartRecordingRequest request);
    }
}
