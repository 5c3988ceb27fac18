/*
 * Imports an XML string and returns nothing.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common;
public interface IIsuCalcFsImporter
{
	void Import(string xml);
}
