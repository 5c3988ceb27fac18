/*
 * Has the same signature as IConfig as a distinct type: it takes a segment and returns config
 * entries.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IConfigTeam
	{
		configType[] CreateConfigFor(Segment segment);
	}
}
