/*
 * Produces a string checksum for an ElementGroup.
 */
using MelbeVex.Infrastructure.BasicComponents;

namespace MelbeVex.Infrastructure.Common.Calculation;

public interface IChecksumCalc
{
	string GetElementChecksum(ElementGroup elementGroup);
}
