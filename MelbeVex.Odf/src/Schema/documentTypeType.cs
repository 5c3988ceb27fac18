using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace MelbeVex.Odf.Schema
{
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	public enum documentTypeType {
		
		DT_PDF,
		
		DT_RESULT,
		
		DT_RESULT_ANALYSIS,
		
		DT_CURRENT,
		
		DT_PHASE_RESULT,
		
		DT_CUMULATIVE_RESULT,
		
		DT_POOL_STANDING,
		
		DT_BRACKETS,
		
		DT_PLAY_BY_PLAY,
		
		DT_STATS,
		
		DT_RANKING,
		
		DT_MEDALLISTS,
		
		DT_MEDALLISTS_DISCIPLINE,
		
		DT_PRESENTER,
		
		DT_COMMUNICATION,
		
		DT_KA,
		
		DT_LOCAL_ON,
		
		DT_LOCAL_OFF,
		
		DT_CONFIG,
		
		DT_IMAGE,
		
		DT_PRESSPHOTOFINISH_LK,
		
		DT_WEATHER,
		
		DT_RECORD,
		
		DT_SCHEDULE,
		
		DT_SCHEDULE_UPDATE,
		
		DT_PARTIC,
		
		DT_PARTIC_UPDATE,
		
		DT_PARTIC_TEAMS,
		
		DT_PARTIC_TEAMS_UPDATE,
		
		DT_PARTIC_HORSES,
		
		DT_PARTIC_HORSES_UPDATE,
		
		DT_PARTIC_NAME,
		
		DT_GLOBAL_GM,
		
		DT_GLOBAL_GN,
		
		DT_NOTIFICATION,
		
		DT_PIC,
		
		DT_ESL,
		
		DT_SCHED_RES_NOC,
		
		DT_MEDALS,
		
		DT_MEDALLISTS_DAY,
		
		DT_BCK,
		
		DT_BCK_IMP,
		
		DT_TRS,
		
		DT_TRS_IMP,
		
		DT_ALERT,
		
		DT_NEWS,
		
		DT_NEWS_IMP,
		
		DT_BIO_PAR,
		
		DT_BIO_PAR_IMP,
		
		DT_BIO_TEA,
		
		DT_BIO_TEA_IMP,
		
		DT_BIO_NOC,
		
		DT_BIO_NOC_IMP,
		
		DT_BIO_HOR,
		
		DT_BIO_HOR_IMP,
		
		DT_IDK_COMMAND,
		
		DT_CODES,
		
		DT_WEA_ALERT,
		
		DT_VEN_COND,
		
		DT_TV_TRACKING,
		
		DT_FED_RANKING,
		
		DT_FLAGBEARERS,
		
		DT_CEREMONY_ACTIVITY_LIST,
		
		DT_CEREMONY_NOC_LIST,
		
		DT_CLOCK,
		
		DT_ENTRIES,
	}
}
