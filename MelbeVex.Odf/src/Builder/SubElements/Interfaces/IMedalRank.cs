/*
 * Maps an integer rank to a schema simple medal value.
 */
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	public interface IMedalRank
	{
		simpleMedalType GetMedalFromRank(int rank);
	}
}
