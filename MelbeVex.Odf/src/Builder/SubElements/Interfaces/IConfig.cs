/*
 * Builds schema config entries for one segment, returned as an array.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IConfig
	{
		configType[] CreateConfigFor(Segment category);
	}
}
