using System.Collections.Generic;

namespace DradeZa.Feed.DataImport.Infrastructure.Models
{
    public class ExcelInfo
    {
        /// <summary>
        /// Maps each federation to the sport or discipline codes it governs; several federations
        /// list more than one code. Entries flagged "Sport" hold a two-letter sport code, and the
        /// others hold three-letter discipline codes. "SK " carries a trailing space, so lookups
        /// must match it exactly, space included; a trimmed "SK" finds nothing. The list only
        /// exposes its contents read-only by convention: the field is readonly but the list is
        /// mutable and shared across the whole process. Some federations appear twice, once in the
        /// main block and again under "New" with their sport-level code: IBU has BTH and BT, WCF
        /// has CUR and CU. A lookup by federation can therefore return more than one entry, and
        /// code that assumes a single match per federation will pick whichever comes first. Several
        /// trailing comments list a "new code" that differs from the entry's own code (for example
        /// GAR with RGYM), so go by the SportCode table, not these comments, for any conversion.
        /// </summary>
        public static readonly List<OrganizationSportRelation> OrganizationSportRelation = new List<OrganizationSportRelation>
        {
            new OrganizationSportRelation("AIBA", "BOX", ""), // Boxing (new code: BOX)
            
            new OrganizationSportRelation("BWF", "BAD", ""), // Badminton (new code: BAD)

            new OrganizationSportRelation("FEI", "EQU", ""), // Equestrian (new code: EQU)

            new OrganizationSportRelation("FIBA", "BK", "Sport"), // Basketball (new code: BSK)
            new OrganizationSportRelation("FIBA", "BKB", ""), // 3x3 Basketball Boys (new code: 3BK)
            new OrganizationSportRelation("FIBA", "BK3", ""), // 3x3 Basketball Girls (new code: 3BK)

            new OrganizationSportRelation("FIE", "FEN", ""), // Fencing (new code: FEN)

            new OrganizationSportRelation("FIFA", "FBL", ""), // Football (new code: FBL)

            new OrganizationSportRelation("FIG", "GY", "Sport"), // Gymnastics (new code: GYM)
            new OrganizationSportRelation("FIG", "GAR", ""), // Rhythmic Gymnastics (new code: RGYM)
            new OrganizationSportRelation("FIG", "GRY", ""), // Trampoline Gymnastics (new code: TGYM)
            new OrganizationSportRelation("FIG", "GTR", ""), // Rhythmic Gymnastics Trampoline (new code: ARGYM)

            new OrganizationSportRelation("FIH", "HOC", ""), // Hockey (new code: HOC)

            new OrganizationSportRelation("FIL", "LUG", ""), // Luge (new code: LUG)

            new OrganizationSportRelation("FINA", "AQ", "Sport"), // Aquatics (new code: AQU)
            new OrganizationSportRelation("FINA", "SWM", ""), // Swimming (new code: SWM)
            new OrganizationSportRelation("FINA", "OWS", ""), // Open Water Swimming (new code: OWS)
            new OrganizationSportRelation("FINA", "WPO", ""), // Water Polo (new code: WPO)
            new OrganizationSportRelation("FINA", "DIV", ""), // Diving (new code: DIV)

            new OrganizationSportRelation("FIS", "SI", "Sport"), // Skiing (new code: SKI)
            new OrganizationSportRelation("FIS", "ALP", ""), // Alpine Skiing (new code: ASK)
            new OrganizationSportRelation("FIS", "SBD", ""), // Snowboard (new code: SBD)
            new OrganizationSportRelation("FIS", "FRS", ""), // Freestyle Skiing (new code: FFS)
            new OrganizationSportRelation("FIS", "SJP", ""), // Ski Jumping (new code: SKJ)
            new OrganizationSportRelation("FIS", "CCS", ""), // Cross Country Skiing (new code: CCS)
            new OrganizationSportRelation("FIS", "NCB", ""), // Nordic Combined

            new OrganizationSportRelation("FISA", "ROW", ""), // Rowing (new code: ROW)

            new OrganizationSportRelation("FIVB", "VO", "Sport"), // Volleyball (new code: VOL)
            new OrganizationSportRelation("FIVB", "VVO", ""), // Beach Volleyball (new code: BVO)
            new OrganizationSportRelation("FIVB", "VBV", ""), // Indoor Volleyball (new code: VBV)

            new OrganizationSportRelation("IAAF", "ATH", ""), // Athletics (new code: ATH)

            new OrganizationSportRelation("IBSF", "BS", "Sport"), // Bobsleigh (new code: BSL)
            new OrganizationSportRelation("IBSF", "BOB", ""), // Bobsleigh (new code: BOB)
            new OrganizationSportRelation("IBSF", "SKN", ""), // Skeleton (new code: SKN)
            new OrganizationSportRelation("IBSF", "BSN", ""), // Short Track (new code: BSN)

            new OrganizationSportRelation("IBU", "BTH", ""), // Biathlon (new code: BTH)

            new OrganizationSportRelation("ICF", "CA", "Sport"), // Canoe/Kayak (new code: CAS)
            new OrganizationSportRelation("ICF", "CSL", ""), // Canoe Sprint (new code: CSL)
            new OrganizationSportRelation("ICF", "CSP", ""), // Slalom (new code: CSP)

            new OrganizationSportRelation("IFSC", "CLB", ""), // Climbing (new code: CLB)

            new OrganizationSportRelation("IGF", "GLF", ""), // Golf (new code: GLF)

            new OrganizationSportRelation("IHF", "HBL", ""), // Handball (new code: HBL)

            new OrganizationSportRelation("IIHF", "IHO", ""), // Ice Hockey (new code: IHO)
            new OrganizationSportRelation("IIHF", "ISH", ""), // Snow Hoockey (new code: ISH)

            new OrganizationSportRelation("IJF", "JUD", ""), // Judo (new code: JUD)

            new OrganizationSportRelation("ISA", "SRF", ""), // Surfing (new code: SRF)

            new OrganizationSportRelation("ISSF", "SHO", ""), // Shooting (new code: SHO)

            new OrganizationSportRelation("ISU", "FSK", ""), // Figure Skating (new code: FSK)
            new OrganizationSportRelation("ISU", "SSK", ""), // Speed Skating (new code: SSK)
            new OrganizationSportRelation("ISU", "STK", ""), // Short Track Speed Skating (new code: STS)
            new OrganizationSportRelation("ISU", "SK ", "Sport"), // Ice Skating / Speed Skating (new code: SKT)

            new OrganizationSportRelation("ITF", "TEN", ""), // Tennis (new code: TEN)

            new OrganizationSportRelation("ITTF", "TTE", ""), // Table Tennis (new code: TEE)

            new OrganizationSportRelation("ITU", "TRI", ""), // Triathlon (new code: TRI)

            new OrganizationSportRelation("IWF", "WLF", ""), // Weightlifting (new code: WLF)
            
            new OrganizationSportRelation("UCI", "CY", "Sport"), // Cycling (new code: CYC)
            new OrganizationSportRelation("UCI", "CRD", ""), // Cycling Road (new code: BRD)
            new OrganizationSportRelation("UCI", "MTB", ""), // Cycling Mountain Bike (new code: MTB)
            new OrganizationSportRelation("UCI", "CTR", ""), // Cycling Track (new code: BTR)
            new OrganizationSportRelation("UCI", "BMX", ""), // Cycling BMX (new code: BMX)
            new OrganizationSportRelation("UCI", "BMF", ""), // Cycling BMX Freestyle (new code: BXF)

            new OrganizationSportRelation("UIPM", "MPN", ""), // Modern Pentathlon (new code: MPN)

            new OrganizationSportRelation("UWW", "WRE", ""), // Wrestling (new code: WRE)

            new OrganizationSportRelation("WA", "ARC", ""), // Archery (new code: ARC)

            new OrganizationSportRelation("WBSC", "BSB", ""), // Baseball (new code: BSB)

            new OrganizationSportRelation("WCF", "CUR", ""), // Curling (new code: CUR)

            new OrganizationSportRelation("WKF", "KAR", ""), // Karate (new code: KAR)

            new OrganizationSportRelation("WR", "RUG", ""), // Rugby (new code: RGF)
            new OrganizationSportRelation("WR", "WRU", ""), // Rugby League (new code: BBL)

            new OrganizationSportRelation("WS", "SAL", ""), // Sailing (new code: SAL)

            new OrganizationSportRelation("WSK", "SKB", ""), // Skateboarding (new code: SKB)

            new OrganizationSportRelation("WT", "TKW", ""), // Taekwondo (new code: TKW)

            // New
            new OrganizationSportRelation("IBU", "BT", "Sport"), // Biathlon (new code: BTH)
            new OrganizationSportRelation("WCF", "CU", "Sport"), // Curling (new code: CUR)
            new OrganizationSportRelation("IIHF", "IH", "Sport"), // Ice Hockey (new code: IHO)
            new OrganizationSportRelation("FIL", "LG", "Sport"), // Luge (new code: LUG)
            new OrganizationSportRelation("FIS", "NE", "Sport")
        };

        

