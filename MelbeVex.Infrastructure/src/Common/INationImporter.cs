/*
 * Parses an XML string into a sequence of NationDto.
 */
using System.Collections.Generic;
using ServiceContracts.Settings;

namespace MelbeVex.Infrastructure.Common;

public interface INationImporter
{
	IEnumerable<NationDto> Import(string xml);
}
