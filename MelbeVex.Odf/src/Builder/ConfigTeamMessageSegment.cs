using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder
{
    /// <summary>
    /// Builds the team configuration message of a segment of a team competition, which OdfHub
    /// sends before the segment's configuration message.
    /// </summary>
    public class ConfigTeamMessageSegment : ConfigMessageSegment
    {
        public IConfigTeam ConfigTeam { get; set; }

        public ConfigTeamMessageSegment(OdfMessageParameter odfMessageParameter) : base(odfMessageParameter)
        {
        }

        protected override configType[] CreateConfigFor(Segment segment)
        {
            return ConfigTeam.CreateConfigFor(segment);
        }
    }
}