        /// <summary>
        /// Converts two-letter sport codes to their three-letter form, for example "BK" becomes
        /// "BSK" and "GY" becomes "GYM". Only the fourteen sport-level codes are listed; discipline
        /// codes such as "SWM" have no entry here, so a lookup for them finds nothing. "SK " keeps
        /// the same trailing space as in OrganizationSportRelation, so the two tables join on it
        /// exactly. "NE" is the only entry here whose federation row has no trailing comment.
        /// </summary>
        public static readonly List<SportCode> SportCodes = new List<SportCode>
        {
            new SportCode("SI", "SKI"), // Skiing (new code: SKI)
            new SportCode("AQ", "AQU"), // Aquatics (new code: AQU)
            new SportCode("BK", "BSK"), // Basketball (new code: BSK)
            new SportCode("CA", "CAS"), // Canoe/Kayak (new code: CAS)
            new SportCode("CY", "CYC"), // Cycling (new code: CYC)
            new SportCode("GY", "GYM"), // Gymnastics (new code: GYM)
            new SportCode("SK ", "SKT"), // Ice Skating / Speed Skating (new code: SKT)
            new SportCode("BS", "BSL"), // Bobsleigh (new code: BSL)
            new SportCode("VO", "VOL"), // Volleyball (new code: VOL)
            new SportCode("NE", "NEV"), // Nordic Combined (new code: NEV)
            new SportCode("BT", "BTH"), // Biathlon (new code: BTH)
            new SportCode("CU", "CUR"), // Curling (new code: CUR)
            new SportCode("IH", "IHO"), // Ice Hockey (new code: IHO)
            new SportCode("LG", "LUG"), // Luge (new code: LUG)
        };

