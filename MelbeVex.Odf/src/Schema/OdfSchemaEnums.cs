/*
 * Enumerations of the ODF XML schema; XmlSerializer writes each member name as the XML text unless
 * an XmlEnum attribute gives a different one.
 */
using System.Xml.Serialization;

namespace MelbeVex.Odf.Schema
{
	[System.SerializableAttribute()]
	public enum modificationIndicatorType {
		N,

		U,
	}

	/// <summary>
	/// The first members carry the values of the domain ResultStatus, so a mapping by value gives the
	/// same status.
	/// </summary>
	[System.SerializableAttribute()]
	public enum resultStatusType {
		/// <summary>
		/// Value 0 is the enum default, so an unassigned resultStatusType field holds START_LIST.
		/// </summary>
		START_LIST = 0,

		LIVE = 1,

		INTERMEDIATE = 2,

		UNCONFIRMED = 3,

		UNOFFICIAL = 4,

		OFFICIAL = 5,

		PARTIAL = 6,

		PROTESTED = 7,

		PROVISIONAL = 8,

		PRELIMINARY = 9,

		InProgress = 10,

		Incomplete = 11,

		Cancelled = 12,
	}

	[System.SerializableAttribute()]
	public enum feedFlagType {
		P,

		T,
	}

	[System.SerializableAttribute()]
	public enum scheduleStatusType {
		/// <summary>
		/// CANCELLED is member 0, so it is the default of any unset scheduleStatusType field.
		/// </summary>
		CANCELLED,

		DELAYED,

		FINISHED,

		GETTING_READY,

		INTERRUPTED,

		POSTPONED,

		RESCHEDULED,

		RUNNING,

		SCHEDULED,

		SCHEDULED_BREAK,

		UNSCHEDULED,
	}

	[System.SerializableAttribute()]
	public enum rankEqualType {
		Y,
	}

	[System.SerializableAttribute()]
	public enum simpleMedalType {
		ME_GOLD,

		ME_SILVER,

		ME_BRONZE,
	}

	[System.SerializableAttribute()]
	public enum unitMedalType {
		/// <summary>
		/// XmlEnum makes Item0 appear as "0" in the XML; the member name itself is never written.
		/// </summary>
		[XmlEnumAttribute("0")]
		Item0,

		[XmlEnumAttribute("1")]
		Item1,

		[XmlEnumAttribute("2")]
		Item2,

		[XmlEnumAttribute("3")]
		Item3,
	}
}
