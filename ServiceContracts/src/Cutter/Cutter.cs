/*
 * Two recording requests that extend ScoringDoneRequest: one gives a start time, and one gives an
 * element's index with its start and stop offsets.
 */
namespace ServiceContracts.Cutter;

public class ElementRecordingRequest : ScoringDoneRequest
{
    public int Index { get; set; }
    public TimeSpan Start { get; set; }
    public TimeSpan Stop { get; set; }
}

public class StartRecordingRequest : ScoringDoneRequest
{
    public DateTime StartRecording { get; set; }
}
