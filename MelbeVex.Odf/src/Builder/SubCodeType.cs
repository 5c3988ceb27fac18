/*
 * Five sub-code kinds, which line up with the five code set builders in ICodeSet.
 */
namespace MelbeVex.Odf.Builder
{
	public enum SubCodeType
	{
		COUNTRY,
		EVENT_UNIT,
		EVENT,
		PHASE,
		COMPETITION_CODE
	}
}