        /// <summary>
        /// Competition abbreviation to display name. The dictionary uses the default comparer,
        /// which is ordinal and case-sensitive, so "og" is not found. Indexing an unknown code
        /// throws KeyNotFoundException, so use TryGetValue for input taken from a feed.
        /// </summary>
        public static readonly Dictionary<string, string> CompetitionCodes = new Dictionary<string, string>
        {
            {"OG", "Olympic Games"},
            {"YOG", "Youth Olympic Games"},
            {"CG", "Commonwealth Games"},
            {"WG", "World Games"},
            {"AG", "Asian Games"}
        };

        // Venue code to host city mapping (i.e. venue "MCC" is in city "Beijing")
        public static readonly Dictionary<string, string> VenueCitiesMappings = new Dictionary<string, string>
        {
            // Beijing
            { "ATC", "Beijing" },
            { "BAL", "Beijing" },
            { "BAS", "Beijing" },
            { "BCW", "Beijing" },
            { "BHQ", "Beijing" },
            { "BMP", "Beijing" },
            { "BOP", "Beijing" },
            { "BSU", "Beijing" },
            { "BVL", "Beijing" },
            { "CFT", "Beijing" },
            { "CIT", "Beijing" },
            { "CST", "Beijing" },
            { "CTS", "Beijing" },
            { "EDC", "Beijing" },
            { "IBC", "Beijing" },
            { "ITL", "Beijing" },
            { "MCC", "Beijing" },
            { "MDC", "Beijing" },
            { "MMC", "Beijing" },
            { "MOC", "Beijing" },
            { "MPC", "Beijing" },
            { "NAC", "Beijing" },
            { "NIS", "Beijing" },
            { "NSS", "Beijing" },
            { "NST", "Beijing" },
            { "OF2", "Beijing" },
            { "OF3", "Beijing" },
            { "OFH", "Beijing" },
            { "OHC", "Beijing" },
            { "OLC", "Beijing" },
            { "PDC", "Beijing" },
            { "PEK", "Beijing" },
            { "PFH", "Beijing" },
            { "PHC", "Beijing" },
            { "PKX", "Beijing" },
            { "PNC", "Beijing" },
            { "SDC", "Beijing" },
            { "SMC", "Beijing" },
            { "SNC", "Beijing" },
            { "TCC", "Beijing" },
            { "TOC", "Beijing" },
            { "TTC", "Beijing" },
            { "UAC", "Beijing" },
            { "WIT", "Beijing" },
            { "WKS", "Beijing" },
            // Yanqing
            { "YAS", "Yanqing" },
            { "YCD", "Yanqing" },
            { "YCW", "Yanqing" },
            { "YLW", "Yanqing" },
            { "YSC", "Yanqing" },
            { "YSU", "Yanqing" },
            { "YUA", "Yanqing" },
            { "YVL", "Yanqing" },
            // Zhangjiakou
            { "ZBC", "Zhangjiakou" },
            { "ZBT", "Zhangjiakou" },
            { "ZCC", "Zhangjiakou" },
            { "ZCD", "Zhangjiakou" },
            { "ZCW", "Zhangjiakou" },
            { "ZLW", "Zhangjiakou" },
            { "ZMP", "Zhangjiakou" },
            { "ZPC", "Zhangjiakou" },
            { "ZSJ", "Zhangjiakou" },
            { "ZSP", "Zhangjiakou" },
            { "ZSU", "Zhangjiakou" },
            { "ZUA", "Zhangjiakou" },
            { "ZVL", "Zhangjiakou" }
        };
    }

