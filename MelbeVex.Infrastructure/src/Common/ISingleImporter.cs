/*
 * Imports XML text together with an ImportInformation argument.
 */
using ServiceContracts.Athletes;

namespace MelbeVex.Infrastructure.Common;

public interface ISingleImporter
{
	void Import(string xml, ImportInformation importInformation);
}
