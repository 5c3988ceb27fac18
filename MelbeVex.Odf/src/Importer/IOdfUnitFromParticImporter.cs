/*
 * Adds a unit identified by a result system code string and returns a bool outcome.
 */
namespace MelbeVex.Odf.Importer
{
	public interface IOdfUnitFromParticImporter
	{
		bool Add(string resultSystemCode);
	}
}