    public class OrganizationSportRelation
    {
        /// <summary>
        /// Flag marks the row's kind; in the table above it is "Sport" for sport-level codes and an
        /// empty string for disciplines.
        /// </summary>
        public OrganizationSportRelation(
            string organizationName,
            string sportOrDiscipline,
            string flag)
        {
            Organization = organizationName;
            SportOrDiscipline = sportOrDiscipline;
            Flag = flag;
        }

        /// <summary>
        /// Leaves Flag null, unlike the table entries, which always pass "" or "Sport"; callers
        /// comparing Flag must handle null as well as empty.
        /// </summary>
        public OrganizationSportRelation(
            string organizationName,
            string sportOrDiscipline)
        {
            Organization = organizationName;
            SportOrDiscipline = sportOrDiscipline;
        }

        public string Organization { get; }
        public string SportOrDiscipline { get; }
        public string Flag { get; }

        public override string ToString()
        {
            // A null Flag prints as empty parentheses, the same as an empty string, for example
            // "FIS: NE (Sport)" or "FIE: FEN ()".
            return $"{Organization}: {SportOrDiscipline} ({Flag})";
        }
    }

    public class SportCode
    {
        public SportCode(string oldSportCode, string newSportCode)
        {
            OldSportCode = oldSportCode;
            NewSportCode = newSportCode;
        }

        public string OldSportCode { get; }
        public string NewSportCode { get; }

        public override string ToString()
        {
            return OldSportCode + " => " + NewSportCode;
        }
    }
}
