using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace MelbeVex.Odf.Schema
{
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
	public enum ItemsChoiceType {
		Actions,

		Bracket,

		Categories,

		Ceremony,

		Clock,

		CodeSet,

		Communication,

		Competitor,

		Config,

		Configs,

		ContentInfo,

		DirectLink,

		Discipline,

		Document,

		Entry,

		ExtendedInfos,

		Horse,

		HorseBiography,

		Image,

		ImageData,

		Medal,

		MedalStandings,

		Officials,

		Organisation,

		PDFData,

		Participant,

		ParticipantBiography,

		Periods,

		PhotoFinish,

		Picture,

		Place,

		Presentation,

		Rankings,

		Record,

		Result,

		RightsInfo,

		Session,

		Stats,

		Team,

		TeamBiography,

		Unit,

		Venue,

		Weather,
	}
}
