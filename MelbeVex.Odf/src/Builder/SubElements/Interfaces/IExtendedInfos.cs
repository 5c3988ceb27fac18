/*
 * Produces a schema extended-info block without arguments, so its inputs come from the factory
 * that created the instance.
 */
using MelbeVex.Odf.Installer;
using MelbeVex.Odf.Schema;

namespace MelbeVex.Odf.Builder.SubElements.Interfaces
{
	[OdfMessageType(new[] { documentTypeType.DT_RESULT, documentTypeType.DT_CURRENT, documentTypeType.DT_LOCAL_ON,
		documentTypeType.DT_LOCAL_OFF, documentTypeType.DT_CLOCK, documentTypeType.DT_PRESENTER })]
	public interface IExtendedInfos
	{
		extendedInfosType GetExtendedInfos();
	}
}
