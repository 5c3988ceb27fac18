using ServiceContracts.Odf.Models;
using ServiceContracts.Settings;

namespace ServiceContracts.Odf
{
    /// <summary>
    /// Requests creation of a competition level ODF message; MessageType decides which kind is
    /// built.
    /// </summary>
    public class CreateCompetitionOdfRequest
    {
        /// <summary>
        /// Identifier of the competition
        /// </summary>
        public Identifier CompetitionIdentifier { get; set; }

        /// <summary>
        /// HOVTP only no creation of outbound odf message
        /// </summary>
        public bool HovtpOnly { get; set; }

        /// <summary>
        /// All (true)segments with at least one Athlete (if false) all other segments otp and crt not included
        /// </summary>
        public bool IsParticAll { get; set; }

        /// <summary>
        /// type of odf creation competition message(otp, crt, ot, ost, crr(not supported))
        /// </summary>
        public OdfTableCompetition MessageType { get; set; }

        /// <summary>
        /// Was competition odf modified, it is relevant for drawing and dlp.
        /// </summary>
        public OdfModificationIndicatorTypeDto OdfModificationIndicator { get; set; }

        /// <summary>
        /// Which kind of competition does it relevant to odf messages (drawing, dlp for example)
        /// </summary>
        public OdfSubTypeDto OdfSubType { get; set; }

        /// <summary>
        /// True includes sessions, if competition is session based
        /// </summary>
        public bool WithSessions { get; set; }
    }
}
