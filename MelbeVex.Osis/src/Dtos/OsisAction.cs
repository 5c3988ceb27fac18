using System.Xml.Serialization;

namespace MelbeVex.Osis.Dtos
{
    /// <summary>
    /// The command of a running-segment message, with the participant it concerns and the clock.
    /// </summary>
    public class OsisAction
    {
        [XmlAttribute("Command")] public string Command;

        [XmlAttribute("Current_Participant_ID")] public string CurrentParticipantId;

        [XmlAttribute("Running_Time")] public string RunningTime;
    }
}
